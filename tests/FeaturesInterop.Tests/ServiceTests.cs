/*
 * Tests three service bridges. First, a facts engine loaded by reflection from the directory of
 * the Module1 assembly. Second, an IUS helper that writes an EIN into the company realm. Third, a
 * features sync that posts data over HTTP. The engine tests read static fields of the loaded type
 * to see what the interop passed, and they expect failures only as trace lines. The sync test runs
 * a local HttpListener and counts posted bodies before and after the resources are freed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using IUSIntegrator;
using IUSWrapper;
using ManagedCommon.Utils;
using Xunit;

public unsafe class FactsEngineTests
{
    private static Type Engine()
    {
        // The engine assembly is loaded from the same directory as the assembly that holds
        // Module1, under the name in IPDFactConstants.
        string path = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), IPDFactConstants.AssemblyName);
        return Assembly.LoadFile(path).GetType(IPDFactConstants.TypeName);
    }

    [Fact]
    public void TheEngineGetsTheStatusAndTheTestCommand()
    {
        NativeHost.ConnectionString = "Data Source=Company.QBW";
        ProxyToQb.MultiUserMode = true;
        // The five flags map in order to OptInStatus, CFOpen, ServerMode, ControlledRelease and
        // IPDFactsEnabledForMultiUser. Together with the connection string, MultiUserMode from
        // ProxyToQb and APIVersion 1, they make up the expected dictionary.
        Module1.IPDFactInvokeNotifyQBStatus(true, false, true, false, true);
        // The count is read before the command, so the +1 check holds whatever earlier runs have
        // added.
        int commands = (int)Engine().GetField("CmdTestCount").GetValue(null);
        Module1.IPDFactInvokeCmdTest();

        Dictionary<string, string> status = (Dictionary<string, string>)Engine().GetField("LastStatus").GetValue(null);
        Assert.Equal(new Dictionary<string, string>
        {
            { "APIVersion", "1" }, { "ConnectionString", "Data Source=Company.QBW" }, { "OptInStatus", "true" }, { "CFOpen", "false" },
            { "MultiUserMode", "true" }, { "ServerMode", "true" }, { "ControlledRelease", "false" }, { "IPDFactsEnabledForMultiUser", "true" }
        }, status);
        Assert.Equal(commands + 1, (int)Engine().GetField("CmdTestCount").GetValue(null));
    }

    [Fact]
    public void AMissingEngineOrMethodIsTracedAndNothingThrows()
    {
        using (TraceCapture trace = new TraceCapture())
        {
            // A missing assembly is expected as an Information line and a missing method as an
            // Error line naming Type.Method, with neither call throwing.
            Module1.InvokeFactEngineAPIMethod("Absent.API.dll", IPDFactConstants.TypeName, IPDFactConstants.CmdTestMethodName, null);
            Module1.InvokeFactEngineAPIMethod(IPDFactConstants.AssemblyName, IPDFactConstants.TypeName, "Absent", null);
            Assert.Contains(trace.Lines, line => line.Contains("Information") && line.Contains("Unable to find assembly Absent.API.dll"));
            Assert.Contains(trace.Lines, line => line.Contains("Error") && line.Contains("Exception invoking " + IPDFactConstants.TypeName + ".Absent"));
        }
    }
}

public unsafe class IUSTests
{
    private static IUSHelper* Helper()
    {
        return Module1.IUSHelperConstruct(Host.New<IUSHelper>());
    }

    /// <summary>
    /// Takes type and value pairs, all in region US. Length / 2 rounds down, so five strings give
    /// two identifiers and the last string is dropped.
    /// </summary>
    private static IRealm Realm(params string[] typesAndValues)
    {
        IRealm realm = new IRealm { taxIdentifier = new IRealm._taxIdentifier[typesAndValues.Length / 2] };
        for (int i = 0; i < realm.taxIdentifier.Length; i++)
        {
            realm.taxIdentifier[i] = new IRealm._taxIdentifier { taxRegion = "US", taxIdentifierType = typesAndValues[2 * i], taxIdentifierValue = typesAndValues[2 * i + 1] };
        }
        return realm;
    }

    [Fact]
    public void TheEINReplacesTheRealmsTaxIdentifiers()
    {
        // The realm starts with an SSN and an old EIN. Both are replaced by the single new EIN.
        RealmServer.CompanyRealm = Realm("SSN", "123-45-6789", "EIN", "111111111");
        Module1.IUSHelperUpdateEINToRealm(Helper(), NativeHost.NewString("987654321"));
        IRealm._taxIdentifier only = Assert.Single(RealmServer.CompanyRealm.taxIdentifier);
        Assert.Equal(new[] { "US", "EIN", "987654321" }, new[] { only.taxRegion, only.taxIdentifierType, only.taxIdentifierValue });
    }

    [Fact]
    public void AnEmptyOrRefusedEINAndAMissingRealmAreTraced()
    {
        using (TraceCapture trace = new TraceCapture())
        {
            IRealm before = RealmServer.CompanyRealm = Realm("EIN", "111111111");
            // The empty string and null each trace "invalid argument for EIN", which makes the
            // count of 2. "12-345" is traced through an IUSIntegratorException. The realm object
            // stays the same throughout.
            Module1.IUSHelperUpdateEINToRealm(Helper(), NativeHost.NewString(""));
            Module1.IUSHelperUpdateEINToRealm(Helper(), null);
            Module1.IUSHelperUpdateEINToRealm(Helper(), NativeHost.NewString("12-345"));
            Assert.Same(before, RealmServer.CompanyRealm);
            // With no realm, the update traces "Error reading company info" and leaves the realm
            // null.
            RealmServer.CompanyRealm = null;
            Module1.IUSHelperUpdateEINToRealm(Helper(), NativeHost.NewString("987654321"));
            Assert.Null(RealmServer.CompanyRealm);
            Assert.Equal(2, trace.Lines.FindAll(line => line.Contains("invalid argument for EIN")).Count);
            Assert.Contains(trace.Lines, line => line.Contains("IUSIntegratorException occurred") && line.Contains("12-345"));
            Assert.Contains(trace.Lines, line => line.Contains("Error reading company info"));
        }
    }
}

public unsafe class FeaturesSyncTests
{
    [Fact]
    public void TheDataIsPostedAtOnceAndNotAfterTheResourcesAreFreed()
    {
        // Binding to port 0 lets the system pick a port. The probe is stopped so HttpListener can
        // take that port for the sync URL.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/features/";
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        List<string> bodies = new List<string>();
        // The server thread records the method and body of each request under the lock. When the
        // listener closes, GetContext throws and the loop ends in the empty catch.
        Thread server = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        lock (bodies)
                        {
                            bodies.Add(context.Request.HttpMethod + " " + reader.ReadToEnd());
                        }
                    }
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        });
        server.Start();
        try
        {
            // The loop below waits up to 100 × 100 ms = 10 s for two posts to arrive.
            Module1.IFeaturesSyncSetHttpWebRequestParams(NativeHost.NewString(url), NativeHost.NewString("edition=Premier&seats=3"), NativeHost.NewString("1"));
            for (int waited = 0; waited < 100 && bodies.Count < 2; waited++)
            {
                Thread.Sleep(100);
            }
            // Freeing is followed by 300 ms for any request already in flight, then a snapshot,
            // then another 1.5 s. An unchanged count shows nothing was posted after the free.
            Module1.IFeaturesSyncFreeAllResources();
            Thread.Sleep(300);
            int posts = bodies.Count;
            Thread.Sleep(1500);
            Assert.True(posts >= 2);
            Assert.Equal(posts, bodies.Count);
            Assert.Equal("POST edition=Premier&seats=3", bodies[0]);
        }
        finally
        {
            // Closing the listener makes the server thread's GetContext throw, which ends that
            // thread.
            listener.Close();
        }
    }
}

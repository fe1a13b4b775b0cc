// The facts engine is loaded by file name from beside this assembly and called by reflection; the
// keys name the values of the status it is handed.
internal static class IPDFactConstants
{
    internal const string AssemblyName = "FactsEngine.API.dll";
    internal const string TypeName = "FactsEngine.API.FactsEngineAPI";
    internal const string MethodName = "NotifyQBStatus";
    internal const string CmdTestMethodName = "CmdTest";

    internal const string APIVersionString = "APIVersion";
    internal const string ConnectionString = "ConnectionString";
    internal const string OptInStatus = "OptInStatus";
    internal const string CFOpen = "CFOpen";
    internal const string MultiUserMode = "MultiUserMode";
    internal const string ServerMode = "ServerMode";
    internal const string ControlledRelease = "ControlledRelease";
    internal const string IPDFactsEnabledForMultiUser = "IPDFactsEnabledForMultiUser";
}

// Stand-in for ManagedCommon.dll, the host application's shared managed utilities: tracing,
// the host's multi-user mode, which the host sets, and the usage log.
using System.Diagnostics;
using ManagedCommon.Utils.Tracing;

namespace ManagedCommon.Utils.Tracing
{
    public static class TraceMessage
    {
        public static void Error(string message)
        {
            Trace.TraceError(message);
        }

        public static void Info(string message)
        {
            Trace.TraceInformation(message);
        }
    }
}

namespace ManagedCommon.Utils
{
    public class ProxyToQb
    {
        public static bool MultiUserMode { get; set; }

        public bool IsMultiUserMode()
        {
            return MultiUserMode;
        }
    }

    public static class QuickBaseLogger
    {
        public static void LogInsightsTabClickInfo(int id)
        {
            TraceMessage.Info("Insights tab clicked: " + id);
        }
    }
}

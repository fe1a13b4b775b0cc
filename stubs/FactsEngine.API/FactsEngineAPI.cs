// Stand-in for FactsEngine.API.dll, the engine that collects the host application's usage facts.
// FeaturesInterop loads it by file name and calls it by reflection; it keeps the last status it
// was handed and counts the test commands.
using System.Collections.Generic;

namespace FactsEngine.API
{
    public static class FactsEngineAPI
    {
        public static Dictionary<string, string> LastStatus;

        public static int CmdTestCount;

        public static void NotifyQBStatus(Dictionary<string, string> status)
        {
            LastStatus = new Dictionary<string, string>(status);
        }

        public static void CmdTest()
        {
            CmdTestCount++;
        }
    }
}

// Stand-in for the PlayStation NP plugin namespaces the game names (Sony.NP, Sony.NP.Messages)
// and the two it only imports (SonyNP, SonyPlayStationNetwork). The game does not run on a
// PlayStation here: the network is never connected and no plugin message arrives.
namespace Sony.NP
{
    public enum ErrorCode
    {
        NONE = 0,
        CBRESULT,
    }

    public class ResultCode
    {
        public string className;
        public ErrorCode lastError;
        public int lastErrorSCE;
    }

    public static class System
    {
        public static bool IsConnected { get { return false; } }

        public static bool RequestBandwidthInfoIsBusy() { return false; }
    }

    public static class Requests
    {
        // No PlayStation Plus check ran, so the message carries no subscription.
        public static void GetCheckPlusResult(Messages.PluginMessage msg, out bool checkPlusResult, out int featureResult)
        {
            checkPlusResult = false;
            featureResult = 0;
        }
    }
}

namespace Sony.NP.Messages
{
    public class PluginMessage
    {
        public int type;
    }
}

// The game imports these two namespaces and uses nothing from them; each needs a member to exist.
namespace SonyNP
{
    internal static class NamespaceMarker { }
}

namespace SonyPlayStationNetwork
{
    internal static class NamespaceMarker { }
}

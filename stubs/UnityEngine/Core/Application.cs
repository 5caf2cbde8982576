// Stand-in for UnityEngine.Application. Quit raises OnApplicationQuit on the scripts and
// records the request in EngineLoop.QuitRequested; OpenURL opens nothing. The reachability is
// what the start or a test sets: the backend stand-ins run on this machine, so it starts reachable.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) { }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
            EngineLoop.SendToAllBehaviours("OnApplicationQuit");
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}

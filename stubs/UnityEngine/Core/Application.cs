// Stand-in for UnityEngine.Application. Quit raises OnApplicationQuit on the scripts and
// records the request in EngineLoop.QuitRequested; OpenURL opens nothing.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
            EngineLoop.SendToAllBehaviours("OnApplicationQuit");
        }
    }
}

// Stand-in for CodeStage's Advanced FPS Counter: the counter component the game removes when it
// leaves a match. It counts and draws nothing; Instance is the one that was last enabled.
namespace CodeStage.AdvancedFPSCounter
{
    public class AFPSCounter : UnityEngine.MonoBehaviour
    {
        public static AFPSCounter Instance { get; private set; }

        void OnEnable() { Instance = this; }

        void OnDisable() { if (Instance == this) Instance = null; }
    }
}

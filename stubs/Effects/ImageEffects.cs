// Stand-in for the engine's standard image effects (UnityStandardAssets.ImageEffects): camera
// post effects. They draw nothing here; they hold the values the game sets.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum AAMode { FXAA3Console }

    public class Antialiasing : MonoBehaviour
    {
        public AAMode mode = AAMode.FXAA3Console;
    }

    public class DepthOfField : MonoBehaviour
    {
        public float aperture;
    }
}

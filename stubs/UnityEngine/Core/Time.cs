// Stand-in for UnityEngine.Time: the clock that EngineLoop advances each frame. Inside
// FixedUpdate, time and deltaTime give the fixed step's values, as in the engine.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_UnscaledDeltaTime, s_FixedTime, s_Realtime;
        internal static bool s_InFixedStep;
        internal static int s_FrameCount;
        internal const float MaximumDeltaTime = 1f / 3f;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_FrameCount; } }
        public static float realtimeSinceStartup { get { return s_Realtime; } }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledDeltaTime = s_FixedTime = s_Realtime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}

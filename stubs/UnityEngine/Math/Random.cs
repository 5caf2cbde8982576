// Stand-in for UnityEngine.Random: the engine's global random numbers, backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // Float range: both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // Int range: max excluded (returns min when max <= min).
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); }
        }
    }
}

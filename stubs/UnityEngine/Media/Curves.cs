// Stand-in for UnityEngine.Keyframe, AnimationCurve and Gradient: small working versions.
// A curve evaluates its keys with Hermite interpolation (the keys' tangents) and clamps outside them;
// a gradient blends its color and alpha keys linearly.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value != null ? (Keyframe[])value.Clone() : new Keyframe[0];
                Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;

            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value
                 + (s3 - 2f * s2 + s) * dt * k0.outTangent
                 + (-2f * s3 + 3f * s2) * k1.value
                 + (s3 - s2) * dt * k1.inTangent;
        }
    }

    public struct GradientColorKey
    {
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
        public Color color;
        public float time;
    }

    public struct GradientAlphaKey
    {
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
        public float alpha;
        public float time;
    }

    [Serializable]
    public class Gradient
    {
        // The engine's new gradient: white, opaque.
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        /// <summary>
        /// Both key arrays are held by reference, so changing an element of an array read from
        /// colorKeys or alphaKeys changes this gradient; Unity's getters return copies, so this
        /// does not happen there.
        /// </summary>
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            float[] times = new float[colorKeys.Length];
            for (int i = 0; i < times.Length; i++) times[i] = colorKeys[i].time;
            float[] alphaTimes = new float[alphaKeys.Length];
            for (int i = 0; i < alphaTimes.Length; i++) alphaTimes[i] = alphaKeys[i].time;
            return new Color(Blend(times, i => colorKeys[i].color.r, time),
                             Blend(times, i => colorKeys[i].color.g, time),
                             Blend(times, i => colorKeys[i].color.b, time),
                             Blend(alphaTimes, i => alphaKeys[i].alpha, time));
        }

        // Linear blend between the keys around time (keys in time order), clamped at the ends.
        static float Blend(float[] times, Func<int, float> value, float time)
        {
            if (times.Length == 0) return 1f;
            if (time <= times[0]) return value(0);
            for (int i = 1; i < times.Length; i++)
                if (time <= times[i])
                    return Mathf.Lerp(value(i - 1), value(i), (time - times[i - 1]) / (times[i] - times[i - 1]));
            return value(times.Length - 1);
        }
    }
}

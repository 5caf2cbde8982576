// Stand-in for UnityEngine.ParticleSystem and the modules the game sets: the system holds whether it
// plays and its module values; no particle is simulated. Modules are views on their system, as in the
// engine: setting a value on a copied module sets it on the system.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public class ParticleSystem : Component
    {
        bool m_Playing;
        MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        MinMaxCurve m_StartSize = new MinMaxCurve(1f);
        MinMaxCurve m_StartRotationX, m_StartRotationY, m_StartRotationZ;
        bool m_EmissionEnabled = true;

        public bool isPlaying { get { return m_Playing; } }

        public MainModule main { get { return new MainModule(this); } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        // With children: every particle system under this one too (this one included).
        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren)) p.m_Playing = true;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

        /// <summary>
        /// stopBehavior is ignored: in Unity StopEmittingAndClear also removes the live particles,
        /// but here both behaviors only mark the systems as not playing.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem p in Targets(withChildren)) p.m_Playing = false;
        }

        // There are no live particles to remove.
        public void Clear() { }

        public void Clear(bool withChildren) { }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
            public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
            public MinMaxCurve startRotationX { get { return m_System.m_StartRotationX; } set { m_System.m_StartRotationX = value; } }
            public MinMaxCurve startRotationY { get { return m_System.m_StartRotationY; } set { m_System.m_StartRotationY = value; } }
            public MinMaxCurve startRotationZ { get { return m_System.m_StartRotationZ; } set { m_System.m_StartRotationZ = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }

            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }
}

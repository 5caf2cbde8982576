// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, TrailRenderer,
// ParticleSystemRenderer), Projector and Cloth: they hold their materials and settings, draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        // The copies this renderer made for itself (the engine's "(Instance)" materials); a copy of the
        // renderer makes its own again.
        [NonSerialized] List<Material> m_Instances = new List<Material>();

        public bool enabled { get; set; } = true;

        // The assets as assigned, not copied.
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        // Reading copies every shared material into this renderer's own instance first, as the engine does.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    if (m_Materials[i] == null || m_Instances.Contains(m_Materials[i])) continue;
                    m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    m_Instances.Add(m_Materials[i]);
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
            }
        }

        public Material material
        {
            get { Material[] all = materials; return all.Length > 0 ? all[0] : null; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class TrailRenderer : Renderer
    {
        public Gradient colorGradient { get; set; } = new Gradient();
    }

    public class ParticleSystemRenderer : Renderer { }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }

    public class Cloth : Component
    {
        public bool enabled { get; set; } = true;
    }
}

// Stand-in for UnityEngine.Shader, Material, Texture, Texture2D and Sprite: plain holders.
// A material keeps its colors, floats, ints, texture offsets and keywords by property name; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, whose Find gives null for a shader name it does not know, Find here makes a
    /// new shader for any name.
    /// </summary>
    public class Shader : Object
    {
        // No shader files here: Find makes a shader holding the name asked for.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // Values by property name, kept in lists so that Instantiate copies them.
    [Serializable]
    internal class NamedValues<T>
    {
        List<string> m_Names = new List<string>();
        List<T> m_Values = new List<T>();

        public void Set(string name, T value)
        {
            int i = m_Names.IndexOf(name);
            if (i < 0) { m_Names.Add(name); m_Values.Add(value); }
            else m_Values[i] = value;
        }

        public T Get(string name, T missing)
        {
            int i = m_Names.IndexOf(name);
            return i < 0 ? missing : m_Values[i];
        }

        public void CopyFrom(NamedValues<T> other)
        {
            for (int i = 0; i < other.m_Names.Count; i++) Set(other.m_Names[i], other.m_Values[i]);
        }
    }

    public class Material : Object
    {
        NamedValues<Color> m_Colors = new NamedValues<Color>();
        NamedValues<float> m_Floats = new NamedValues<float>();
        NamedValues<Vector2> m_TextureOffsets = new NamedValues<Vector2>();
        List<string> m_Keywords = new List<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
            // The queue is a fixed 2000 whatever the shader, whereas Unity reports the shader's
            // own render queue until one is set on the material.
            renderQueue = 2000;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Colors.CopyFrom(source.m_Colors);
            m_Floats.CopyFrom(source.m_Floats);
            m_TextureOffsets.CopyFrom(source.m_TextureOffsets);
            m_Keywords.AddRange(source.m_Keywords);
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value) { m_Colors.Set(name, value); }

        public Color GetColor(string name) { return m_Colors.Get(name, new Color(0f, 0f, 0f, 0f)); }

        public void SetFloat(string name, float value) { m_Floats.Set(name, value); }

        public float GetFloat(string name) { return m_Floats.Get(name, 0f); }

        // The engine keeps ints as floats on a material.
        public void SetInt(string name, int value) { m_Floats.Set(name, value); }

        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetTextureOffset(string name, Vector2 value) { m_TextureOffsets.Set(name, value); }

        public Vector2 GetTextureOffset(string name) { return m_TextureOffsets.Get(name, new Vector2(0f, 0f)); }

        public void EnableKeyword(string keyword)
        {
            if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>
        /// Any number of colors is accepted and replaces the stored pixels with a copy; Unity
        /// reports an error when the array holds fewer than width * height colors.
        /// </summary>
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }

        // Uploads to the graphics card in the engine; nothing to do here.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }

        /// <summary>
        /// The pivot is stored as passed to Create, in rect-relative units, while Unity's
        /// Sprite.pivot reports it in pixels.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
}

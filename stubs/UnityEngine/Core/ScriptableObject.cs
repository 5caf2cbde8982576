// Stand-in for UnityEngine.ScriptableObject: a data asset. CreateInstance runs Awake and OnEnable.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal bool m_Awoken;

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.OnScriptableObjectCreated(so);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}

namespace UnityEngine
{
    // Stand-in for UnityEngine.TextAsset: a text file asset, registered by the start or a test.
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }
}

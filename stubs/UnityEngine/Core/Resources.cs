// Stand-in for UnityEngine.Resources: answers from the assets the start registered with
// EngineLoop.AddResource (path inside a Resources folder, without extension).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> s_Assets = new List<KeyValuePair<string, Object>>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (KeyValuePair<string, Object> entry in s_Assets)
            {
                if (!string.Equals(entry.Key, path, StringComparison.OrdinalIgnoreCase) || entry.Value == null) continue;
                if (systemTypeInstance.IsInstanceOfType(entry.Value)) return entry.Value;
                GameObject go = entry.Value as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component c = go.GetComponent(systemTypeInstance);
                    if (c != null) return c;
                }
            }
            return null;
        }
    }
}

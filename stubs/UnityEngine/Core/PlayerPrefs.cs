// Stand-in for UnityEngine.PlayerPrefs: a key/value store kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float ? (float)v : 0f;
        }

        public static string GetString(string key)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : "";
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        internal static void DeleteAll() { s_Values.Clear(); }
        /// <summary>
        /// Save has an empty body here, so the values live only in memory for the run, whereas
        /// Unity writes the preferences to persistent storage.
        /// </summary>
        public static void Save() { }
    }
}

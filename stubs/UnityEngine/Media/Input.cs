// Stand-in for UnityEngine.Input and KeyCode: no devices here. Input answers what a test or the
// start has set with the Set* calls, and keeps it until they set it again.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();
        static readonly HashSet<string> s_KeysDown = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetButtonDown(string buttonName) { return s_ButtonsDown.Contains(buttonName); }

        // Keys go by the engine's key names ("escape", "q", ...).
        public static bool GetKeyDown(string name) { return s_KeysDown.Contains(name); }

        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }

        // A key, not a mouse button, is down: the GUI's event on this frame is a KeyDown.
        internal static bool keyboardKeyDown { get { foreach (string k in s_KeysDown) if (!k.StartsWith("mouse")) return true; return false; } }

        public static bool anyKeyDown { get { return s_KeysDown.Count > 0 || s_ButtonsDown.Count > 0; } }

        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        public static void SetButtonDown(string buttonName, bool down)
        {
            if (down) s_ButtonsDown.Add(buttonName); else s_ButtonsDown.Remove(buttonName);
        }

        public static void SetKeyDown(string name, bool down)
        {
            if (down) s_KeysDown.Add(name); else s_KeysDown.Remove(name);
        }

        public static void SetKeyDown(KeyCode key, bool down) { SetKeyDown(key.ToString().ToLowerInvariant(), down); }
    }
}

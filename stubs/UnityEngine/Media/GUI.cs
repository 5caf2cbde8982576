// Stand-in for the engine's immediate-mode GUI (GUI, GUIUtility, GUIStyle, GUIContent, Event) and
// Gizmos: nothing is drawn, so controls hand back the values they were given; a button reports a
// press the start or a test made by its text (GUI.Press).
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }

    public enum FocusType { Keyboard = 1, Passive = 2 }

    public class Event
    {
        // The event being handled: the frame loop makes it a KeyDown on a frame a key is down (Layout otherwise).
        public static Event current { get; set; } = new Event { type = EventType.Layout };

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }

        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

        public EventType GetTypeForControl(int controlID) { return type; }
    }

    public class GUIContent
    {
        public GUIContent(string text) { this.text = text; }

        public string text { get; set; }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        // A style named by a string is the current skin's style of that name; there is no skin, so a new style of that name.
        public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }

        public string name { get; set; } = "";
        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState hover { get; } = new GUIStyleState();
        public GUIStyleState onHover { get; } = new GUIStyleState();
        public RectOffset padding { get; } = new RectOffset();
        public int fontSize { get; set; }

        // One line per text line at the font size (the engine's default font is 13 px), plus padding.
        public float CalcHeight(GUIContent content, float width)
        {
            int lines = 1;
            if (content != null && content.text != null)
                foreach (char c in content.text) if (c == '\n') lines++;
            return lines * (fontSize > 0 ? fontSize : 13) + padding.top + padding.bottom;
        }
    }

    public static class GUIUtility
    {
        static int s_NextControlID;

        public static int hotControl { get; set; }
        public static string systemCopyBuffer { get; set; } = "";

        public static int GetControlID(int hint, FocusType focus) { return ++s_NextControlID; }
    }

    public static class GUI
    {
        internal static string s_Pressed;

        /// <summary>Presses the button showing this text: the next Button call drawing it reports the press.</summary>
        public static void Press(string text) { s_Pressed = text; }

        public static bool Button(Rect position, GUIContent content)
        {
            if (s_Pressed == null || content.text != s_Pressed) return false;
            s_Pressed = null;
            return true;
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style) { }

        public static void Box(Rect position, string text, GUIStyle style) { }

        public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style) { return selected; }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

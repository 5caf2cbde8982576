using UnityEngine;

namespace TestAnimationScene
{
    /// <summary>
    /// IMGUI popup list. The caller keeps the open state and the selection in its own fields across
    /// OnGUI calls.
    /// </summary>
    public class DropdownList
    {
        /// <summary>
        /// Used as the hint so each call gets a stable control ID from its call order.
        /// </summary>
        static int popupListHash = "PopupList".GetHashCode();

        /// <summary>
        /// Make a popup selection field.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="showList">If set to <c>true</c> show list.</param>
        /// <param name="listEntry">List entry.</param>
        /// <param name="buttonContent">Button content.</param>
        /// <param name="listContent">List content.</param>
        /// <param name="listStyle">List style.</param>
        public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle listStyle)
        {
            return List(position, ref showList, ref listEntry, buttonContent, listContent, "button", "box", listStyle);
        }

        /// <summary>
        /// Make a popup selection field.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="showList">If set to <c>true</c> show list.</param>
        /// <param name="listEntry">List entry.</param>
        /// <param name="buttonContent">Button content.</param>
        /// <param name="listContent">List content.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="boxStyle">Box style.</param>
        /// <param name="listStyle">List style.</param>
        public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle)
        {
            // Passive, so the control never takes keyboard focus.
            int controlID = GUIUtility.GetControlID(popupListHash, FocusType.Passive);
            bool done = false;

            switch (Event.current.GetTypeForControl(controlID))
            {
                case EventType.MouseDown:
                    // A press on the button takes the hot control and opens the list.
                    if (position.Contains(Event.current.mousePosition))
                    {
                        GUIUtility.hotControl = controlID;
                        showList = true;
                    }
                    break;
                // Any mouse-up while open ends the pick, even outside the list. The grid below
                // still handles this same event before the list closes.
                case EventType.MouseUp:
                    if (showList)
                    {
                        done = true;
                    }
                    break;
            }

            GUI.Label(position, buttonContent, buttonStyle);

            if (showList)
            {
                // listContent must be non-empty. Height is the first row's height times the count,
                // so all rows are taken as equal height; the list is drawn over the button.
                Rect listRect = new Rect(position.x, position.y, position.width, listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);

                GUI.Box(listRect, "", boxStyle);
                listEntry = GUI.SelectionGrid(listRect, listEntry, listContent, 1, listStyle);
            }

            if (done)
            {
                showList = false;
            }

            // True only in the event where the list closes.
            return done;
        }
    }
}

// The player's input after the main menu: each line of standard input is one thing the player
// does, fed through the engine's Input (keys), an InControl device (the pad) and the UI events the
// game listens to (a click enters the element with a moving mouse and clicks it, or clicks a
// button); then frames run
// for the UI to react. Between frames the host prints what the screen shows: windows shown and
// hidden, alerts, scenes loaded, the flow state, and at the end of each line the texts of the
// shown windows that changed.
//   key <KeyCode>            a key pressed for one frame (Return, Escape, UpArrow, Q, Alpha1, Mouse0, ...)
//   hold <KeyCode> <seconds> a key held down for that game time (D to walk right, ...)
//   pad <Control> [value]    a pad control for one frame (Action1, DPadUp, LeftStickX -1, ...)
//   click <ObjectName>       the active UI element on the object of that name (or path end)
//   point <x> <y>            the pointer moved to that screen point (pixels from the bottom left)
//   type <text>              text into the focused input field
//   drop                     the network connection is lost (the Photon stand-in disconnects)
//   wait <seconds>           frames for that game time
//   # anything               a comment
using System;
using System.Collections.Generic;
using InControl;
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

static partial class Program
{
    const float CommandSeconds = 0.5f;

    static readonly InputDevice pad = new InputDevice("Pad");
    static readonly HashSet<WindowController> shownWindows = new HashSet<WindowController>();
    static readonly Dictionary<TMP_Text, string> shownTexts = new Dictionary<TMP_Text, string>();
    static readonly HashSet<VisualElementController> hovered = new HashSet<VisualElementController>();
    static readonly HashSet<NavegableCheckBox> ticked = new HashSet<NavegableCheckBox>();
    static FlowManager.FlowState? watchedState;
    static string profileShown;
    static string alertText;
    static InputAction.DevicePlatformType? promptsShown;
    static bool connectingShown;

    /// <summary>Reads the player's lines until standard input ends or the game quits; 0 then.</summary>
    static int RunInput()
    {
        InputManager.AttachDevice(pad);
        watchedState = GameNetworkManager.Instance.FlowManager.currentFlowState;
        WatchScreen();
        WatchTexts();

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Say("input: " + line);
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            float seconds = CommandSeconds;
            string held = null;

            if (verb == "key") PressKey(arg);
            else if (verb == "hold") held = Hold(arg, ref seconds);
            else if (verb == "pad") PressPad(arg);
            else if (verb == "click") Click(arg);
            else if (verb == "point") Point(arg);
            else if (verb == "type") Type(arg);
            else if (verb == "drop") PhotonNetwork.Disconnect();
            else if (verb == "wait" && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { }
            else Say("not understood: " + line);

            float end = Time.realtimeSinceStartup + seconds - FrameTime * 0.5f;
            while (Time.realtimeSinceStartup < end) Frame();
            if (held != null) Input.SetKeyDown(held, false);
            WatchTexts();
            if (EngineLoop.QuitRequested)
            {
                Say("the game quit after " + Time.realtimeSinceStartup.ToString("0.00") + " s of game time");
                return 0;
            }
        }
        Say("end of input after " + Time.realtimeSinceStartup.ToString("0.00") + " s of game time; flow state " + watchedState);
        return 0;
    }

    static void Frame()
    {
        EngineLoop.Step(FrameTime);
        WatchScreen();
        WatchSound();
    }

    // The engine's key names: "return", "escape", "up" for UpArrow, "1" for Alpha1, "left shift",
    // "mouse 0" for Mouse0.
    static string KeyName(string key)
    {
        string name = key.EndsWith("Arrow") ? key.Substring(0, key.Length - 5) : key.StartsWith("Alpha") ? key.Substring(5) : key;
        return System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z])(?=[A-Z0-9])", " ").ToLowerInvariant();
    }

    static void PressKey(string key)
    {
        string name = KeyName(key);
        Input.SetKeyDown(name, true);
        Frame();
        Input.SetKeyDown(name, false);
    }

    // A key held down while the line's frames run (released after them).
    static string Hold(string arg, ref float seconds)
    {
        string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            Say("hold needs a key and seconds");
            seconds = CommandSeconds;
            return null;
        }
        Input.SetKeyDown(KeyName(parts[0]), true);
        return KeyName(parts[0]);
    }

    // A control pressed for one frame; a stick axis (LeftStickX/Y, RightStickX/Y) goes to the
    // direction its sign names.
    static void PressPad(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float value = 1f;
        if (parts.Length == 0 || parts.Length > 1 && !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            Say("pad needs a control and an optional value");
            return;
        }
        string name = parts[0];
        if (name.EndsWith("StickX")) name = name.Substring(0, name.Length - 1) + (value < 0f ? "Left" : "Right");
        else if (name.EndsWith("StickY")) name = name.Substring(0, name.Length - 1) + (value < 0f ? "Down" : "Up");
        InputControlType control;
        if (!Enum.TryParse(name, out control) || control == InputControlType.None)
        {
            Say("no pad control " + parts[0]);
            return;
        }
        pad.UpdateWithValue(control, Math.Abs(value));
        Frame();
        pad.UpdateWithValue(control, 0f);
    }

    // The pointer comes onto the element moving (so the window takes it as hovered), then clicks.
    static void Click(string name)
    {
        foreach (VisualElementController element in UnityEngine.Object.FindObjectsOfType<VisualElementController>())
        {
            if (!Named(element.transform, name)) continue;
            Input.SetAxis("mouse x", 1f);
            element.OnPointerEnter(null);
            element.OnPointerClick(null);
            Frame();
            Input.SetAxis("mouse x", 0f);
            return;
        }
        foreach (UnityEngine.UI.Button button in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>())
        {
            if (!Named(button.transform, name) || !button.interactable) continue;
            button.onClick.Invoke();
            Frame();
            return;
        }
        Say("nothing to click named " + name);
    }

    // The pointer moves to a screen point: the engine's mousePosition, and the mouse axes for one frame
    // ("Mouse X"/"Mouse Y" the pad stand-in reads, "mouse x"/"mouse y" the menus' MouseInput reads).
    static void Point(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float x = 0f, y = 0f;
        if (parts.Length != 2 || !float.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
            || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y))
        {
            Say("point needs a screen x and y");
            return;
        }
        Vector3 from = Input.mousePosition;
        Input.mousePosition = new Vector3(x, y, 0f);
        Input.SetAxis("Mouse X", x - from.x);
        Input.SetAxis("Mouse Y", y - from.y);
        Input.SetAxis("mouse x", x - from.x);
        Input.SetAxis("mouse y", y - from.y);
        Frame();
        Input.SetAxis("Mouse X", 0f);
        Input.SetAxis("Mouse Y", 0f);
        Input.SetAxis("mouse x", 0f);
        Input.SetAxis("mouse y", 0f);
    }

    static bool Named(Transform t, string name)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && path.Length <= name.Length; p = p.parent)
        {
            if (path == name) return true;
            path = p.name + "/" + path;
        }
        return path == name;
    }

    static void Type(string text)
    {
        foreach (TMP_InputField field in UnityEngine.Object.FindObjectsOfType<TMP_InputField>())
        {
            if (!field.isFocused) continue;
            field.text = text;
            Say("typed \"" + text + "\" into " + field.name);
            return;
        }
        Say("no input field is focused");
    }

    // Each frame: windows shown or hidden, the flow state, an alert coming up.
    static void WatchScreen()
    {
        HashSet<WindowController> now = new HashSet<WindowController>();
        foreach (WindowController window in UnityEngine.Object.FindObjectsOfType<WindowController>())
            if (Shown(window)) now.Add(window);
        foreach (WindowController window in shownWindows)
            if (!now.Contains(window)) Say("window hidden: " + (window != null ? window.name : "(destroyed)"));
        foreach (WindowController window in now)
            if (!shownWindows.Contains(window)) Say("window shown: " + window.name);
        shownWindows.Clear();
        shownWindows.UnionWith(now);

        FlowManager flow = GameNetworkManager.Instance != null ? GameNetworkManager.Instance.FlowManager : null;
        if (flow != null && flow.currentFlowState != watchedState)
        {
            watchedState = flow.currentFlowState;
            Say("flow state: " + watchedState);
        }

        PopupManager popups = UnityEngine.Object.FindObjectOfType<PopupManager>();
        string alert = null;
        if (popups != null && Field<GameObject>(popups, "alertGo").GetComponent<CanvasGroup>().alpha > 0f)
            alert = Field<TextMeshProUGUI>(popups, "textAlertText").text;
        if (alert != alertText && alert != null) Say("alert shown: " + alert);
        alertText = alert;

        // The avatar and frame the profile holds, which the screen shows as images.
        string profile = "avatar " + SaveDataManager.Data.ProfileInfo.AvatarSelected + ", frame " + SaveDataManager.Data.ProfileInfo.FrameSelected;
        if (profile != profileShown) Say("profile: " + profile);
        profileShown = profile;

        // The button prompts follow the device last used (PC, Xbox, Playstation).
        if (InputAction.platformType != promptsShown) Say("prompts: " + InputAction.platformType);
        promptsShown = InputAction.platformType;

        // The header's "Connecting" panel, on while the network connection is down.
        CommonElementsWindow header = UnityEngine.Object.FindObjectOfType<CommonElementsWindow>();
        bool connecting = header != null && Field<GameObject[]>(header, "connectionPanels")[1].activeSelf;
        if (connecting != connectingShown) Say((connecting ? "shown" : "hidden") + " in the header: Connecting");
        connectingShown = connecting;
    }

    // At the end of each line: the element newly hovered, the boxes ticked or not, and the texts of the shown windows that
    // are new or changed.
    static void WatchTexts()
    {
        HashSet<VisualElementController> now = new HashSet<VisualElementController>();
        foreach (WindowController window in shownWindows)
            foreach (VisualElementController element in window.GetComponentsInChildren<VisualElementController>())
            {
                if (element.GetCurrentState() == VisualElementController.States.Hover && now.Add(element) && !hovered.Contains(element))
                    Say("hovered: " + element.name + CloneNumber(element.transform));
                NavegableCheckBox box = element as NavegableCheckBox;
                if (box != null && box.isOn != ticked.Contains(box))
                {
                    if (box.isOn) ticked.Add(box); else ticked.Remove(box);
                    Say((box.isOn ? "ticked: " : "unticked: ") + box.name);
                }
            }
        hovered.Clear();
        hovered.UnionWith(now);

        foreach (WindowController window in shownWindows)
            foreach (TMP_Text text in window.GetComponentsInChildren<TMP_Text>())
                WatchText("text in " + window.name + "/", text);
        // The cards a chest deals, in Menu3D.
        foreach (TMP_Text text in MenuScene.ChestCardTexts())
            WatchText("text on card " + text.transform.parent.name + "/", text);
    }

    // Copies made from one prefab share its name: " #n" tells the nth child of their parent.
    static string CloneNumber(Transform element)
    {
        if (!element.name.EndsWith("(Clone)")) return "";
        int n = 1;
        foreach (Transform sibling in element.parent)
        {
            if (sibling == element) break;
            n++;
        }
        return " #" + n;
    }

    static void WatchText(string where, TMP_Text text)
    {
        string before;
        if (shownTexts.TryGetValue(text, out before) && before == text.text) return;
        shownTexts[text] = text.text;
        if (!string.IsNullOrEmpty(text.text)) Say(where + text.name + ": " + text.text);
    }
}

// Stand-in for InControl's binding sources: what a PlayerAction reads its value from. A device
// binding reads a control of the action set's device; key and mouse bindings read the engine's
// Input stand-in (keys by the engine's key names, e.g. "w", "left shift", "mouse 0").
using System;
using UnityEngine;

namespace InControl
{
    public enum Key
    {
        None,
        /// <summary>
        /// Only these keys exist in this stub, while InControl's Key enum names the whole keyboard,
        /// so no other key can be bound, saved, loaded or listened for here.
        /// </summary>
        A, C, D, E, Q, R, S, V, W, X, Z,
        Key1, Key2,
        Space, Tab, Return, PadEnter, Escape,
        LeftShift, RightShift,
        LeftArrow, RightArrow, UpArrow, DownArrow
    }

    /// <summary>
    /// In this stub only two buttons and the pointer's axis directions exist; InControl's Mouse
    /// enum also has the middle and extra buttons and the scroll wheel.
    /// </summary>
    public enum Mouse { None, LeftButton, RightButton, PositiveX, NegativeX, PositiveY, NegativeY }

    public interface BindingSourceListener
    {
        void Reset();
        BindingSource Listen(BindingListenOptions listenOptions, InputDevice device);
    }

    public class BindingListenOptions
    {
        public bool IncludeControllers = true;
        public bool IncludeNonStandardControls;
        public bool IncludeKeys = true;
        public bool IncludeMouseButtons;
        public bool AllowDuplicateBindingsPerSet;
        // 0: no limit; otherwise the oldest binding goes to make room.
        public int MaxAllowedBindings;
        public Action<PlayerAction, BindingSource> OnBindingAdded;
    }

    public abstract class BindingSource : IEquatable<BindingSource>
    {
        // The action this binding belongs to (set when added).
        internal PlayerAction BoundTo;

        public abstract string Name { get; }
        public abstract string DeviceName { get; }

        // The value for this frame; device is the device the action reads (may be null).
        internal abstract float GetValue(InputDevice device);

        // Kind and payload, for PlayerActionSet.Save/Load.
        internal abstract string Kind { get; }
        internal abstract string Data { get; }

        internal static BindingSource Create(string kind, string data)
        {
            switch (kind)
            {
                case "Device": return new DeviceBindingSource((InputControlType)Enum.Parse(typeof(InputControlType), data));
                case "Key": return new KeyBindingSource(new KeyCombo((Key)Enum.Parse(typeof(Key), data)));
                case "Mouse": return new MouseBindingSource((Mouse)Enum.Parse(typeof(Mouse), data));
            }
            return null;
        }

        public bool Equals(BindingSource other) { return other != null && Kind == other.Kind && Data == other.Data; }
        public override bool Equals(object obj) { return Equals(obj as BindingSource); }
        public override int GetHashCode() { return (Kind + Data).GetHashCode(); }
    }

    public class DeviceBindingSource : BindingSource
    {
        public DeviceBindingSource(InputControlType control) { Control = control; }

        public InputControlType Control { get; private set; }

        InputDevice Device
        {
            get
            {
                InputDevice device = BoundTo != null ? BoundTo.Owner.Device : null;
                if (device == null && InputManager.Devices.Count > 0)
                    device = InputManager.Devices[0];
                return device;
            }
        }

        // The control's name on the device ("A", "Cross"), or the control type's name.
        public override string Name
        {
            get
            {
                InputDevice device = Device;
                InputControl control = device != null ? device.GetControl(Control) : InputControl.Null;
                return control.Target == InputControlType.None ? Control.ToString() : control.Handle;
            }
        }

        public override string DeviceName { get { return Device != null ? Device.Name : "Controller"; } }

        internal override float GetValue(InputDevice device) { return device == null ? 0f : device.ValueOf(Control); }
        internal override string Kind { get { return "Device"; } }
        internal override string Data { get { return Control.ToString(); } }
    }

    // Keys held together (one key for every binding the game makes).
    public struct KeyCombo
    {
        internal readonly Key[] keys;

        public KeyCombo(params Key[] keys) { this.keys = keys; }

        internal bool IsPressed
        {
            get
            {
                if (keys == null || keys.Length == 0)
                    return false;
                // In this stub a key counts only on the frame it goes down (GetKeyDown), so the
                // combo gives 1 for that one frame; InControl reads the keys as held, so its value
                // stays 1 while they are held.
                foreach (Key key in keys)
                    if (!Input.GetKeyDown(KeyBindingSource.EngineName(key)))
                        return false;
                return true;
            }
        }

        public override string ToString()
        {
            return keys == null ? "" : string.Join(" + ", Array.ConvertAll(keys, KeyBindingSource.DisplayName));
        }
    }

    public class KeyBindingSource : BindingSource
    {
        public KeyBindingSource(KeyCombo control) { Control = control; }

        public KeyBindingSource(params Key[] keys) : this(new KeyCombo(keys)) { }

        public KeyCombo Control { get; private set; }

        public override string Name { get { return Control.ToString(); } }
        public override string DeviceName { get { return "Keyboard"; } }

        internal override float GetValue(InputDevice device) { return Control.IsPressed ? 1f : 0f; }
        internal override string Kind { get { return "Key"; } }
        internal override string Data { get { return Control.keys.Length > 0 ? Control.keys[0].ToString() : "None"; } }

        internal static string DisplayName(Key key)
        {
            if (key == Key.Key1) return "1";
            if (key == Key.Key2) return "2";
            return key.ToString();
        }

        // The engine's name of the key.
        internal static string EngineName(Key key)
        {
            switch (key)
            {
                case Key.Key1: return "1";
                case Key.Key2: return "2";
                case Key.PadEnter: return "enter";
                case Key.LeftShift: return "left shift";
                case Key.RightShift: return "right shift";
                case Key.LeftArrow: return "left";
                case Key.RightArrow: return "right";
                case Key.UpArrow: return "up";
                case Key.DownArrow: return "down";
            }
            return key.ToString().ToLowerInvariant();
        }
    }

    public class MouseBindingSource : BindingSource
    {
        public MouseBindingSource(Mouse control) { Control = control; }

        public Mouse Control { get; private set; }

        public override string Name { get { return Control.ToString(); } }
        public override string DeviceName { get { return "Mouse"; } }

        internal override float GetValue(InputDevice device)
        {
            switch (Control)
            {
                // Likewise, a button gives 1 here only on the frame it goes down, whereas
                // InControl reads a held mouse button for as long as it is held.
                case Mouse.LeftButton: return Input.GetKeyDown("mouse 0") ? 1f : 0f;
                case Mouse.RightButton: return Input.GetKeyDown("mouse 1") ? 1f : 0f;
                case Mouse.PositiveX: return Math.Max(0f, Input.GetAxis("Mouse X"));
                case Mouse.NegativeX: return Math.Max(0f, -Input.GetAxis("Mouse X"));
                case Mouse.PositiveY: return Math.Max(0f, Input.GetAxis("Mouse Y"));
                case Mouse.NegativeY: return Math.Max(0f, -Input.GetAxis("Mouse Y"));
            }
            return 0f;
        }

        internal override string Kind { get { return "Mouse"; } }
        internal override string Data { get { return Control.ToString(); } }
    }

    // Listens for a key or mouse button; like the device listener, it hands the binding back once
    // the found input is released, so the press doesn't reach the game. (The device listener is
    // the game's own DeviceBindingSourceListener.)
    internal class KeyMouseBindingSourceListener : BindingSourceListener
    {
        BindingSource found;

        public void Reset() { found = null; }

        public BindingSource Listen(BindingListenOptions listenOptions, InputDevice device)
        {
            if (found != null)
            {
                if (found.GetValue(device) > 0f)
                    return null;
                BindingSource result = found;
                found = null;
                return result;
            }
            if (listenOptions.IncludeKeys)
                foreach (Key key in Enum.GetValues(typeof(Key)))
                    if (key != Key.None && Input.GetKeyDown(KeyBindingSource.EngineName(key)))
                        found = new KeyBindingSource(key);
            if (found == null && listenOptions.IncludeMouseButtons)
                foreach (Mouse button in new[] { Mouse.LeftButton, Mouse.RightButton })
                    if (new MouseBindingSource(button).GetValue(device) > 0f)
                        found = new MouseBindingSource(button);
            return null;
        }
    }
}

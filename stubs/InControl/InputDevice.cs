// Stand-in for InControl's devices and controls: no hardware. An InputDevice holds the control
// values a test or the start feeds it (UpdateWithValue); they take effect at the next input update,
// which InputManager runs once per engine frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    /// <summary>
    /// Only the first of InControl's control types are here, with Command placed after Action4;
    /// InControl has many more, such as further action buttons and Start and Back, so no control or
    /// binding can target those in this stub.
    /// </summary>
    public enum InputControlType
    {
        None,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4,
        Command
    }

    /// <summary>
    /// InControl names many more device styles than these five.
    /// </summary>
    public enum InputDeviceStyle { Unknown, XboxOne, PlayStation2, PlayStation3, PlayStation4 }

    public static class Utility
    {
        public static bool AbsoluteIsOverThreshold(float value, float threshold)
        {
            return value < -threshold || value > threshold;
        }
    }

    // The value of one control or action across input updates: pressed means over the threshold.
    internal class AxisState
    {
        public float Value, LastValue, Threshold;
        public bool IsPressed { get { return Utility.AbsoluteIsOverThreshold(Value, Threshold); } }
        public bool WasPressed { get { return IsPressed && !Utility.AbsoluteIsOverThreshold(LastValue, Threshold); } }
        public bool WasReleased { get { return !IsPressed && Utility.AbsoluteIsOverThreshold(LastValue, Threshold); } }

        public void Set(float value)
        {
            LastValue = Value;
            Value = value;
        }
    }

    public class InputControl
    {
        internal static readonly InputControl Null = new InputControl(InputControlType.None, "None");
        internal readonly AxisState state = new AxisState();
        internal float rawValue;

        public InputControl(InputControlType target, string handle)
        {
            Target = target;
            Handle = handle;
        }

        public InputControlType Target { get; private set; }
        // The control's name on its device ("A", "Cross", ...).
        public string Handle { get; private set; }
        public bool IsStandard { get { return Target != InputControlType.None; } }

        public float Value { get { InputManager.UpdateIfNewFrame(); return state.Value; } }
        public bool IsPressed { get { InputManager.UpdateIfNewFrame(); return state.IsPressed; } }
        public bool WasPressed { get { InputManager.UpdateIfNewFrame(); return state.WasPressed; } }
        public static implicit operator bool(InputControl control) { return control.IsPressed; }

        internal void Update() { state.Set(rawValue); }
    }

    public class TwoAxisInputControl
    {
        internal float x, y;

        public bool IsPressed { get { InputManager.UpdateIfNewFrame(); return x != 0f || y != 0f; } }

        public static implicit operator bool(TwoAxisInputControl control) { return control.IsPressed; }
    }

    public class InputDevice
    {
        readonly List<InputControl> controls = new List<InputControl>();
        float leftMotor, rightMotor;

        public InputDevice(string name)
        {
            Name = name;
            Controls = controls.AsReadOnly();
            AnyButton = new InputControl(InputControlType.None, "Any Button");
            Direction = new TwoAxisInputControl();
        }

        public string Name { get; private set; }
        public int SortOrder { get; set; }
        public bool IsKnown { get; set; } = true;
        public bool IsUnknown { get { return !IsKnown; } }
        public InputDeviceStyle DeviceStyle { get; set; }
        public ReadOnlyCollection<InputControl> Controls { get; private set; }

        public InputControl AnyButton { get; private set; }
        public TwoAxisInputControl Direction { get; private set; }
        public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
        public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
        public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
        public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
        internal InputControl Command { get { return GetControl(InputControlType.Command); } }

        public InputControl AddControl(InputControlType target, string handle)
        {
            InputControl control = FindControl(target);
            if (control == null)
            {
                control = new InputControl(target, handle);
                controls.Add(control);
            }
            return control;
        }

        // A control missing from the device reads as never pressed.
        public InputControl GetControl(InputControlType target)
        {
            return FindControl(target) ?? InputControl.Null;
        }

        // Feeds a control's value (a control not added yet is added under its type's name).
        public void UpdateWithValue(InputControlType target, float value)
        {
            AddControl(target, target.ToString()).rawValue = value;
        }

        /// <summary>
        /// Here the motor speeds are only stored and nothing reads them, whereas InControl passes
        /// them on to devices that have motors.
        /// </summary>
        public void Vibrate(float leftMotor, float rightMotor)
        {
            this.leftMotor = leftMotor;
            this.rightMotor = rightMotor;
        }

        public void StopVibration() { Vibrate(0f, 0f); }

        InputControl FindControl(InputControlType target)
        {
            foreach (InputControl control in controls)
                if (control.Target == target)
                    return control;
            return null;
        }

        internal float ValueOf(InputControlType target)
        {
            InputControl control = FindControl(target);
            return control == null ? 0f : control.state.Value;
        }

        internal void Update()
        {
            float anyButton = 0f;
            foreach (InputControl control in controls)
            {
                control.Update();
                if (IsButton(control.Target) && control.state.IsPressed)
                    anyButton = 1f;
            }
            AnyButton.state.Set(anyButton);
            // The larger of the left stick and the d-pad, on each axis.
            Direction.x = Larger(ValueOf(InputControlType.LeftStickRight) - ValueOf(InputControlType.LeftStickLeft),
                ValueOf(InputControlType.DPadRight) - ValueOf(InputControlType.DPadLeft));
            Direction.y = Larger(ValueOf(InputControlType.LeftStickUp) - ValueOf(InputControlType.LeftStickDown),
                ValueOf(InputControlType.DPadUp) - ValueOf(InputControlType.DPadDown));
        }

        static float Larger(float a, float b) { return Math.Abs(a) >= Math.Abs(b) ? a : b; }

        static bool IsButton(InputControlType target)
        {
            return target == InputControlType.LeftStickButton || target == InputControlType.RightStickButton
                || target >= InputControlType.LeftTrigger && target <= InputControlType.Action4;
        }
    }
}

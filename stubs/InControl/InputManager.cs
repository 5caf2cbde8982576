// Stand-in for InControl.InputManager: the attached devices and the action sets. The input update
// (devices take their fed values, then every action set reads its bindings) runs once per engine
// frame: on the first input read of a frame, or from a hidden driver object's Update.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        static readonly ReadOnlyCollection<InputDevice> readOnlyDevices = devices.AsReadOnly();
        internal static readonly List<PlayerActionSet> playerActionSets = new List<PlayerActionSet>();
        static int lastUpdateFrame = -1;
        static int nextSortOrder;
        static InControlDriver driver;

        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;

        public static ReadOnlyCollection<InputDevice> Devices { get { return readOnlyDevices; } }

        public static bool CommandWasPressed { get; private set; }

        public static void AttachDevice(InputDevice device)
        {
            if (devices.Contains(device))
                return;
            device.SortOrder = nextSortOrder++;
            devices.Add(device);
            EnsureDriver();
            if (OnDeviceAttached != null)
                OnDeviceAttached(device);
        }

        public static void DetachDevice(InputDevice device)
        {
            if (!devices.Remove(device))
                return;
            if (OnDeviceDetached != null)
                OnDeviceDetached(device);
        }

        internal static void EnsureDriver()
        {
            if (driver != null)
                return;
            GameObject go = new GameObject("InControl");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<InControlDriver>();
        }

        internal static void UpdateIfNewFrame()
        {
            if (Time.frameCount == lastUpdateFrame)
                return;
            lastUpdateFrame = Time.frameCount;

            CommandWasPressed = false;
            foreach (InputDevice device in devices)
            {
                device.Update();
                if (device.Command.state.WasPressed)
                    CommandWasPressed = true;
            }
            foreach (PlayerActionSet set in playerActionSets.ToArray())
                set.Update();
        }
    }

    // Runs the input update each frame even when nothing reads input in that frame (listening for
    // bindings needs it).
    internal sealed class InControlDriver : MonoBehaviour
    {
        void Update() { InputManager.UpdateIfNewFrame(); }
    }
}

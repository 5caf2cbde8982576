// Stand-in for InControl's player actions: a PlayerActionSet owns named PlayerActions; each action
// takes the largest value of its bindings at every input update and keeps pressed/released state
// across updates. Listening for a new binding asks the BindingSourceListener implementations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace InControl
{
    public abstract class PlayerActionSet
    {
        readonly List<PlayerAction> actions = new List<PlayerAction>();
        readonly List<PlayerTwoAxisAction> twoAxisActions = new List<PlayerTwoAxisAction>();
        internal PlayerAction listeningAction;

        protected PlayerActionSet()
        {
            Actions = actions.AsReadOnly();
            InputManager.playerActionSets.Add(this);
            InputManager.EnsureDriver();
        }

        public ReadOnlyCollection<PlayerAction> Actions { get; private set; }
        // The device this set reads; when null it reads every attached device not excluded.
        public InputDevice Device { get; set; }
        public List<InputDevice> ExcludeDevices { get; } = new List<InputDevice>();
        public BindingListenOptions ListenOptions { get; set; } = new BindingListenOptions();

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name, this);
            actions.Add(action);
            return action;
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            var action = new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
            twoAxisActions.Add(action);
            return action;
        }

        // Every action back to its default bindings.
        public void Reset()
        {
            foreach (PlayerAction action in actions)
                action.ResetBindings();
        }

        public void Destroy() { InputManager.playerActionSets.Remove(this); }

        // The bindings of every action, as text.
        public string Save()
        {
            // The saved text is JSON that maps each action's name to the kind and data pairs of
            // its bindings, unlike InControl, which saves a base64 string of binary data, so text
            // saved by one cannot be loaded by the other.
            var data = new Dictionary<string, List<string[]>>();
            foreach (PlayerAction action in actions)
                data[action.Name] = action.Bindings.Select(b => new[] { b.Kind, b.Data }).ToList();
            return JsonConvert.SerializeObject(data);
        }

        public void Load(string data)
        {
            var saved = JsonConvert.DeserializeObject<Dictionary<string, List<string[]>>>(data);
            if (saved == null)
                return;
            foreach (PlayerAction action in actions)
            {
                List<string[]> bindings;
                if (!saved.TryGetValue(action.Name, out bindings))
                    continue;
                action.ClearBindings();
                foreach (string[] binding in bindings)
                    action.AddBinding(BindingSource.Create(binding[0], binding[1]));
            }
        }

        internal IEnumerable<InputDevice> ReadDevices()
        {
            if (Device != null)
                return new[] { Device };
            // With no Device set, bindings here read all attached devices at once and the value of
            // largest magnitude wins, whereas InControl then reads only InputManager.ActiveDevice.
            return InputManager.Devices.Where(d => !ExcludeDevices.Contains(d)).ToArray();
        }

        internal bool HasBinding(BindingSource binding)
        {
            return actions.Any(a => a.Bindings.Contains(binding));
        }

        internal void Update()
        {
            foreach (PlayerAction action in actions)
                action.Update();
            foreach (PlayerTwoAxisAction action in twoAxisActions)
                action.Update();
            if (listeningAction != null)
                listeningAction.Listen();
        }
    }

    public class PlayerAction
    {
        // The listeners for new bindings: ours for keys and mouse, and every other implementation
        // found among the loaded classes (the game brings the device listener).
        static List<BindingSourceListener> listeners;

        readonly List<BindingSource> bindings = new List<BindingSource>();
        readonly List<BindingSource> defaultBindings = new List<BindingSource>();
        internal readonly AxisState state = new AxisState();
        bool wasRepeated;
        float nextRepeatTime;

        internal PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            Owner = owner;
            Bindings = bindings.AsReadOnly();
        }

        public string Name { get; private set; }
        public PlayerActionSet Owner { get; private set; }
        public ReadOnlyCollection<BindingSource> Bindings { get; private set; }

        public float StateThreshold { get { return state.Threshold; } set { state.Threshold = value; } }
        public float FirstRepeatDelay { get; set; } = 0.8f;
        public float RepeatDelay { get; set; } = 0.1f;

        public bool IsPressed { get { InputManager.UpdateIfNewFrame(); return state.IsPressed; } }
        public bool WasPressed { get { InputManager.UpdateIfNewFrame(); return state.WasPressed; } }
        public bool WasReleased { get { InputManager.UpdateIfNewFrame(); return state.WasReleased; } }
        // True on the updates where a held press repeats: after FirstRepeatDelay, then every RepeatDelay.
        public bool WasRepeated { get { InputManager.UpdateIfNewFrame(); return wasRepeated; } }

        public bool IsListeningForBinding { get { return Owner.listeningAction == this; } }

        public void AddDefaultBinding(InputControlType control) { AddDefaultBinding(new DeviceBindingSource(control)); }
        public void AddDefaultBinding(params Key[] keys) { AddDefaultBinding(new KeyBindingSource(keys)); }
        public void AddDefaultBinding(Mouse control) { AddDefaultBinding(new MouseBindingSource(control)); }

        void AddDefaultBinding(BindingSource binding)
        {
            defaultBindings.Add(binding);
            AddBinding(binding);
        }

        public bool AddBinding(BindingSource binding)
        {
            if (binding == null || bindings.Contains(binding))
                return false;
            binding.BoundTo = this;
            bindings.Add(binding);
            return true;
        }

        public void ClearBindings() { bindings.Clear(); }

        internal void ResetBindings()
        {
            ClearBindings();
            foreach (BindingSource binding in defaultBindings)
                AddBinding(binding);
        }

        public void ListenForBinding()
        {
            if (listeners == null)
            {
                // InControl keeps its own fixed set of listeners; searching the loaded assemblies
                // for further BindingSourceListener classes happens only in this stub.
                listeners = new List<BindingSourceListener> { new KeyMouseBindingSourceListener() };
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type type in types)
                        if (typeof(BindingSourceListener).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract
                            && type != typeof(KeyMouseBindingSourceListener) && type.GetConstructor(Type.EmptyTypes) != null)
                            listeners.Add((BindingSourceListener)Activator.CreateInstance(type));
                }
            }
            foreach (BindingSourceListener listener in listeners)
                listener.Reset();
            Owner.listeningAction = this;
        }

        public void StopListeningForBinding()
        {
            if (IsListeningForBinding)
                Owner.listeningAction = null;
        }

        internal void Update()
        {
            float value = 0f;
            if (!IsListeningForBinding)
            {
                IEnumerable<InputDevice> devices = Owner.ReadDevices();
                foreach (BindingSource binding in bindings)
                {
                    if (binding is DeviceBindingSource)
                    {
                        foreach (InputDevice device in devices)
                            value = Larger(value, binding.GetValue(device));
                    }
                    else
                        value = Larger(value, binding.GetValue(Owner.Device));
                }
            }
            state.Set(value);

            float now = Time.realtimeSinceStartup;
            wasRepeated = false;
            if (state.WasPressed)
                nextRepeatTime = now + FirstRepeatDelay;
            else if (state.IsPressed && now >= nextRepeatTime)
            {
                wasRepeated = true;
                nextRepeatTime = now + RepeatDelay;
            }
        }

        static float Larger(float a, float b) { return Math.Abs(b) > Math.Abs(a) ? b : a; }

        internal void Listen()
        {
            foreach (BindingSourceListener listener in listeners)
            {
                // The key and mouse listener reads no device; the others go through the set's devices.
                IEnumerable<InputDevice> devices = listener is KeyMouseBindingSourceListener ? new InputDevice[] { null } : Owner.ReadDevices();
                foreach (InputDevice device in devices)
                {
                    BindingSource binding = listener.Listen(Owner.ListenOptions, device);
                    if (binding != null && TakeListenedBinding(binding))
                        return;
                }
            }
        }

        bool TakeListenedBinding(BindingSource binding)
        {
            BindingListenOptions options = Owner.ListenOptions;
            if (!options.AllowDuplicateBindingsPerSet && Owner.HasBinding(binding))
                return false;
            if (options.MaxAllowedBindings > 0)
                while (bindings.Count >= options.MaxAllowedBindings)
                    bindings.RemoveAt(0);
            AddBinding(binding);
            StopListeningForBinding();
            if (options.OnBindingAdded != null)
                options.OnBindingAdded(this, binding);
            return true;
        }
    }

    public class PlayerTwoAxisAction
    {
        readonly PlayerAction negativeX, positiveX, negativeY, positiveY;
        float x, y;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            this.negativeX = negativeX;
            this.positiveX = positiveX;
            this.negativeY = negativeY;
            this.positiveY = positiveY;
        }

        public float X { get { InputManager.UpdateIfNewFrame(); return x; } }
        public float Y { get { InputManager.UpdateIfNewFrame(); return y; } }
        bool hasChanged;

        public bool HasChanged { get { InputManager.UpdateIfNewFrame(); return hasChanged; } }

        internal void Update()
        {
            float newX = positiveX.state.Value - negativeX.state.Value;
            float newY = positiveY.state.Value - negativeY.state.Value;
            hasChanged = newX != x || newY != y;
            x = newX;
            y = newY;
        }
    }
}

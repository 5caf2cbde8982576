using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using InControl;
using PixelCustomMenuSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's input maps and its device binding listener on a fed pad, and one of its AI tasks
    // run by a behavior tree in the frame loop.
    public class InputAiTests
    {
        public InputAiTests() { EngineLoop.Reset(); }

        [Fact]
        public void MenuMapReadsThePadAndRebindsToTheButtonPressedAndReleased()
        {
            var pad = new InputDevice("PlayStation 4 Controller");
            pad.AddControl(InputControlType.Action1, "Cross");
            pad.AddControl(InputControlType.Action3, "Square");
            InputManager.AttachDevice(pad);
            var map = new MappingActions();
            try
            {
                map.Device = pad;
                map.defaultAction.AddDefaultBinding(InputControlType.Action1);

                pad.UpdateWithValue(InputControlType.Action1, 1f);
                EngineLoop.Step(0.02f);
                Assert.True(map.defaultAction.WasPressed);
                EngineLoop.Step(0.02f);
                Assert.False(map.defaultAction.WasPressed);
                Assert.True(map.defaultAction.IsPressed);
                pad.UpdateWithValue(InputControlType.Action1, 0f);
                EngineLoop.Step(0.02f);
                Assert.True(map.defaultAction.WasReleased);

                var added = new List<string>();
                map.ListenOptions.OnBindingAdded = (action, binding) => added.Add(action.Name + ":" + binding.Name);
                map.back.ListenForBinding();
                EngineLoop.Step(0.02f);                       // all released: the listener arms
                pad.UpdateWithValue(InputControlType.Action3, 1f);
                EngineLoop.Step(0.02f);                       // pressed: found, held back until release
                Assert.Empty(added);
                pad.UpdateWithValue(InputControlType.Action3, 0f);
                EngineLoop.Step(0.02f);
                Assert.Equal(new[] { "back:Square" }, added);
                Assert.False(map.back.WasPressed);

                pad.UpdateWithValue(InputControlType.Action3, 1f);
                EngineLoop.Step(0.02f);
                Assert.True(map.back.WasPressed);
            }
            finally
            {
                map.Destroy();
                InputManager.DetachDevice(pad);
            }
        }

        // Records when the tree reached it.
        class RecordTime : Action
        {
            public readonly List<float> Times = new List<float>();

            public override TaskStatus OnUpdate()
            {
                Times.Add(Time.time);
                return TaskStatus.Success;
            }
        }

        [Fact]
        public void TreeRunsPastFrequencyOnlyOncePerPeriod()
        {
            var record = new RecordTime();
            var sequence = new Sequence();
            sequence.AddChild(new IA.Frequency { minFrequencyTime = 1f });
            sequence.AddChild(record);
            var tree = new GameObject("Bot").AddComponent<BehaviorTree>();
            tree.RestartWhenComplete = true;
            tree.GetBehaviorSource().RootTask = sequence;

            EngineLoop.RunSeconds(3.5f, 0.25f);
            Assert.Equal(new[] { 1.25f, 2.5f }, record.Times);

            tree.enabled = false;
            EngineLoop.RunSeconds(2f, 0.25f);
            Assert.Equal(2, record.Times.Count);
        }
    }
}

/*
 * Feeds hand-made InControl devices and checks three things. A MappingActions map reads presses
 * frame by frame and learns a new binding by listening. The InputAction component's per-controller
 * default-action events behave correctly after a pad is unplugged. The IA.Frequency task gates a
 * Behavior Designer tree run by the frame loop. Devices attached to InputManager are detached, and
 * listeners removed, in finally blocks, so later tests don't see them.
 */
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
            // The device exposes only the Cross and Square controls.
            var pad = new InputDevice("PlayStation 4 Controller");
            pad.AddControl(InputControlType.Action1, "Cross");
            pad.AddControl(InputControlType.Action3, "Square");
            InputManager.AttachDevice(pad);
            var map = new MappingActions();
            try
            {
                map.Device = pad;
                map.defaultAction.AddDefaultBinding(InputControlType.Action1);

                // A value set on the pad is read at the next Step. WasPressed holds only on the
                // frame the value changes, IsPressed holds while it stays down, and WasReleased
                // holds on the frame it drops.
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
                // Each binding the listener adds is logged as action:binding.
                map.ListenOptions.OnBindingAdded = (action, binding) => added.Add(action.Name + ":" + binding.Name);
                map.back.ListenForBinding();
                EngineLoop.Step(0.02f);                       // all released: the listener arms
                pad.UpdateWithValue(InputControlType.Action3, 1f);
                EngineLoop.Step(0.02f);                       // pressed: found, held back until release
                Assert.Empty(added);
                pad.UpdateWithValue(InputControlType.Action3, 0f);
                EngineLoop.Step(0.02f);
                Assert.Equal(new[] { "back:Square" }, added);
                // The release that completed the binding does not count as a press of back.
                Assert.False(map.back.WasPressed);

                // The learned binding is in use: pressing Square now fires back.
                pad.UpdateWithValue(InputControlType.Action3, 1f);
                EngineLoop.Step(0.02f);
                Assert.True(map.back.WasPressed);
            }
            finally
            {
                // The map is destroyed before its device is detached.
                map.Destroy();
                InputManager.DetachDevice(pad);
            }
        }

        // Two pads, the first one unplugged: the second is player 1's now, and player 2 no longer
        // reads it too.
        [Fact]
        public void UnpluggingTheFirstPadLeavesTheSecondToPlayerOneAlone()
        {
            var first = new InputDevice("Xbox One Controller");
            // Both pads share a name, but only the second has an A control.
            var second = new InputDevice("Xbox One Controller");
            second.AddControl(InputControlType.Action1, "A");
            InputManager.AttachDevice(first);
            InputManager.AttachDevice(second);
            GameObject menu = new GameObject("Menu");
            menu.AddComponent<InputAction>();
            int player1 = 0, player2 = 0;
            // Each counter counts the default-action events of one controller slot.
            UnityEngine.Events.UnityAction press1 = () => player1++, press2 = () => player2++;
            InputAction.onController1DefaultAction.AddListener(press1);
            InputAction.onController2DefaultAction.AddListener(press2);
            try
            {
                InputManager.DetachDevice(first);
                second.UpdateWithValue(InputControlType.Action1, 1f);
                EngineLoop.RunSeconds(1f, 0.02f);             // held for a second: one press
                // One count on player 1 and none on player 2 show that, once the first pad is
                // gone, the second feeds only controller 1.
                Assert.Equal(1, player1);
                Assert.Equal(0, player2);
            }
            finally
            {
                InputAction.onController1DefaultAction.RemoveListener(press1);
                InputAction.onController2DefaultAction.RemoveListener(press2);
                Object.Destroy(menu);
                InputManager.DetachDevice(second);
            }
        }

        // Records when the tree reached it.
        class RecordTime : Action
        {
            /// <summary>
            /// Time.time is recorded at each moment the sequence gets past the frequency task.
            /// </summary>
            public readonly List<float> Times = new List<float>();

            public override TaskStatus OnUpdate()
            {
                Times.Add(Time.time);
                // Success lets the sequence complete, so the tree restarts it.
                return TaskStatus.Success;
            }
        }

        [Fact]
        public void TreeRunsPastFrequencyOnlyOncePerPeriod()
        {
            var record = new RecordTime();
            var sequence = new Sequence();
            // The Frequency task comes first in the sequence, so the recorder is only reached when
            // that task lets the sequence through.
            sequence.AddChild(new IA.Frequency { minFrequencyTime = 1f });
            sequence.AddChild(record);
            var tree = new GameObject("Bot").AddComponent<BehaviorTree>();
            // Restarting on completion makes the tree run the sequence again and again.
            tree.RestartWhenComplete = true;
            tree.GetBehaviorSource().RootTask = sequence;

            // 3.5 s in 0.25 s frames is 14 frames. The recorder runs at 1.25 and 2.5, 1.25 s
            // apart; a third run would fall at 3.75, past the end.
            EngineLoop.RunSeconds(3.5f, 0.25f);
            Assert.Equal(new[] { 1.25f, 2.5f }, record.Times);

            // A disabled tree no longer runs, so two more seconds add no record.
            tree.enabled = false;
            EngineLoop.RunSeconds(2f, 0.25f);
            Assert.Equal(2, record.Times.Count);
        }
    }
}

/*
 * Builds the match's InControl action set, one named action per input. The constructor creates
 * every action and combines four directional actions each into the Move and Direction two-axis
 * actions. Two factories then attach default gamepad or keyboard-and-mouse bindings and set up
 * listening for rebinding. When listening adds a binding, ChangeControls first clears other
 * actions whose first binding now clashes, then PlayerActionChange is raised.
 */
using UnityEngine;
using InControl;
using System;

public class MatchPlayerActions : PlayerActionSet
{
    public PlayerAction Up;
    public PlayerAction Down;
    public PlayerAction Left;
    public PlayerAction Right;
    public PlayerTwoAxisAction Move;
    public PlayerAction DirectionUp;
    public PlayerAction DirectionDown;
    public PlayerAction DirectionLeft;
    public PlayerAction DirectionRight;
    public PlayerTwoAxisAction Direction;

    public PlayerAction Jump;
    public PlayerAction Dash;
    public PlayerAction Block;
    public PlayerAction GodBlessing;
    public PlayerAction NormalLaunch;
    public PlayerAction EffectLaunch;
    public PlayerAction ParabolicLaunch;
    public PlayerAction Pass;
    public PlayerAction ParabolicPass;
    public PlayerAction Basic;
    public PlayerAction Ultimate;
    public PlayerAction Score;
    public PlayerAction HotKey1;
    public PlayerAction HotKey2;
    public PlayerAction HotKey3;
    public PlayerAction HotKey4;
    public PlayerAction ChatGroup;
    public PlayerAction ChatAllModifier;

    public PlayerAction ModifierAction;
    /// <summary>
    /// Label for the binding layout, set by the factories to "Default PAD" for gamepad or "Default"
    /// for keyboard.
    /// </summary>
    public string NameMap { get; set; }

    /// <summary>
    /// Protected, so instances come from the two factories or a subclass. The four directional
    /// actions of each pair are created before the two-axis action that combines them, because
    /// CreateTwoAxisPlayerAction takes those action objects as arguments.
    /// </summary>
    protected MatchPlayerActions()
    {
        Up = CreatePlayerAction("Up");
        Down = CreatePlayerAction("Down");
        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");
        Move = CreateTwoAxisPlayerAction(Left, Right, Up, Down);
        ModifierAction = CreatePlayerAction("ModifierAction");

        DirectionUp = CreatePlayerAction("DirectionUp");
        DirectionDown = CreatePlayerAction("DirectionDown");
        DirectionLeft = CreatePlayerAction("DirectionLeft");
        DirectionRight = CreatePlayerAction("DirectionRight");
        Direction = CreateTwoAxisPlayerAction(DirectionLeft, DirectionRight, DirectionUp, DirectionDown);

        Jump = CreatePlayerAction("Jump");
        Dash = CreatePlayerAction("Dash");
        Block = CreatePlayerAction("Block");
        GodBlessing = CreatePlayerAction("GodBlessing");
        NormalLaunch = CreatePlayerAction("NormalLaunch");
        EffectLaunch = CreatePlayerAction("EffectLaunch");
        ParabolicLaunch = CreatePlayerAction("ParabolicLaunch");
        Pass = CreatePlayerAction("Pass");
        ParabolicPass = CreatePlayerAction("ParabolicPass");
        Basic = CreatePlayerAction("Basic");
        Ultimate = CreatePlayerAction("Ultimate");
        Score = CreatePlayerAction("Score");
        HotKey1 = CreatePlayerAction("HotKey1");
        HotKey2 = CreatePlayerAction("HotKey2");
        HotKey3 = CreatePlayerAction("HotKey3");
        HotKey4 = CreatePlayerAction("HotKey4");
        ChatGroup = CreatePlayerAction("ChatGroup");
        ChatAllModifier = CreatePlayerAction("ChatAllModifier");
    }

    public static MatchPlayerActions CreateWithJoystickBindings()
    {
        var actions = new MatchPlayerActions();
        actions.NameMap = "Default PAD";
        // Movement
        actions.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        actions.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        actions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        actions.Right.AddDefaultBinding(InputControlType.LeftStickRight);

        actions.DirectionUp.AddDefaultBinding(InputControlType.RightStickUp);
        actions.DirectionDown.AddDefaultBinding(InputControlType.RightStickDown);
        actions.DirectionLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        actions.DirectionRight.AddDefaultBinding(InputControlType.RightStickRight);

        // Moveset
        actions.Jump.AddDefaultBinding(InputControlType.Action1); //A
        actions.Dash.AddDefaultBinding(InputControlType.Action2); //B
        actions.Block.AddDefaultBinding(InputControlType.Action3);  //X
        actions.GodBlessing.AddDefaultBinding(InputControlType.Action4); //Y

        // Pass and ParabolicPass share Action1 with Jump, and the launch actions share Jump's
        // neighbours. Defaults added with AddDefaultBinding never go through ChangeControls, so
        // these shared bindings all stay in place.
        actions.Pass.AddDefaultBinding(InputControlType.Action1);
        actions.ParabolicPass.AddDefaultBinding(InputControlType.Action1); //A

        actions.NormalLaunch.AddDefaultBinding(InputControlType.Action2);
        actions.EffectLaunch.AddDefaultBinding(InputControlType.Action3);
        actions.ParabolicLaunch.AddDefaultBinding(InputControlType.Action4);

        // Action
        actions.Basic.AddDefaultBinding(InputControlType.RightTrigger);
        actions.Ultimate.AddDefaultBinding(InputControlType.LeftTrigger);
        actions.Score.AddDefaultBinding(InputControlType.LeftBumper);

        // Hot Keys
        actions.HotKey1.AddDefaultBinding(InputControlType.DPadUp);
        actions.HotKey2.AddDefaultBinding(InputControlType.DPadLeft);
        actions.HotKey3.AddDefaultBinding(InputControlType.DPadDown);
        actions.HotKey4.AddDefaultBinding(InputControlType.DPadRight);

        // Modifiers
        actions.ModifierAction.AddDefaultBinding(InputControlType.RightBumper);

        //Key Control Listener options.
        actions.ListenOptions.MaxAllowedBindings = 1;
        actions.ListenOptions.IncludeMouseButtons = false;
        actions.ListenOptions.IncludeKeys = false;
        actions.ListenOptions.IncludeControllers = true;
        actions.ListenOptions.AllowDuplicateBindingsPerSet = true;
        // ChangeControls runs before the event, so subscribers see the set after conflicting
        // bindings have been cleared. This factory adds the handler with +=, while the keyboard
        // factory assigns it with =.
        actions.ListenOptions.OnBindingAdded += (action, binding) =>
        {
            ChangeControls(actions, action, binding);
            actions.OnPlayerActionChange();
        };
        return actions;
    }

    public static MatchPlayerActions CreateWithKeyboardBindings()
    {
        var actions = new MatchPlayerActions();
        actions.NameMap = "Default";
        // Movement
        actions.Up.AddDefaultBinding(Key.W);
        actions.Down.AddDefaultBinding(Key.S);
        actions.Left.AddDefaultBinding(Key.A);
        actions.Right.AddDefaultBinding(Key.D);

        // The mouse axes feed the four Direction actions, so on keyboard the Direction two-axis
        // action follows mouse movement.
        actions.DirectionUp.AddDefaultBinding(Mouse.PositiveY);
        actions.DirectionDown.AddDefaultBinding(Mouse.NegativeY);
        actions.DirectionLeft.AddDefaultBinding(Mouse.NegativeX);
        actions.DirectionRight.AddDefaultBinding(Mouse.PositiveX);

        // Moveset
        actions.Jump.AddDefaultBinding(Key.Space);
        actions.Dash.AddDefaultBinding(Mouse.LeftButton);
        actions.Block.AddDefaultBinding(Mouse.RightButton);
        actions.GodBlessing.AddDefaultBinding(Key.E);

        actions.Pass.AddDefaultBinding(Key.Space);
        actions.ParabolicPass.AddDefaultBinding(Key.R);
        
        actions.NormalLaunch.AddDefaultBinding(Mouse.LeftButton);
        actions.EffectLaunch.AddDefaultBinding(Mouse.RightButton);
        actions.ParabolicLaunch.AddDefaultBinding(Key.E);

        // Action
        actions.Basic.AddDefaultBinding(Key.Key1);
        actions.Ultimate.AddDefaultBinding(Key.Key2);
        actions.Score.AddDefaultBinding(Key.Tab);

        // Hot Keys
        actions.HotKey1.AddDefaultBinding(Key.Z);
        actions.HotKey2.AddDefaultBinding(Key.X);
        actions.HotKey3.AddDefaultBinding(Key.C);
        actions.HotKey4.AddDefaultBinding(Key.V);

        // Chat Group
        actions.ChatGroup.AddDefaultBinding(Key.Return);
        actions.ChatGroup.AddDefaultBinding(Key.PadEnter);

        // Cha All
        actions.ChatAllModifier.AddDefaultBinding(Key.RightShift);

        // Modifiers
        actions.ModifierAction.AddDefaultBinding(Key.LeftShift);

        //Key Control Listener options.
        actions.ListenOptions.MaxAllowedBindings = 1;
        // Unlike the gamepad set, listening here accepts keys and mouse buttons but ignores
        // controllers. The limits on binding count and duplicates match the gamepad set.
        actions.ListenOptions.IncludeMouseButtons = true;
        actions.ListenOptions.IncludeKeys = true;
        actions.ListenOptions.IncludeControllers = false;
        actions.ListenOptions.AllowDuplicateBindingsPerSet = true;
        actions.ListenOptions.OnBindingAdded = (action, binding) =>
        {
            ChangeControls(actions, action, binding);
            actions.OnPlayerActionChange();
        };

        return actions;
    }

    /// <summary>
    /// Goes through every other action in the set and clears all bindings of each one whose first
    /// binding has the same Name as the new binding. Some pairs are exempt from clearing: one
    /// action in ActionTypeDefensive with the other in ActionTypeOffensive, in either direction.
    /// Any pair where either action is in ActionTypeOffensiveSecondary is also exempt. Example: if
    /// the new binding's action is in ActionTypeDefensive and a clashing action is in
    /// ActionTypeOffensive, the first condition is false and the clashing action keeps its binding.
    /// If both are in the same list, or in none of them, the clashing action is cleared.
    /// </summary>
    private static void ChangeControls(MatchPlayerActions actions, PlayerAction actionModify, BindingSource bindingModify)
    {
        for (int i = 0; i < actions.Actions.Count; i++)
        {
            PlayerAction actionListener = actions.Actions[i];
            // Actions are matched by Name, not by reference, so the action being rebound is
            // skipped. Actions with no bindings are skipped too, so reading Bindings[0] cannot go
            // out of range. Only the first binding is compared, so a clash in a later binding is
            // left alone.
            if (actionListener.Name != actionModify.Name && actionListener.Bindings.Count > 0)
            {
                BindingSource bindingOrigin = actionListener.Bindings[0];
                if (bindingOrigin.Name == bindingModify.Name)
                    if (!Enum.IsDefined(typeof(ActionTypeDefensive), actionModify.Name) || !Enum.IsDefined(typeof(ActionTypeOffensive), actionListener.Name))
                        if (!Enum.IsDefined(typeof(ActionTypeOffensive), actionModify.Name) || !Enum.IsDefined(typeof(ActionTypeDefensive), actionListener.Name))
                            if (!Enum.IsDefined(typeof(ActionTypeOffensiveSecondary), actionModify.Name) && !Enum.IsDefined(typeof(ActionTypeOffensiveSecondary), actionListener.Name))
                                actionListener.ClearBindings();
            }
        }
    }

    //Summary:
    // This event is invoked whenever a player action's binding is changed.
    public event EventPlayerActionChange PlayerActionChange;
    public delegate void EventPlayerActionChange();
    public void OnPlayerActionChange()
    {
        // With no subscribers, the null-conditional call does nothing.
        PlayerActionChange?.Invoke();
    }
}

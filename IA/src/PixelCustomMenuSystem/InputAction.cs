/*
 * Polls four per-controller InControl action maps every frame and turns presses, and for
 * directions held repeats, into static UnityEvents that menu code subscribes to. Awake builds the
 * four maps before binding devices to them, and binds them again whenever a device is attached or
 * detached, so map n follows the nth entry of InputManager.Devices. Alongside polling, it tracks
 * which input family was used last: PlayStation or Xbox from the first device's style, PC from
 * mouse movement or keyboard events. The result is stored in the static platformType, saved to
 * PlayerPrefs and announced through changePlatformType. Awake also adds a MouseInput component,
 * which forwards pointer hovers to mouseEnter and mouseExit.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using InControl;


namespace PixelCustomMenuSystem
{
    public class InputAction : MonoBehaviour
    {
        /// <summary>
        /// Starts as PC and is changed only through ChangePlatformType; Awake restores the saved
        /// value when a PlayerPrefs entry exists.
        /// </summary>
        public static DevicePlatformType platformType = DevicePlatformType.PC;

        /// <summary>
        /// Raised with the enum's integer value: Playstation 0, Xbox 1, PC 2, Switch 3.
        /// </summary>
        public static UnityEventInt changePlatformType = new UnityEventInt();

        /// <summary>
        /// The names are saved with ToString and read back with Enum.Parse, so renaming a member
        /// makes Enum.Parse throw on a previously saved name. Reordering members changes the
        /// integers sent through changePlatformType.
        /// </summary>
        public enum DevicePlatformType
        {
            Playstation,
            Xbox,
            PC,
            Switch
        }

        // Main Menu (player 1)
        public enum InputActionTypes
        {
            /// <summary>
            /// Values that ExampleUIManager turns into events with ToEvent(); only player 1's
            /// navigation and buttons and the default action of controllers 2 to 4 are listed.
            /// </summary>
            OnController1LeftEvent,
            OnController1RightEvent,
            OnController1DownEvent,
            OnController1UpEvent,
            OnController1DefaultAction,
            OnController1Back,
            OnRightPanel,
            OnLeftPanel,
            OnRightSecondaryPanel,
            OnLeftSecondaryPanel,
            OnPause,
            OnController1Triangle,
            OnController1Square,
            OnController1R3,
            OnController2DefaultAction,
            OnController3DefaultAction,
            OnController4DefaultAction
        }

        /// <summary>
        /// Raised from mappingActionsControl1, the only map that also has keyboard bindings.
        /// </summary>
        public static UnityEvent onController1LeftEvent = new UnityEvent();
        public static UnityEvent onController1RightEvent = new UnityEvent();
        public static UnityEvent onController1DownEvent = new UnityEvent();
        public static UnityEvent onController1UpEvent = new UnityEvent();
        public static UnityEvent onController1DefaultAction = new UnityEvent();
        public static UnityEvent onController1Back = new UnityEvent();

        // Characters Menu (Player 1, 2, 3, 4)
        public static UnityEvent onController2LeftEvent = new UnityEvent();
        public static UnityEvent onController2RightEvent = new UnityEvent();
        public static UnityEvent onController2DownEvent = new UnityEvent();
        public static UnityEvent onController2UpEvent = new UnityEvent();
        public static UnityEvent onController2DefaultAction = new UnityEvent();
        public static UnityEvent onController2Back = new UnityEvent();

        /// <summary>
        /// Controllers 2 to 4 each have their own map, so a player's input raises only that
        /// controller's events.
        /// </summary>
        public static UnityEvent onController3LeftEvent = new UnityEvent();
        public static UnityEvent onController3RightEvent = new UnityEvent();
        public static UnityEvent onController3DownEvent = new UnityEvent();
        public static UnityEvent onController3UpEvent = new UnityEvent();
        public static UnityEvent onController3DefaultAction = new UnityEvent();
        public static UnityEvent onController3Back = new UnityEvent();

        public static UnityEvent onController4LeftEvent = new UnityEvent();
        public static UnityEvent onController4RightEvent = new UnityEvent();
        public static UnityEvent onController4DownEvent = new UnityEvent();
        public static UnityEvent onController4UpEvent = new UnityEvent();
        public static UnityEvent onController4DefaultAction = new UnityEvent();
        public static UnityEvent onController4Back = new UnityEvent();


        // Main Menu (player 1)
        public static UnityEvent onController1Triangle = new UnityEvent();
        /// <summary>
        /// Player 1 only; bound to gamepad buttons with no keyboard keys.
        /// </summary>
        public static UnityEvent onController1Square = new UnityEvent();
        public static UnityEvent onController1R3 = new UnityEvent();

        // Main Menu (player 1)
        public static UnityEvent onRotateRight = new UnityEvent();
        /// <summary>
        /// Fired on press and on repeat with a 0.01s repeat delay, so a held Z/X key or right stick
        /// keeps firing on almost every frame.
        /// </summary>
        public static UnityEvent onRotateLeft = new UnityEvent();

        /// <summary>
        /// Bumpers on player 1's gamepad; the next pair uses the triggers.
        /// </summary>
        public static UnityEvent onRightPanel = new UnityEvent();
        public static UnityEvent onLeftPanel = new UnityEvent();

        public static UnityEvent onRightSecondaryPanel = new UnityEvent();
        public static UnityEvent onLeftSecondaryPanel = new UnityEvent();

        /// <summary>
        /// Escape or the Command button; Escape is also player 1's back key, so one press raises
        /// both onController1Back and onPause.
        /// </summary>
        public static UnityEvent onPause = new UnityEvent();

        /// <summary>
        /// Raised by MouseInput with the hovered object, and only while the mouse is moving.
        /// </summary>
        public static UnityObjectEvent mouseEnter = new UnityObjectEvent();
        public static UnityObjectEvent mouseExit = new UnityObjectEvent();


        // Character Selection (Player 1, 2, 3, 4)
        public static UnityEvent onController1SelectedPlayer1 = new UnityEvent();
        /// <summary>
        /// The D-pad directions that drive these events also drive the navigation events, so one
        /// D-pad press on a controller raises both a navigation event and a selection event.
        /// </summary>
        public static UnityEvent onController1SelectedPlayer2 = new UnityEvent();
        public static UnityEvent onController1SelectedPlayer3 = new UnityEvent();
        public static UnityEvent onController1SelectedPlayer4 = new UnityEvent();

        public static UnityEvent onController2SelectedPlayer1 = new UnityEvent();
        public static UnityEvent onController2SelectedPlayer2 = new UnityEvent();
        public static UnityEvent onController2SelectedPlayer3 = new UnityEvent();
        public static UnityEvent onController2SelectedPlayer4 = new UnityEvent();

        public static UnityEvent onController3SelectedPlayer1 = new UnityEvent();
        public static UnityEvent onController3SelectedPlayer2 = new UnityEvent();
        public static UnityEvent onController3SelectedPlayer3 = new UnityEvent();
        public static UnityEvent onController3SelectedPlayer4 = new UnityEvent();

        public static UnityEvent onController4SelectedPlayer1 = new UnityEvent();
        public static UnityEvent onController4SelectedPlayer2 = new UnityEvent();
        public static UnityEvent onController4SelectedPlayer3 = new UnityEvent();
        public static UnityEvent onController4SelectedPlayer4 = new UnityEvent();


        /// <summary>
        /// A held direction fires once on press, then starts repeating after 0.4s; later repeats
        /// use the action's own RepeatDelay because this code does not set it.
        /// </summary>
        const float firstRepeatedNavigationDelay = 0.4f;
        /// <summary>
        /// The stick must be pushed past 0.6 to count as pressed; the rotate actions reuse this
        /// threshold for the right stick.
        /// </summary>
        const float leftStickNavigationThreshold = 0.6f;

        /// <summary>
        /// One map per controller slot; BindDevicesToMaps gives map n the device at index n-1, or
        /// none.
        /// </summary>
        MappingActions mappingActionsControl1;
        MappingActions mappingActionsControl2;
        MappingActions mappingActionsControl3;
        MappingActions mappingActionsControl4;

        void Awake()
        {
            // Called whenever the state of the input device manager changes,
            // such as when an input device gets attached or removed.
            InputManager.OnDeviceAttached += Rebind;
            InputManager.OnDeviceDetached += Rebind;
            // Maps must exist before BindDevicesToMaps, which dereferences all four of them.
            CreateControl1Map();
            CreateControl2Map();
            CreateControl3Map();
            CreateControl4Map();
            BindDevicesToMaps();

            // The restored value raises changePlatformType only if it differs from the current
            // static platformType.
            if (PlayerPrefs.HasKey("DevicePlatformType"))
            {
                ChangePlatformType((DevicePlatformType)Enum.Parse(typeof(DevicePlatformType), PlayerPrefs.GetString("DevicePlatformType")));
            }

            // Adds the component that relays pointer enter/exit events and supplies MouseIsMoving
            // to Update.
            gameObject.AddComponent<MouseInput>();
        }

        /// <summary>
        /// Every frame, general navigation and character selection are checked for all four maps,
        /// while panels, face buttons, rotation and pause are checked for map 1 only. Platform
        /// detection runs after the input checks.
        /// </summary>
        void Update()
        {
            // General Navigation
            CheckGeneralNavigationActions(mappingActionsControl1, onController1LeftEvent, onController1RightEvent, onController1DownEvent, onController1UpEvent, onController1DefaultAction, onController1Back);
            CheckGeneralNavigationActions(mappingActionsControl2, onController2LeftEvent, onController2RightEvent, onController2DownEvent, onController2UpEvent, onController2DefaultAction, onController2Back);
            CheckGeneralNavigationActions(mappingActionsControl3, onController3LeftEvent, onController3RightEvent, onController3DownEvent, onController3UpEvent, onController3DefaultAction, onController3Back);
            CheckGeneralNavigationActions(mappingActionsControl4, onController4LeftEvent, onController4RightEvent, onController4DownEvent, onController4UpEvent, onController4DefaultAction, onController4Back);
            // Visual elements navigation
            CheckVisualElementsNavigationActions(mappingActionsControl1, onRightPanel, onLeftPanel, onRightSecondaryPanel, onLeftSecondaryPanel);
            // Other buttons
            CheckOtherButtonsActions(mappingActionsControl1, onController1Triangle, onController1Square, onController1R3);
            CheckRotateActions(mappingActionsControl1, onRotateLeft, onRotateRight);
            CheckGameplayNavigationActions(mappingActionsControl1, onPause);
            // Character selection
            CheckCharacterSelectionActions(mappingActionsControl1, onController1SelectedPlayer1, onController1SelectedPlayer2, onController1SelectedPlayer3, onController1SelectedPlayer4);
            CheckCharacterSelectionActions(mappingActionsControl2, onController2SelectedPlayer1, onController2SelectedPlayer2, onController2SelectedPlayer3, onController2SelectedPlayer4);
            CheckCharacterSelectionActions(mappingActionsControl3, onController3SelectedPlayer1, onController3SelectedPlayer2, onController3SelectedPlayer3, onController3SelectedPlayer4);
            CheckCharacterSelectionActions(mappingActionsControl4, onController4SelectedPlayer1, onController4SelectedPlayer2, onController4SelectedPlayer3, onController4SelectedPlayer4);

            // Only the first device decides between PlayStation and Xbox; input on any other
            // controller is ignored here.
            if (InputManager.Devices.Count > 0)
            {
                if (InputManager.Devices[0].Direction || InputManager.Devices[0].AnyButton || InputManager.Devices[0].LeftBumper || InputManager.Devices[0].LeftTrigger || InputManager.Devices[0].RightBumper || InputManager.Devices[0].RightTrigger)
                {
                    // Only the PS2, PS3 and PS4 styles count as PlayStation; any other style,
                    // unknown ones included, counts as Xbox.
                    if (InputManager.Devices[0].DeviceStyle == InputDeviceStyle.PlayStation4 || InputManager.Devices[0].DeviceStyle == InputDeviceStyle.PlayStation3 || InputManager.Devices[0].DeviceStyle == InputDeviceStyle.PlayStation2)
                    {
                        ChangePlatformType(DevicePlatformType.Playstation);
                    }
                    else
                    {
                        ChangePlatformType(DevicePlatformType.Xbox);
                    }
                }
            }

            // This runs after the gamepad check, so if the gamepad and mouse are both active in
            // one frame, PC wins.
            if (MouseInput.MouseIsMoving())
            {
                ChangePlatformType(DevicePlatformType.PC);
            }


        }

        /// <summary>
        /// Any keyboard event switches to PC; OnGUI can run several times a frame, but
        /// ChangePlatformType does nothing after the first change.
        /// </summary>
        void OnGUI()
        {
            if (Event.current.isKey)
            {
                ChangePlatformType(DevicePlatformType.PC);
            }
        }

        /// <summary>
        /// The InputManager events are static; without removing these handlers they would go on
        /// calling Rebind after this component is destroyed.
        /// </summary>
        void OnDestroy()
        {
            InputManager.OnDeviceAttached -= Rebind;
            InputManager.OnDeviceDetached -= Rebind;
        }

        /// <summary>
        /// Only controller 1 gets keyboard bindings and the panel, button, rotate and pause
        /// actions.
        /// </summary>
        void CreateControl1Map()
        {
            mappingActionsControl1 = new MappingActions();

            CreateGeneralNavigationMap(mappingActionsControl1, true);
            CreateVisualElementsNavigationMap(mappingActionsControl1);
            CreateOtherButtonsSelectionMap(mappingActionsControl1);
            CreateRotateSelectionMap(mappingActionsControl1);
            CreateGameplayNavigationMap(mappingActionsControl1);
            CreateCharacterSelectionMap(mappingActionsControl1, withKeyboard: true);
        }

        /// <summary>
        /// Controllers 2 to 4 get gamepad-only navigation and character selection.
        /// </summary>
        void CreateControl2Map()
        {
            mappingActionsControl2 = new MappingActions();

            CreateGeneralNavigationMap(mappingActionsControl2);
            CreateCharacterSelectionMap(mappingActionsControl2);
        }

        void CreateControl3Map()
        {
            mappingActionsControl3 = new MappingActions();

            CreateGeneralNavigationMap(mappingActionsControl3);
            CreateCharacterSelectionMap(mappingActionsControl3);
        }

        void CreateControl4Map()
        {
            mappingActionsControl4 = new MappingActions();

            CreateGeneralNavigationMap(mappingActionsControl4);
            CreateCharacterSelectionMap(mappingActionsControl4);
        }

        /// <summary>
        /// withKeyboard adds arrows, Return and Escape. Directions get the first-repeat delay and
        /// stick threshold, while the default and back actions keep the action's own settings.
        /// </summary>
        static void CreateGeneralNavigationMap(MappingActions map, bool withKeyboard = false)
        {
            BindActionToKeys(map.leftNavigation, withKeyboard ? new Key[] { Key.LeftArrow } : null, new[] { InputControlType.DPadLeft, InputControlType.LeftStickLeft }, firstRepeatedNavigationDelay, leftStickNavigationThreshold);
            BindActionToKeys(map.rightNavigation, withKeyboard ? new Key[] { Key.RightArrow } : null, new[] { InputControlType.DPadRight, InputControlType.LeftStickRight }, firstRepeatedNavigationDelay, leftStickNavigationThreshold);
            BindActionToKeys(map.downNavigation, withKeyboard ? new Key[] { Key.DownArrow } : null, new[] { InputControlType.DPadDown, InputControlType.LeftStickDown }, firstRepeatedNavigationDelay, leftStickNavigationThreshold);
            BindActionToKeys(map.upNavigation, withKeyboard ? new Key[] { Key.UpArrow } : null, new[] { InputControlType.DPadUp, InputControlType.LeftStickUp }, firstRepeatedNavigationDelay, leftStickNavigationThreshold);

            BindActionToKeys(map.defaultAction, withKeyboard ? new Key[] { Key.Return } : null, new[] { InputControlType.Action1 });

            BindActionToKeys(map.back, withKeyboard ? new Key[] { Key.Escape } : null, new[] { InputControlType.Action2 });
        }

        /// <summary>
        /// Gamepad only: the bumpers switch the main panel and the triggers switch the secondary
        /// panel.
        /// </summary>
        static void CreateVisualElementsNavigationMap(MappingActions map)
        {
            BindActionToKeys(map.rightPanelNavigation, null, new[] { InputControlType.RightBumper });
            BindActionToKeys(map.leftPanelNavigation, null, new[] { InputControlType.LeftBumper });

            BindActionToKeys(map.rightSecondaryPanelNavigation, null, new[] { InputControlType.RightTrigger });
            BindActionToKeys(map.leftSecondaryPanelNavigation, null, new[] { InputControlType.LeftTrigger });
        }

        static void CreateOtherButtonsSelectionMap(MappingActions map)
        {
            BindActionToKeys(map.triangle, null, new[] { InputControlType.Action4 });
            BindActionToKeys(map.square, null, new[] { InputControlType.Action3 });
            BindActionToKeys(map.R3, null, new[] { InputControlType.RightStickButton });
        }

        /// <summary>
        /// Both delays are 0.01s, so a held input repeats almost at once and keeps repeating; the
        /// right stick needs a deflection past 0.6.
        /// </summary>
        static void CreateRotateSelectionMap(MappingActions map)
        {
            BindActionToKeys(map.rotateLeft, new[] { Key.Z }, new[] { InputControlType.RightStickLeft }, 0.01f, leftStickNavigationThreshold, 0.01f);
            BindActionToKeys(map.rotateRight, new[] { Key.X }, new[] { InputControlType.RightStickRight }, 0.01f, leftStickNavigationThreshold, 0.01f);
        }

        /// <summary>
        /// The same Escape key is bound to map 1's back action.
        /// </summary>
        static void CreateGameplayNavigationMap(MappingActions map)
        {
            BindActionToKeys(map.pause, new[] { Key.Escape }, new[] { InputControlType.Command });
        }

        /// <summary>
        /// withKeyboard adds Q, W, E and R for players 1 to 4; the D-pad bindings are the same
        /// either way.
        /// </summary>
        static void CreateCharacterSelectionMap(MappingActions map, bool withKeyboard = false)
        {
            if (withKeyboard)
            {
                BindActionToKeys(map.selectedPlayer1, new[] { Key.Q }, new[] { InputControlType.DPadLeft });
                BindActionToKeys(map.selectedPlayer2, new[] { Key.W }, new[] { InputControlType.DPadUp });
                BindActionToKeys(map.selectedPlayer3, new[] { Key.E }, new[] { InputControlType.DPadRight });
                BindActionToKeys(map.selectedPlayer4, new[] { Key.R }, new[] { InputControlType.DPadDown });
            }
            else
            {
                BindActionToKeys(map.selectedPlayer1, null, new[] { InputControlType.DPadLeft });
                BindActionToKeys(map.selectedPlayer2, null, new[] { InputControlType.DPadUp });
                BindActionToKeys(map.selectedPlayer3, null, new[] { InputControlType.DPadRight });
                BindActionToKeys(map.selectedPlayer4, null, new[] { InputControlType.DPadDown });
            }
        }



        /// <summary>
        /// A null argument leaves that PlayerAction setting as it was. The key array goes in as one
        /// AddDefaultBinding call, while each control type gets its own call and so becomes a
        /// separate alternative binding.
        /// </summary>
        static void BindActionToKeys(PlayerAction action, Key[] keys = null, InputControlType[] inputControlTypes = null, float? firstRepeatedDelay = null, float? stateThreshold = null, float? repeatDelay = null)
        {
            if (firstRepeatedDelay != null)
            {
                action.FirstRepeatDelay = firstRepeatedDelay.Value;
            }
            if (repeatDelay != null)
            {
                action.RepeatDelay = repeatDelay.Value;
            }
            if (stateThreshold != null)
            {
                action.StateThreshold = stateThreshold.Value;
            }
            if (keys != null)
            {
                action.AddDefaultBinding(keys);
            }
            if (inputControlTypes != null)
            {
                for (int i = 0; i < inputControlTypes.Length; i++)
                {
                    action.AddDefaultBinding(inputControlTypes[i]);
                }
            }
        }

        /// <summary>
        /// Ignores which device changed and rebinds every slot, so removing device 0 moves the
        /// former device 1 onto controller 1.
        /// </summary>
        void Rebind(InputDevice inputDevice)
        {
            BindDevicesToMaps();
        }

        /// <summary>
        /// Skips binding entirely while InControl has no device list.
        /// </summary>
        void BindDevicesToMaps()
        {
            if (InputManager.Devices != null)
            {
                BindDevice(mappingActionsControl1, 0);
                BindDevice(mappingActionsControl2, 1);
                BindDevice(mappingActionsControl3, 2);
                BindDevice(mappingActionsControl4, 3);
            }
        }

        /// <summary>
        /// With two devices, maps 1 and 2 get devices 0 and 1, while maps 3 and 4 get no device and
        /// exclude both devices so they react to neither pad. With no devices, map 1 excludes
        /// nothing, so its keyboard bindings still work.
        /// </summary>
        static void BindDevice(MappingActions map, int index)
        {
            // Clearing first drops the exclusions left by an earlier binding when a slot now has a
            // device of its own.
            map.ExcludeDevices.Clear();
            if (InputManager.Devices.Count > index)
            {
                map.Device = InputManager.Devices[index];
            }
            else
            {
                map.Device = null;
                map.ExcludeDevices.AddRange(InputManager.Devices);
            }
        }

        /// <summary>
        /// Directions fire on press and on held repeat; the default and back actions fire only on
        /// the frame they are pressed.
        /// </summary>
        void CheckGeneralNavigationActions(MappingActions map, UnityEvent left, UnityEvent right, UnityEvent down, UnityEvent up, UnityEvent defaultAction, UnityEvent back)
        {
            // left
            CheckActionAndLaunchEvent(map.leftNavigation, left, true);
            // right
            CheckActionAndLaunchEvent(map.rightNavigation, right, true);
            // down
            CheckActionAndLaunchEvent(map.downNavigation, down, true);
            // up
            CheckActionAndLaunchEvent(map.upNavigation, up, true);
            // default action
            CheckActionAndLaunchEvent(map.defaultAction, defaultAction);
            // back
            CheckActionAndLaunchEvent(map.back, back);
        }

        static void CheckVisualElementsNavigationActions(MappingActions map, UnityEvent rightPanel, UnityEvent leftPanel, UnityEvent rightSecondaryPanel, UnityEvent leftSecondaryPanel)
        {
            CheckActionAndLaunchEvent(map.rightPanelNavigation, rightPanel);
            CheckActionAndLaunchEvent(map.leftPanelNavigation, leftPanel);
            CheckActionAndLaunchEvent(map.rightSecondaryPanelNavigation, rightSecondaryPanel);
            CheckActionAndLaunchEvent(map.leftSecondaryPanelNavigation, leftSecondaryPanel);
        }

        static void CheckOtherButtonsActions(MappingActions map, UnityEvent triangle, UnityEvent square, UnityEvent r3)
        {
            CheckActionAndLaunchEvent(map.triangle, triangle);
            CheckActionAndLaunchEvent(map.square, square);
            CheckActionAndLaunchEvent(map.R3, r3);
        }

        static void CheckRotateActions(MappingActions map, UnityEvent left, UnityEvent right)
        {
            CheckActionAndLaunchEvent(map.rotateLeft, left, true);
            CheckActionAndLaunchEvent(map.rotateRight, right, true);
        }

        static void CheckGameplayNavigationActions(MappingActions map, UnityEvent pause)
        {
            CheckActionAndLaunchEvent(map.pause, pause);
        }

        static void CheckCharacterSelectionActions(MappingActions map, UnityEvent player1, UnityEvent player2, UnityEvent player3, UnityEvent player4)
        {
            CheckActionAndLaunchEvent(map.selectedPlayer1, player1);
            CheckActionAndLaunchEvent(map.selectedPlayer2, player2);
            CheckActionAndLaunchEvent(map.selectedPlayer3, player3);
            CheckActionAndLaunchEvent(map.selectedPlayer4, player4);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so an event fires when the action was pressed, or when
        /// checkRepeated is true and the action repeated this frame.
        /// </summary>
        static void CheckActionAndLaunchEvent(PlayerAction action, UnityEvent myEvent, bool checkRepeated = false)
        {
            if (action.WasPressed || checkRepeated && action.WasRepeated)
            {
                UnityEventHelper.InvokeIfNotNull(myEvent);
            }
        }



        /// <summary>
        /// Does nothing when the type is unchanged, so PlayerPrefs is written and listeners are
        /// notified only on a real switch.
        /// </summary>
        void ChangePlatformType(DevicePlatformType newType)
        {
            if (platformType != newType)
            {
                platformType = newType;
                PlayerPrefs.SetString("DevicePlatformType", platformType.ToString());
                UnityEventHelper.InvokeIfNotNull(changePlatformType, (int)platformType);
            }
        }
    }
}

/// <summary>
/// Turns one input device's bound actions into gameplay events. CheckButtons polls PlayerActions
/// and, for each action pressed or released (or changed, for the two axes), calls the matching On*
/// method, which raises a C# event or UnityEvent unless controlledByIa is set. The constructor
/// picks keyboard or joystick bindings. For a pad, it restores the slot's last-used named map from
/// PlayerPrefs or, if none is stored, records and saves the current one. The control-map methods
/// keep each map's binding string in PlayerPrefs under the map's own name, and LoadMapControls also
/// records that name as the last map for the control type and slot.
/// </summary>
public class MatchPlayer {
    public MatchPlayerActions PlayerActions { get; set; }
    /// <summary>
    /// When true, every On* method returns without raising anything, so this device's input is
    /// ignored while the IA drives the player.
    /// </summary>
    public bool controlledByIa = false;

    public MatchPlayer(InControl.InputDevice device, ControlTypes controlType, int controlNum) {
        // Creates the UnityEvent fields so that Invoke in OnMovement and OnHotKey1 to OnHotKey4
        // has an instance to call; listeners can then be attached to them.
        if (this.MovementUnity == null) {
            this.MovementUnity = new UnityEngine.Events.UnityEvent();
        }
        if (this.HotKey1 == null) {
            this.HotKey1 = new UnityEngine.Events.UnityEvent();
        }
        if (this.HotKey2 == null) {
            this.HotKey2 = new UnityEngine.Events.UnityEvent();
        }
        if (this.HotKey3 == null) {
            this.HotKey3 = new UnityEngine.Events.UnityEvent();
        }
        if (this.HotKey4 == null) {
            this.HotKey4 = new UnityEngine.Events.UnityEvent();
        }

        // Control types other than these two assign no bindings, so PlayerActions stays null.
        switch (controlType) {
            case ControlTypes.KeyboardMouse:
                PlayerActions = MatchPlayerActions.CreateWithKeyboardBindings();
                PlayerActions.Device = device;
                break;
            case ControlTypes.Pad:
                PlayerActions = MatchPlayerActions.CreateWithJoystickBindings();
                PlayerActions.Device = device;

                // The key is the prefix plus the slot number, so slot 2 reads "PadLastControl2";
                // its value is the name of the map last used on that slot.
                string controlMap = UnityEngine.PlayerPrefs.GetString("PadLastControl" + controlNum);

                // With a stored name, LoadMapControls writes the same key back and loads bindings
                // saved under that name. Otherwise the default joystick map's name becomes the
                // slot's last map, its bindings are saved under that name, and the name is passed
                // to ChangeControlSettings.SaveListMapControls.
                if (!string.IsNullOrEmpty(controlMap)) {
                    LoadMapControls(controlType, controlMap, controlNum);
                } else {
                    UnityEngine.PlayerPrefs.SetString("PadLastControl" + controlNum, PlayerActions.NameMap);
                    SaveControlMap();
                    ChangeControlSettings.SaveListMapControls(controlType, PlayerActions.NameMap);                    
                }
                break;
            

            default: break;
        }
    }


    #region Events
    public delegate void AxisEvent(float xDirection, float yDirection);
    public delegate void ActionEvent();

    /// <summary>
    /// Movement and Direction carry the X and Y axis values read in CheckButtons.
    /// </summary>
    public event AxisEvent Movement;
    public event AxisEvent Direction;
    public event ActionEvent Jump;
    public event ActionEvent Dash;
    public event ActionEvent Block;
    public event ActionEvent GodBlessing;
    public event ActionEvent NormalLaunch;
    public event ActionEvent EffectLaunch;
    public event ActionEvent ParabolicLaunch;
    public event ActionEvent Pass;
    public event ActionEvent ParabolicPass;
    public event ActionEvent Basic;
    public event ActionEvent Ultimate;
    public event ActionEvent ActivateScore;
    public event ActionEvent DeactivateScore;
    public event ActionEvent ChatGroup;
    public event ActionEvent ChatAll;
    #endregion

    /// <summary>
    /// Raised together with Movement, but without the axis values.
    /// </summary>
    public UnityEngine.Events.UnityEvent MovementUnity;

    #region Event functions
    /// <summary>
    /// Every On* method has this shape: it raises its event only if the event has a subscriber and
    /// the player is not under IA control.
    /// </summary>
    public void OnMovement(float xDirection, float yDirection) {
        if (Movement != null && !controlledByIa)
            Movement(xDirection, yDirection);
        if (MovementUnity != null && !controlledByIa)
            MovementUnity.Invoke();
    }

    public void OnDirection(float xDirection, float yDirection) {
        if (Direction != null && !controlledByIa)
            Direction(xDirection, yDirection);
    }

    public void OnJump() {
        if (Jump != null && !controlledByIa)
            Jump();
    }

    public void OnDash() {        
        if (Dash != null && !controlledByIa)
            Dash();
    }

    public void OnBlock() {
        if (Block != null && !controlledByIa)
            Block();
    }

    public void OnGodBlessing() {
        if (GodBlessing != null && !controlledByIa)
            GodBlessing();
    }

    public void OnNormalLaunch() {        
        if (NormalLaunch != null && !controlledByIa)
            NormalLaunch();
    }

    public void OnEffectLaunch() {        
        if (EffectLaunch != null && !controlledByIa)
            EffectLaunch();
    }

    public void OnParabolicLaunch() {        
        if (ParabolicLaunch != null && !controlledByIa)
            ParabolicLaunch();
    }

    public void OnPass() {
        if (Pass != null && !controlledByIa)
            Pass();
    }

    public void OnParabolicPass() {
        if (ParabolicPass != null && !controlledByIa)
            ParabolicPass();
    }

    public void OnBasic() {
        if (Basic != null && !controlledByIa)
            Basic();
    }
    
    public void OnUltimate() {
        if (Ultimate != null && !controlledByIa)
            Ultimate();
    }

    /// <summary>
    /// Raised when Score is pressed, while OnHiddenScore runs on its release, so the score shows
    /// only while the button is held.
    /// </summary>
    public void OnVisibleScore() {
        if (ActivateScore != null && !controlledByIa)
            ActivateScore();
    }
    public void OnHiddenScore() {
        if (DeactivateScore != null && !controlledByIa)
            DeactivateScore();
    }

    public UnityEngine.Events.UnityEvent HotKey1;
    public UnityEngine.Events.UnityEvent HotKey2;
    public UnityEngine.Events.UnityEvent HotKey3;
    public UnityEngine.Events.UnityEvent HotKey4;

    public void OnHotKey1()
    {
        if (HotKey1 != null && !controlledByIa)
            HotKey1.Invoke();
    }

    public void OnHotKey2()
    {
        if (HotKey2 != null && !controlledByIa)
            HotKey2.Invoke();
    }

    public void OnHotKey3()
    {
        if (HotKey3 != null && !controlledByIa)
            HotKey3.Invoke();
    }

    public void OnHotKey4()
    {
        if (HotKey4 != null && !controlledByIa)
            HotKey4.Invoke();
    }

    public void OnChatGroup()
    {
        if (ChatGroup != null && !controlledByIa)
            ChatGroup();
    }

    public void OnChatAll()
    {
        if (ChatAll != null && !controlledByIa)
            ChatAll();
    }

    #endregion

    #region Input checks by button

    /// <summary>
    /// WasPressed, WasReleased and HasChanged report changes since the previous input update, so a
    /// held button raises its event once per press rather than on every call.
    /// </summary>
    public void CheckButtons() {
        if (PlayerActions.Jump.WasPressed) {
            OnJump();
        }

        if (PlayerActions.Dash.WasPressed) {
            OnDash();
        }

        if (PlayerActions.Block.WasPressed) {
            OnBlock();
        }

        if (PlayerActions.GodBlessing.WasPressed) {
            OnGodBlessing();
        }

        if (PlayerActions.NormalLaunch.WasPressed) {
            OnNormalLaunch();
        }

        if (PlayerActions.EffectLaunch.WasPressed) {
            OnEffectLaunch();
        }

        if (PlayerActions.ParabolicLaunch.WasPressed) {
            OnParabolicLaunch();
        }

        // ModifierAction decides between the two passes: if Pass and ParabolicPass share a button,
        // holding the modifier gives ParabolicPass and releasing it gives Pass.
        if (PlayerActions.Pass.WasPressed && !PlayerActions.ModifierAction.IsPressed) {
            OnPass();
        }

        if (PlayerActions.ParabolicPass.WasPressed && PlayerActions.ModifierAction.IsPressed) {
            OnParabolicPass();
        }

        if (PlayerActions.Basic.WasPressed) {
            OnBasic();
        }

        if (PlayerActions.Ultimate.WasPressed) {
            OnUltimate();
        }

        if (PlayerActions.Score.WasPressed) {
            OnVisibleScore();
        }
        if (PlayerActions.Score.WasReleased) {
            OnHiddenScore();
        }
        if (PlayerActions.HotKey1.WasPressed) {
            OnHotKey1();
        }
        if (PlayerActions.HotKey2.WasPressed) {
            OnHotKey2();
        }
        if (PlayerActions.HotKey3.WasPressed) {
            OnHotKey3();
        }
        if (PlayerActions.HotKey4.WasPressed) {
            OnHotKey4();
        }

        // ChatAll is tested first so that pressing ChatGroup with ChatAllModifier held raises only
        // ChatAll and never ChatGroup as well.
        if (PlayerActions.ChatGroup.WasPressed && PlayerActions.ChatAllModifier.IsPressed) {
            OnChatAll();
        } else if (PlayerActions.ChatGroup.WasPressed) {
            OnChatGroup();
        }

        // Axis events fire only on change. For example, releasing the stick from (1, 0) to (0, 0)
        // raises Movement once with (0, 0).
        if (PlayerActions.Move.HasChanged) {
            OnMovement(PlayerActions.Move.X, PlayerActions.Move.Y);
        }

        if (PlayerActions.Direction.HasChanged) {
            OnDirection(PlayerActions.Direction.X, PlayerActions.Direction.Y);
        }
    }

    #endregion

    #region Control map
    /// <summary>
    /// Reset restores the bindings the action set was created with, and they are then saved under
    /// the current NameMap, overwriting that map's stored string.
    /// </summary>
    public void DefaultSettingControls() {
        PlayerActions.Reset();

        SaveControlMap();
    }

    /// <summary>
    /// name is both the PlayerPrefs key of the binding string and the value recorded as the slot's
    /// last map. If no key with that name exists, the current bindings stay but NameMap still
    /// changes to name.
    /// </summary>
    public void LoadMapControls(ControlTypes controlType, string name, int controlNum) {
        switch (controlType) {
            case ControlTypes.KeyboardMouse:
                UnityEngine.PlayerPrefs.SetString("KeyBoardLastControl" + controlNum, name);
                break;
            case ControlTypes.Pad:
                UnityEngine.PlayerPrefs.SetString("PadLastControl" + controlNum, name);
                break;
        }

        LoadBindings(name);
        PlayerActions.NameMap = name;
    }

    public void SaveControlMap() {
        SaveBindings(PlayerActions.NameMap);
    }

    /// <summary>
    /// Removes only the binding string; any last-control key that names this map keeps its value.
    /// </summary>
    public void DeleteControlMap(string name) {
        UnityEngine.PlayerPrefs.DeleteKey(name);
    }

    /// <summary>
    /// Only renames the map in memory; the next SaveControlMap writes under the new name and leaves
    /// the old key in place.
    /// </summary>
    public void ChangeNameMap(string nameMap) {
        PlayerActions.NameMap = nameMap;
    }

    /// <summary>
    /// The map name itself is the PlayerPrefs key, so two maps with the same name share one entry.
    /// </summary>
    private void SaveBindings(string nameMap) {
        string save = PlayerActions.Save();

        UnityEngine.PlayerPrefs.SetString(nameMap, save);        
    }

    private void LoadBindings(string nameMap) {
        if (UnityEngine.PlayerPrefs.HasKey(nameMap)) {
            string load = UnityEngine.PlayerPrefs.GetString(nameMap);
            PlayerActions.Load(load);
        }
    }
    #endregion

    /// <summary>
    /// Releases the action set; the null check covers control types for which the constructor
    /// assigns no bindings.
    /// </summary>
    private void OnDisable() {
        if (PlayerActions != null)
            PlayerActions.Destroy();
    }
}

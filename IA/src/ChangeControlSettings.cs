/*
 * Runs a rebinding screen for the player at index numPlayer in ControlSettings.Instance.Players,
 * and on screen 1 it also rebinds the matching actions of player 0 in the same click. Device
 * attach and detach events and OnEnable schedule DelayedStart, which picks the players, hooks the
 * buttons once and subscribes to PlayerActionChange. OnClick keeps each action's first binding,
 * clears the action and listens for input. When a binding arrives, PlayerActionChange restores the
 * side that got nothing, saves the maps and redraws every label through PADButtonTextToImage. The
 * static helpers keep a JSON list of map names in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChangeControlSettings : MonoBehaviour {

  /// <summary>
  /// Index into ControlSettings.Instance.Players. Only the value 1 also turns on the keyboard rows,
  /// which are bound to player 0; any other value edits only its own player.
  /// </summary>
  public int numPlayer;
  public Button       buttonDefaultControls;
  public Toggle       toogleMouse;
  
  /// <summary>
  /// Each of these buttons carries a PADButtonTextToImage label. On screen 1, the buttons that pass
  /// a keyboard action also need a child named exactly ControlTextKeyboard, because OnClick looks
  /// that child up by name.
  /// </summary>
  public Button buttonUp;
  public Button buttonDown;
  public Button buttonRight;
  public Button buttonLeft;
  public Button buttonNormalLaunch;
  public Button buttonEffectLaunch;
  public Button buttonParabolicLaunch;
  public Button buttonPass;
  public Button buttonParabolicPass;
  public Button    buttonJump;
  public Button    buttonBlock;
  public Button    buttonDash;
  public Button buttonGodBlessing;
  public Button buttonBasic;
  public Button buttonUltimate;
  public Button buttonModifier;
  
  /// <summary>
  /// These labels are filled only when numPlayer is 1. They exist only for the ten actions that
  /// have a keyboard counterpart.
  /// </summary>
  public PADButtonTextToImage normalLaunchKeyboard;
  public PADButtonTextToImage effectLaunchKeyboard;
  public PADButtonTextToImage parabolicLaunchKeyboard;
  public PADButtonTextToImage passKeyboard;
  public PADButtonTextToImage blockKeyboard;
  public PADButtonTextToImage dashKeyboard;
  public PADButtonTextToImage jumpKeyboard;
  public PADButtonTextToImage godBlessingKeyboard;
  public PADButtonTextToImage basiSkillKeyboard;
  public PADButtonTextToImage ultimateSkillKeyboard;
  
  /// <summary>
  /// Both are set by DelayedStart and read lazily by the button listeners. When numPlayer is 0 they
  /// refer to the same player object.
  /// </summary>
  private MatchPlayer matchPlayer;
  private MatchPlayer matchPlayerKeyboard;
  private Button      savedClickButton;
  /// <summary>
  /// Keeps the listeners from being added twice, because LoadControls runs again on every enable
  /// and device change.
  /// </summary>
  private bool        init;
  /// <summary>
  /// Actions currently waiting for a new binding. OnClick sets them and Reset clears them; null
  /// means nothing is waiting.
  /// </summary>
  private InControl.PlayerAction  listeningPAD;
  private InControl.PlayerAction  listeningKeyboard;
  /// <summary>
  /// The first binding each action had before OnClick cleared it. Reset adds it back to a side that
  /// never received input.
  /// </summary>
  private InControl.BindingSource bindingPAD;
  private InControl.BindingSource bindingKeyboard;
  private ControlTypes controlsType = ControlTypes.Pad;

  //Unity Events
  private void Awake () {
    // Every attach or detach re-runs DelayStart, so the screen reads the player list again when
    // pads come and go.
    ControlSettings.OnDeviceAttachedStatic += DelayStart;
    ControlSettings.OnDeviceDetachedStatic += DelayStart;
  }

  private void OnEnable () {
    DelayStart();
  }
  
  void DelayStart () {
    // Invoke finds DelayedStart by its name, so renaming that method silently stops the reload.
    // Each call within the 0.1 s window schedules its own run.
    Invoke("DelayedStart", 0.1f);
  }

  void DelayedStart () {
    // Players[0] is the keyboard and Players[n] pad n; a screen whose pad is not attached waits
    // for the next device change.
    if (ControlSettings.Instance.Players == null || ControlSettings.Instance.Players.Count <= numPlayer) {
      return;
    }
    matchPlayer = ControlSettings.Instance.Players[numPlayer];
    // Player 0 is fetched on every screen, but it is used only when numPlayer is 1.
    matchPlayerKeyboard = ControlSettings.Instance.Players[0];
    LoadControls();
  }

  // Public Methods
  public void LoadControls () {
    // The buttons are hooked once; they read the players when pressed, so they follow a pad change.
    if (!init) {
      init = true;
      buttonDefaultControls.onClick.AddListener(OnDefaultControlClick);
      // Rows that pass null as the keyboard action (Up, Down, Right, Left, ParabolicPass and
      // ModifierAction) rebind only the player at numPlayer, even on screen 1.
      buttonUp.onClick.AddListener(() => OnClick(buttonUp, matchPlayer.PlayerActions.Up, null));
      buttonDown.onClick.AddListener(() => OnClick(buttonDown, matchPlayer.PlayerActions.Down, null));
      buttonRight.onClick.AddListener(() => OnClick(buttonRight, matchPlayer.PlayerActions.Right, null));
      buttonLeft.onClick.AddListener(() => OnClick(buttonLeft, matchPlayer.PlayerActions.Left, null));
      // This row and the nine like it also pass player 0's action, which OnClick uses only when
      // numPlayer is 1.
      buttonNormalLaunch.onClick.AddListener(() => OnClick(buttonNormalLaunch, matchPlayer.PlayerActions.NormalLaunch, matchPlayerKeyboard.PlayerActions.NormalLaunch));
      buttonEffectLaunch.onClick.AddListener(() => OnClick(buttonEffectLaunch, matchPlayer.PlayerActions.EffectLaunch, matchPlayerKeyboard.PlayerActions.EffectLaunch));
      buttonParabolicLaunch.onClick.AddListener(() => OnClick(buttonParabolicLaunch, matchPlayer.PlayerActions.ParabolicLaunch, matchPlayerKeyboard.PlayerActions.ParabolicLaunch));
      buttonPass.onClick.AddListener(() => OnClick(buttonPass, matchPlayer.PlayerActions.Pass, matchPlayerKeyboard.PlayerActions.Pass));
      buttonParabolicPass.onClick.AddListener(() => OnClick(buttonParabolicPass, matchPlayer.PlayerActions.ParabolicPass, null));
      buttonJump.onClick.AddListener(() => OnClick(buttonJump, matchPlayer.PlayerActions.Jump, matchPlayerKeyboard.PlayerActions.Jump));
      buttonBlock.onClick.AddListener(() => OnClick(buttonBlock, matchPlayer.PlayerActions.Block, matchPlayerKeyboard.PlayerActions.Block));
      buttonDash.onClick.AddListener(() => OnClick(buttonDash, matchPlayer.PlayerActions.Dash, matchPlayerKeyboard.PlayerActions.Dash));
      buttonGodBlessing.onClick.AddListener(() => OnClick(buttonGodBlessing, matchPlayer.PlayerActions.GodBlessing, matchPlayerKeyboard.PlayerActions.GodBlessing));
      buttonBasic.onClick.AddListener(() => OnClick(buttonBasic, matchPlayer.PlayerActions.Basic, matchPlayerKeyboard.PlayerActions.Basic));
      buttonUltimate.onClick.AddListener(() => OnClick(buttonUltimate, matchPlayer.PlayerActions.Ultimate, matchPlayerKeyboard.PlayerActions.Ultimate));
      buttonModifier.onClick.AddListener(() => OnClick(buttonModifier, matchPlayer.PlayerActions.ModifierAction, null));
    }
    // Removed first so a player reloaded here is not told twice.
    matchPlayer.PlayerActions.PlayerActionChange -= PlayerActionChange;
    matchPlayer.PlayerActions.PlayerActionChange += PlayerActionChange;
    // Only screen 1 also watches player 0, so a key captured there triggers the same save and
    // redraw. With numPlayer 0 the first subscription already covers that object.
    if (numPlayer == 1) {
      matchPlayerKeyboard.PlayerActions.PlayerActionChange -= PlayerActionChange;
      matchPlayerKeyboard.PlayerActions.PlayerActionChange += PlayerActionChange;
    }
    LoadTextControls();
  }

  public void LoadTextControls () {
    // Labels are matched on the action's Name string, so each case must match that name exactly,
    // and names not listed are ignored. Only Bindings[0] is ever shown, and an action with no
    // bindings gets an empty label.
    for (int i = 0; i < matchPlayer.PlayerActions.Actions.Count; i++) {
      var action = matchPlayer.PlayerActions.Actions[i];
      switch (action.Name) {
        case "Up":
          if (action.Bindings.Count > 0) {
            // GetComponentInChildren returns the first PADButtonTextToImage found under the
            // button, so that one acts as the pad label. OnClick reaches the keyboard label
            // separately through the ControlTextKeyboard child.
            buttonUp.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonUp.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Down":
          if (action.Bindings.Count > 0) {
            buttonDown.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonDown.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Right":
          if (action.Bindings.Count > 0) {
            buttonRight.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonRight.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Left":
          if (action.Bindings.Count > 0) {
            buttonLeft.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonLeft.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "NormalLaunch":
          if (action.Bindings.Count > 0) {
            buttonNormalLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonNormalLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "EffectLaunch":
          if (action.Bindings.Count > 0) {
            buttonEffectLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonEffectLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "ParabolicLaunch":
          if (action.Bindings.Count > 0) {
            buttonParabolicLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonParabolicLaunch.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Pass":
          if (action.Bindings.Count > 0) {
            buttonPass.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonPass.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "ParabolicPass":
          if (action.Bindings.Count > 0) {
            // The combined label reads the modifier button's text as it stands at this point in
            // the loop. It matches the current ModifierAction label only if that action came
            // earlier in Actions or was drawn on an earlier load. Example: modifier text "LB" and
            // binding "A" give "LB + A".
            buttonParabolicPass.GetComponentInChildren<TextMeshProUGUI>().text = buttonModifier.GetComponentInChildren<TextMeshProUGUI>().text + " + " + action.Bindings[0].Name;
          } else {
            buttonParabolicPass.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Jump":
          if (action.Bindings.Count > 0) {
            buttonJump.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonJump.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Block":
          if (action.Bindings.Count > 0) {
            buttonBlock.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonBlock.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Dash":
          if (action.Bindings.Count > 0) {
            buttonDash.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonDash.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "GodBlessing":
          if (action.Bindings.Count > 0) {
            buttonGodBlessing.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonGodBlessing.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Basic":
          if (action.Bindings.Count > 0) {
            buttonBasic.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonBasic.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "Ultimate":
          if (action.Bindings.Count > 0) {
            buttonUltimate.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonUltimate.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
        case "ModifierAction":
          if (action.Bindings.Count > 0) {
            buttonModifier.GetComponentInChildren<PADButtonTextToImage>().SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
          } else {
            buttonModifier.GetComponentInChildren<PADButtonTextToImage>().SetText(string.Empty, string.Empty);
          }
          break;
      }
    }
    
    if (numPlayer == 1) {
      // This pass writes to the serialized keyboard labels, so only the ten names that have such a
      // field appear. Up, Down, Right, Left, ParabolicPass and ModifierAction fall through.
      for (int i = 0; i < matchPlayerKeyboard.PlayerActions.Actions.Count; i++) {
        var action = matchPlayerKeyboard.PlayerActions.Actions[i];
        switch (action.Name) {
          case "NormalLaunch":
            if (action.Bindings.Count > 0) {
              normalLaunchKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              normalLaunchKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "EffectLaunch":
            if (action.Bindings.Count > 0) {
              effectLaunchKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              effectLaunchKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "ParabolicLaunch":
            if (action.Bindings.Count > 0) {
              parabolicLaunchKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              parabolicLaunchKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Pass":
            if (action.Bindings.Count > 0) {
              passKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              passKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Jump":
            if (action.Bindings.Count > 0) {
              jumpKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              jumpKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Block":
            if (action.Bindings.Count > 0) {
              blockKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              blockKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Dash":
            if (action.Bindings.Count > 0) {
              dashKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              dashKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "GodBlessing":
            if (action.Bindings.Count > 0) {
              godBlessingKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              godBlessingKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Basic":
            if (action.Bindings.Count > 0) {
              basiSkillKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              basiSkillKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
          case "Ultimate":
            if (action.Bindings.Count > 0) {
              ultimateSkillKeyboard.SetText(action.Bindings[0].Name, action.Bindings[0].DeviceName);
            } else {
              ultimateSkillKeyboard.SetText(string.Empty, string.Empty);
            }
            break;
        }
      }
    }
  }
  
  public void OnDefaultControlClick () {
    // Restores defaults for this screen's player, and on screen 1 for player 0 as well, then
    // redraws every label once.
    matchPlayer.DefaultSettingControls();
    if (numPlayer == 1) {
      matchPlayerKeyboard.DefaultSettingControls();
    }
    LoadTextControls();
  }

  public void OnClick (Button clickButton, InControl.PlayerAction action, InControl.PlayerAction actionKeyboard) {
    // SetText normalizes the placeholder to "waitingbutton", which reaches its default branch and
    // shows as plain text until a binding arrives.
    clickButton.GetComponentInChildren<PADButtonTextToImage>().SetText("Waiting button", string.Empty);
    savedClickButton = clickButton;
    // The old first bindings are kept before ClearBindings, which would otherwise lose them.
    bindingPAD = action.Bindings.Count > 0 ? action.Bindings[0] : null;
    // Rows with a null keyboard action, and every screen other than 1, skip this block and listen
    // on the pad side only.
    if (numPlayer == 1 && actionKeyboard != null) {
      clickButton.transform.FindChild("ControlTextKeyboard").GetComponentInChildren<PADButtonTextToImage>().SetText("Waiting button", string.Empty);
      bindingKeyboard = actionKeyboard.Bindings.Count > 0 ? actionKeyboard.Bindings[0] : null;
      actionKeyboard.ClearBindings();
      actionKeyboard.ListenForBinding();
      listeningKeyboard = actionKeyboard;
    }
    // Only Bindings[0] was kept, so ClearBindings drops any further bindings for good, on this
    // action and on the keyboard action above. Reset can restore just that single one.
    action.ClearBindings();
    action.ListenForBinding();
    listeningPAD = action;
  }

  /// <summary>
  /// A listened binding arrived on the pad or the keyboard: the other one stops listening and gets
  /// its old binding back (Reset), then both maps are saved and the labels rebuilt.
  /// </summary>
  void PlayerActionChange () {
    Reset();
    // Reset runs first, so the side that got no input has its old binding back before its map is
    // written. With numPlayer 0 only one map is saved, because both references point to the same
    // player.
    matchPlayer.SaveControlMap();
    if (numPlayer == 1) {
      matchPlayerKeyboard.SaveControlMap();
    }
    LoadTextControls();
  }
  /// <summary>
  /// Maps a control type to its PlayerPrefs key. Any other ControlTypes value leaves n at its
  /// initial string.Empty.
  /// </summary>
  public static string NameListMapPlayerPref (ControlTypes controlType) {
    string n = string.Empty;
    switch (controlType) {
      case ControlTypes.KeyboardMouse:
        n = "KeyBoardMouseControls";
        break;
      case ControlTypes.Pad:
        n = "PadControls";
        break;
    }
    return n;
  }
  /// <summary>
  /// Adds nameMap to the JSON string list stored under that control type's key. Example: a stored
  /// ["First"] with nameMap "Second" is rewritten as ["First","Second"], while a name already
  /// present causes no write at all.
  /// </summary>
  public static void SaveListMapControls (ControlTypes controlType, string nameMap) {
    string name = NameListMapPlayerPref(controlType);
    string listMapStr = PlayerPrefs.GetString(name);
    List<string> map = JsonConvert.DeserializeObject<List<string>>(listMapStr);
    // When the stored string yields no list, for instance when nothing has been saved yet, a new
    // list is started.
    if (map == null) {
      map = new List<string>();
    }
    if (!map.Contains(nameMap)) {
      map.Add(nameMap);
      PlayerPrefs.SetString(name, JsonConvert.SerializeObject(map));
    }
  }
  private void OnDisable () {
    // Leaving the screen while a button waits would otherwise leave that action with no binding,
    // since OnClick has already cleared it.
    Reset();
  }
  /// <summary>
  /// An action still listening (the screen left while a button waits) stops and gets its old
  /// binding back.
  /// </summary>
  void Reset () {
    // The IsListeningForBinding check skips the action that already took its new binding, because
    // it is no longer listening. Restoring that one would add the old binding beside the new one.
    if (listeningPAD != null && listeningPAD.IsListeningForBinding) {
      listeningPAD.StopListeningForBinding();
      listeningPAD.AddBinding(bindingPAD);
    }
    if (listeningKeyboard != null && listeningKeyboard.IsListeningForBinding) {
      listeningKeyboard.StopListeningForBinding();
      listeningKeyboard.AddBinding(bindingKeyboard);
    }
    // Clearing the references makes later calls do nothing, for example OnDisable after a finished
    // rebind.
    listeningPAD = null;
    listeningKeyboard = null;
    savedClickButton = null;
  }
  
}

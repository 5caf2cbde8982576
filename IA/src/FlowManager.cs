/*
 * Tracks which stage of the game flow the client is in and drives scene changes between the main
 * menu and the arena scenes, reacting to Photon disconnections differently in each stage.
 * Initialize must run first: it stores the collaborating managers and hooks
 * SceneManager.sceneLoaded. That handler raises GameAction.onMainMenuLoaded when MainMenu loads,
 * which runs MainMenuMatchmakingState to set the state and show queued alerts. Every scene switch
 * goes through LoadWithTransition. Flags such as somePlayerLeftAtLoading and
 * haveLeftByDisconnection are set before returning to the menu, then read and cleared once it
 * loads, while isConnectionDown drives a reconnect timer in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using static Match;
using PixelCustomMenuSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using GameAction = PixelCustomMenuSystem.GameAction;

public class FlowManager : MonoBehaviour
{
    /// <summary>
    /// Seconds used both as the interval between reconnect attempts and as the delay and alert
    /// duration before several returns to the menu.
    /// </summary>
    private const float TimeToReconnect = 1.5f;

    /// <summary>
    /// IsFlowOnGameplay treats every member except Init, MainMenu and CharacterSelection as
    /// in-game, so a new member counts as in-game unless it is added to those exclusions.
    /// </summary>
    public enum FlowState
    {
        Init,
        MainMenu,
        CharacterSelection,
        Loading,
        Gameplay,
        Endgame
    }

    [HideInInspector]
    public FlowState currentFlowState;
    [HideInInspector]
    public bool isGameLoaded;
    /// <summary>
    /// Set when another player leaves during Loading, then turned into an alert and cleared by
    /// MainMenuMatchmakingState once the menu is back with no matchmaking running.
    /// </summary>
    [HideInInspector]
    public bool somePlayerLeftAtLoading;
    /// <summary>
    /// Set when the own connection drops during Loading, Gameplay or Endgame in online mode, and
    /// consumed the same way as somePlayerLeftAtLoading.
    /// </summary>
    [HideInInspector]
    public bool haveLeftByDisconnection;
    /// <summary>
    /// Marks that a return to menu is already scheduled because a party member left at Endgame;
    /// GamePlayMenuBtnPressed checks it so no second GoToMenu starts. It is reset when a gameplay
    /// scene loads.
    /// </summary>
    [HideInInspector]
    public bool friendLeavingToMainMenu;
    /// <summary>
    /// While true in MainMenu, Update keeps calling TryToReconnectPhoton every frame.
    /// </summary>
    [HideInInspector]
    public bool isConnectionDown;

    private bool testModeInitialized;
    private GameNetworkManager gameNetworkManager;
    private MenuNetwork menuNetwork;
    private PartyManager partyManager;
    private SoundManager soundManager;
    private MatchmakingManager matchMakingManager;
    /// <summary>
    /// Seconds accumulated since the last reconnect attempt.
    /// </summary>
    private float currentTimeToReconnect;

    /// <summary>
    /// Example: Loading, Gameplay and Endgame return true, while Init, MainMenu and
    /// CharacterSelection return false.
    /// </summary>
    public bool IsFlowOnGameplay()
    {
        return currentFlowState != FlowState.Init && currentFlowState != FlowState.MainMenu && currentFlowState != FlowState.CharacterSelection;
    }

    /// <summary>
    /// Calling this more than once adds the scene handler and the menu listener again, so each
    /// would then run several times per event.
    /// </summary>
    public void Initialize(GameNetworkManager gameNetworkManager, MenuNetwork menuNetwork, MatchmakingManager matchMakingManager, PartyManager partyManager,
                           SoundManager soundManager)
    {
        SceneManager.sceneLoaded += OnSceneLoaded;

        this.gameNetworkManager = gameNetworkManager;
        this.menuNetwork = menuNetwork;
        this.matchMakingManager = matchMakingManager;
        this.soundManager = soundManager;
        this.partyManager = partyManager;

        GameAction.onMainMenuLoaded.AddListener(MainMenuMatchmakingState);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!testModeInitialized)
        {
            testModeInitialized = true;
        }

        // A gameplay scene resets friendLeavingToMainMenu so the menu button of the new match can
        // start a return again.
        if (SceneNames.IsGamePlayScene(scene.name))
        {
            gameNetworkManager.GamePlaySceneLoaded();
            friendLeavingToMainMenu = false;
        }
        else if (scene.name == "MainMenu")
        {
            // Raising the event runs MainMenuMatchmakingState through the listener added in
            // Initialize, along with any other subscribers.
            UnityEventHelper.InvokeIfNotNull(GameAction.onMainMenuLoaded);
        }
    }


    #region CurrentState

    /// <summary>
    /// Runs on every MainMenu load, so the state returns to MainMenu and the menu is rebuilt to
    /// match whatever matchmaking step survived the scene change.
    /// </summary>
    private void MainMenuMatchmakingState()
    {
        currentFlowState = FlowState.MainMenu;
           
        switch (matchMakingManager.CurrentMatchmakingState)
        {
            // Both leave reasons can alert in the same load, and each flag is cleared so its alert
            // shows only once.
            case MatchmakingManager.PlayerMatchmakingState.None:
                if (somePlayerLeftAtLoading)
                {
                    somePlayerLeftAtLoading = false;
                    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.LeftGameLoading, 3f));
                }

                if (haveLeftByDisconnection)
                {
                    haveLeftByDisconnection = false;
                    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.YouHaveDisconnected, 3f));
                }

                if (!SaveDataManager.Server.IsLogged)
                {
                    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.DefaultAccount, 3f));
                }
                    
                break;
            case MatchmakingManager.PlayerMatchmakingState.Searching:
                UnityEventHelper.InvokeIfNotNull(GameAction.onMatchmakingStarted);
                break;
            case MatchmakingManager.PlayerMatchmakingState.MatchFound:
                // Marks are refreshed only once the count of received player infos equals the
                // expected player count; otherwise nothing is shown here yet.
                if (menuNetwork.ReceivedPlayerInfoCounter == gameNetworkManager.CurrentGlobalSelection.numberOfPlayers)
                {
                    menuNetwork.PlayerMatchFoundReady();
                    for (int i = 0; i < menuNetwork.PlayerReadyMatchFoundList.Count; i++)
                    {
                        UnityEventHelper.InvokeIfNotNull(GameAction.onUpdatePlayerMarks, menuNetwork.PlayerReadyMatchFoundList[i]);
                    }
                }
                break;
        }
    }

    #endregion

    #region Disconnection

    /// <summary>
    /// Handles loss of this client's own connection, choosing the reaction from the current flow
    /// state.
    /// </summary>
    public void OwnDisconnectBehaviour()
    {
        // Init is excluded so Update does not start reconnecting before the flow has begun.
        if (currentFlowState != FlowState.Init )
        {
            isConnectionDown = true;
        }    

        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }

        switch (currentFlowState)
        {
            case FlowState.Init:
                break;
            case FlowState.MainMenu:
                EditorTools.EditorDebug.Log("Disconnected from Photon");
                GameNetworkManager.Instance.NotConnectedToPhoton();
                // Resetting the timer makes the first retry from Update wait a full
                // TimeToReconnect.
                currentTimeToReconnect = 0f;
                break;
            case FlowState.CharacterSelection:
                // In offline mode these states return early, so only isConnectionDown and the room
                // leave take effect.
                if (!gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode) return;
                UnityEventHelper.InvokeIfNotNull(GameAction.onCharacterSelectionDisconnection);
                
                break;
            case FlowState.Loading:
                if (!gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode) return;

                haveLeftByDisconnection = true;
                StartCoroutine(GoToMenu(0f));
                break;
            case FlowState.Gameplay:
                if (!gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode) return;
                // Only Gameplay also reports multiplayer as ended to the platform before returning
                // to the menu.
                ExternalAPISManager.Instance.PS4NotificateMultiplayer(false);
                haveLeftByDisconnection = true;
                StartCoroutine(GoToMenu(0f));
                break;

            case FlowState.Endgame:
                if (!gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode) return;
                haveLeftByDisconnection = true;
                StartCoroutine(GoToMenu(0f));
                break;
        }
    }

    /// <summary>
    /// Reacts to another player leaving the room, depending on flow state and matchmaking state;
    /// Init and Gameplay have no case here and produce no reaction.
    /// </summary>
    public void OtherPlayerDisconnectedBehaviour(PhotonPlayer playerLeft)
    {
        EditorTools.EditorDebug.Log("Other player disconnected at: " + currentFlowState);

        switch (currentFlowState)
        {
            case FlowState.MainMenu:
                switch (matchMakingManager.CurrentMatchmakingState)
                {
                    case MatchmakingManager.PlayerMatchmakingState.None:
                        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameLeft.Replace("[name]", SaveData.GetCleanUserName(playerLeft.NickName)), 2f));
                        matchMakingManager.CurrentMatchmakingState = MatchmakingManager.PlayerMatchmakingState.None;
                        break;
                    case MatchmakingManager.PlayerMatchmakingState.Searching:
                        // Only the master client frees the leaver's slot, and only in 2vs2; a
                        // party member leaving cancels the whole search for this client.
                        if (gameNetworkManager.GameSettings.GameNetworkSettings.IsMasterClient() && gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.TwoVsTwo)
                        {
                            gameNetworkManager.UnAssigUser(playerLeft.NickName);
                        }

                        if (partyManager.IsInMyParty(playerLeft.NickName))
                        {
                            matchMakingManager.CancelMatchmaking();
                        }
                        break;
                    case MatchmakingManager.PlayerMatchmakingState.MatchFound:
                        Debug.Log("Disconnection at match found ");
                        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameLeft.Replace("[name]", SaveData.GetCleanUserName(playerLeft.NickName)), 2f));
                        UnityEventHelper.InvokeIfNotNull(GameAction.onMatchFoundLeave);
                        break;
                    default:
                        // Any matchmaking state outside the three handled ones throws.
                        throw new ArgumentOutOfRangeException();
                }
                break;
            case FlowState.CharacterSelection:
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameLeft.Replace("[name]", SaveData.GetCleanUserName(playerLeft.NickName)), 2f));

                UnityEventHelper.InvokeIfNotNull(GameAction.onCharacterSelectionDisconnection);
                break;
            case FlowState.Loading:
                // No alert is shown now; the flag makes MainMenuMatchmakingState show it after the
                // menu loads.
                somePlayerLeftAtLoading = true;
                StartCoroutine(GoToMenu(0f));
                break;
            case FlowState.Endgame:
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameLeft.Replace("[name]", SaveData.GetCleanUserName(playerLeft.NickName)), TimeToReconnect));

                //CHANGE REMATCH PANEL, LEFT PLAYER
                for (int i = 0; i < gameNetworkManager.CurrentHeroSelections.Length; i++)
                {
                    // playerNumber is 1-based, so subtracting 1 gives the panel slot: playerNumber
                    // 2 marks slot 1 as disconnected. The loop stops at the first matching name.
                    if (gameNetworkManager.CurrentHeroSelections[i].playerName == playerLeft.NickName)
                    {
                        GUIControlller.Instance.ChangePlayerStatusRematchPanel(gameNetworkManager.CurrentHeroSelections[i].playerNumber - 1, (int)GUIControlller.PlayerStatusRematchPanel.Disconnected);
                        break;
                    }
                }

                // A party member leaving at Endgame means this client follows them back after
                // TimeToReconnect.
                if (partyManager.IsInMyParty(playerLeft.NickName))
                {
                    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.FriendReturnedToMenu, TimeToReconnect));
                    friendLeavingToMainMenu = true;
                    StartCoroutine(GoToMenu(TimeToReconnect));
                }  
                break;
        }
    }

    #endregion

    #region Init Methods

    /// <summary>
    /// Marks the game as loaded, records the load start time and switches off test mode and dynamic
    /// ping before choosing the arena scene. Arena 1 with OneVsOne loads "Arena1", and any arena
    /// other than 1 with a non-OneVsOne count loads "Arena2 2vs2".
    /// </summary>
    public void LoadGame()
    {
        gameNetworkManager.GameSettings.GameNetworkSettings.testMode = false;
        isGameLoaded = true;
        gameNetworkManager.TimeInitLoad = Time.time;
        SyncClock.Instance.SetDynamicPing(false);
        SaveDataManager.Server.AutoSyncFriendsTime = 0f;

        if (gameNetworkManager.CurrentGlobalSelection.arena == 1)
        {
            if (gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
            {
                LoadWithTransition("Arena1");
            }
            else
            {
                LoadWithTransition("Arena1 2vs2");
            }
        }
        else
        {
            if (gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
            {
                LoadWithTransition("Arena2");
            }
            else
            {
                LoadWithTransition("Arena2 2vs2");
            }
        }
    }

    /// <summary>
    /// The alert lasts 2 seconds while the return starts after TimeToReconnect (1.5 seconds).
    /// </summary>
    public void LeaveGameForHighLatency()
    {
        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameplayLatencyKick, 2f));
        StartCoroutine(GoToMenu(TimeToReconnect));
    }

    /// <summary>
    /// The real destination is passed only through the SceneGameplayToLoad PlayerPrefs key,
    /// MainMenu included; the scene actually loaded is always TransitionScene.
    /// </summary>
    private void LoadWithTransition(string sceneToLoad)
    {
        PlayerPrefs.SetString("SceneGameplayToLoad", sceneToLoad);
        SceneManager.LoadScene("TransitionScene");
    }

    /// <summary>
    /// Must be started with StartCoroutine, because calling an iterator method directly runs none
    /// of its body. The room leave, sound stop and skill cleanup happen at once, and only the scene
    /// load waits timeToWait seconds.
    /// </summary>
    public IEnumerator GoToMenu(float timeToWait)
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }

        soundManager.StopAllEvents(false);
        Match.Instance.CleanSkillsAtGoingToMenu();

        yield return new WaitForSeconds(timeToWait);
        // Restores normal time speed and clears isGameLoaded before the menu loads.
        Time.timeScale = 1f;
        isGameLoaded = false;
        LoadWithTransition("MainMenu");
    }

    #endregion
    #region GameplayButtons

    /// <summary>
    /// Online, this client leaves after TimeToReconnect unless a friend-driven return is already
    /// scheduled; offline, it returns immediately.
    /// </summary>
    public void GamePlayMenuBtnPressed()
    {
        if (gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode)
        {
            Match.Instance.NotifyRealTimeMultiplayer(false);
            if (!friendLeavingToMainMenu)
            {
                StartCoroutine(GoToMenu(TimeToReconnect));    
            }
        }
        else
        {
            // An abandon is reported only for ranked AI matches left before Endgame, using
            // selection slot 0 as the local player's hero.
            if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked && currentFlowState != FlowState.Endgame)
            {
                //CALL THIS WHEN THE PLAYER LEAVE THE GAME AT ANY STATE (LOADING OR GAMEPLAY)
                var playerAbandoneMatch = new PlayerAbandoneMatch
                {
                    Character = HeroNames.GetHeroNameWithRandomAtEnd(gameNetworkManager.CurrentHeroSelections[0].numberCharacter),
                    PlayFabId = SaveDataManager.Server.PlayfabId
                };
                List<PlayerAbandoneMatch> abandoneMatch = new List < PlayerAbandoneMatch >{playerAbandoneMatch};
                SaveDataManager.Server.AbandoneMatch(abandoneMatch, gameNetworkManager.CurrentGlobalSelection.arena, WoRTools.ConvertGameMode(gameNetworkManager.GameSettings.MatchSettings.CurrentGameType, gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode), null);
            }

            StartCoroutine(GoToMenu(0f));
        }
    }

    /// <summary>
    /// Reloads the active arena through the transition after a fixed 3-second wait, resetting the
    /// load start time so the new load is timed from this point.
    /// </summary>
    public  IEnumerator ReloadRematchScene()
    {
        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.GameplayRevengeAccepted, TimeToReconnect));
        soundManager.PlayOneShotSound(SoundManager.SoundType.MenuMatchGame, string.Empty, string.Empty);
        yield return new WaitForSeconds(3f);
        gameNetworkManager.TimeInitLoad = Time.time;
        LoadWithTransition(SceneManager.GetActiveScene().name);
    }

    #endregion

    private void Update()
    {
        if (isConnectionDown && currentFlowState == FlowState.MainMenu)
        {
            GameNetworkManager.Instance.NotConnectedToPhoton();
            TryToReconnectPhoton();
        }
    }

    /// <summary>
    /// The check runs before the increment, so attempts come roughly every TimeToReconnect seconds:
    /// with 1.5 seconds, the first call after a reset only adds deltaTime, and the call after more
    /// than 1.5 seconds have accumulated connects and resets the timer.
    /// </summary>
    private void TryToReconnectPhoton()
    {
        if (currentTimeToReconnect > TimeToReconnect)
        {
            GameNetworkManager.Instance.ConnectToPhoton();
            currentTimeToReconnect = 0f;
        }
        currentTimeToReconnect += Time.deltaTime;
    }
}

/*
 * Runs the local player's online match search through Photon, and swaps in a local match against
 * generated opponents when a solo search lasts too long. StartMatchmakingLogic sets the search
 * state and a random wait, then runs WoRTools.AllChecks. On success, a solo player reaches
 * InitializeMatchmaking, which calls ManageMatchmaking. For ranked games, each ManageMatchmaking
 * call writes the next selected mode into the game network manager and tries JoinRandomRoom with
 * an SQL lobby filter, and a failed join comes back through PhotonRandomJoinFailed. Once every
 * mode has been tried, a room is created. Meanwhile Update adds up search time and, past the wait,
 * cancels the search and builds an IA ranked match; currentOnlineModeIndex,
 * CurrentMatchmakingState and IArankedTimer carry this state between calls.
 */
using EditorTools;
using static Match.Settings;
using MessageData;
using PixelCustomMenuSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MatchmakingManager : MonoBehaviour
{
  public enum PlayerMatchmakingState
  {
    None = 0,
    Searching = 1,
    MatchFound = 2,
  }

  /// <summary>
  /// Ranked search sorts by these underlying values, so this order is also the order in which
  /// selected modes are tried.
  /// </summary>
  public enum OnlinePublicModes
  {
    NormalDivine2vs2 = 0,
    NormalDivine1vs1 = 1,
    NormalVolcano2vs2 = 2,
    NormalVolcano1vs1 = 3,
    None = 4,
  }

  [HideInInspector]
  public PlayerMatchmakingState CurrentMatchmakingState;
  [HideInInspector]
  public List<OnlinePublicModes> selectedOnlinePublicModes;

  /// <summary>
  /// Index of the next entry of selectedOnlinePublicModes to try; reset to 0 by
  /// InitializeMatchmaking and advanced once per ranked search step.
  /// </summary>
  private int currentOnlineModeIndex = 0;

  [System.Serializable]
  public class Settings
  {
    /// <summary>
    /// Percent chance, read by GetArenaRandom, that a fallback room uses Arena1; for example 30
    /// gives Arena1 for 30 of the 100 possible rolls.
    /// </summary>
    public int Arena1Probability;
    /// <summary>
    /// Bounds in seconds for the solo wait before the IA match; System.Random.Next excludes the
    /// upper bound, so min 20 and max 40 give 20 to 39.
    /// </summary>
    public int minTimeToPlayVsIA;
    public int maxTimeToPlayVsIA;
    // IA difficulty AI
    public int easyEloDifficulty;
    public int mediumEloDifficulty;
    public int hardEloDifficulty;
  }

  /// <summary>
  /// Seconds of search time, counted only in the main menu, outside a party and while Searching;
  /// reset by CancelMatchmaking and CreateFakeGame.
  /// </summary>
  private float IArankedTimer = 0f;

  private GameNetworkManager gameNetworkManager;
  private MenuNetwork menuNetwork;
  private PartyManager partyManager;
  /// <summary>
  /// Threshold drawn in StartMatchmakingLogic and compared against IArankedTimer in
  /// UpdatePracticeIA.
  /// </summary>
  private float currentTimeToPlayVsIA = 0f;
  private System.Random randomTimerIA;

  public byte maxRoomPlayers
  {
    get;
    set;
  }

  /// <summary>
  /// Must run before any other method, since they all dereference these managers or randomTimerIA.
  /// </summary>
  public void Initialize(GameNetworkManager gameNetworkManager, MenuNetwork menuNetwork, PartyManager partyManager)
  {
    this.gameNetworkManager = gameNetworkManager;
    this.menuNetwork = menuNetwork;
    this.partyManager = partyManager;
    randomTimerIA = new System.Random((int)DateTime.Now.Ticks);
  }

  public void InitializeMatchmaking()
  {
    // Outside the lobby the request is dropped here, and the mode index keeps its old value.
    if (!PhotonNetwork.insideLobby)
    {
      EditorDebug.Log("Matchmaking started but must wait to rejoin into the lobby");
      return;
    }

    // Reset Values Order Matchmaking
    currentOnlineModeIndex = 0;

    // Sort based on int level enum
    // Other Enum to RANKED matchmaking ORDER
    if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == GameType.OnlineRanked)
    {
      // Enum lists sort by underlying value, so ranked tries Divine 2vs2, Divine 1vs1, Volcano
      // 2vs2, then Volcano 1vs1 among those selected, and entry 0 becomes the lowest selected
      // value.
      selectedOnlinePublicModes.Sort();
    }

    ManageMatchmaking();
  }

  private void ManageMatchmaking()
  {
    // True means a join attempt with the parameters just written; false means a new room is
    // created with the current global selection.
    bool findRoom = SetCurrentSearchParameters();
    if (findRoom)
    {
      EditorDebug.Log("Find Room. Arena: " + gameNetworkManager.CurrentGlobalSelection.arena + " Players: " + gameNetworkManager.CurrentGlobalSelection.numberOfPlayers + " Ranked: " + gameNetworkManager.CurrentGlobalSelection.ranked);

      this.FindRoom();
    }
    else
    {
      EditorDebug.Log("Create Room. Arena: " + gameNetworkManager.CurrentGlobalSelection.arena + " Mode: " + gameNetworkManager.CurrentGlobalSelection.numberOfPlayers + " Ranked: " + gameNetworkManager.CurrentGlobalSelection.ranked);
      this.CreateRoom();
    }
  }

  /// <summary>
  /// Friendly games and any game type without a case return false, so they go straight to room
  /// creation. Only ranked games with untried modes return true.
  /// </summary>
  private bool SetCurrentSearchParameters()
  {
    bool searchMode = false;
    switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
    {
      case GameType.OnlineFriendly:
        searchMode = false;
        break;
      case GameType.OnlineRanked:
        // Example with [Divine1vs1, Volcano1vs1]: the first call joins with Arena1, a failure
        // advances to Arena2, and a third call finds index 2 not below Count 2, so it falls back
        // to creating a room.
        if (currentOnlineModeIndex < selectedOnlinePublicModes.Count)
        {
          AssignCurrentSearchParameters(selectedOnlinePublicModes[currentOnlineModeIndex]);

          currentOnlineModeIndex++;
          searchMode = true;
        }
        else
        {
          // Try to find room again, if not, create room by default
          OnlinePublicModes currentMode = selectedOnlinePublicModes[0];
          // The fallback keeps the player count of the first sorted mode but draws the arena at
          // random. searchMode stays false, so ManageMatchmaking creates the room.
          if (currentMode == OnlinePublicModes.NormalDivine2vs2 || currentMode == OnlinePublicModes.NormalVolcano2vs2)
          {
            gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.TwoVsTwo, false, GetArenaRandom(), global::Settings.GameNetwork.GameModeType.Normal);
          }
          else if (currentMode == OnlinePublicModes.NormalDivine1vs1 || currentMode == OnlinePublicModes.NormalVolcano1vs1)
          {
            gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.OneVsOne, true, GetArenaRandom(), global::Settings.GameNetwork.GameModeType.Normal);
          }
        }
        break;
    }

    return searchMode;
  }
  private void FindRoom()
  {
    //This way, we could match against people from another group
    TypedLobby sqlLobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
    // Each C0 to C3 clause matches a lobby property published by SetRoomOptions, so only rooms
    // with the same arena, player count, ranked flag and cross-play value qualify.
    string sqlLobbyFilter = "C0 = " + gameNetworkManager.CurrentGlobalSelection.arena + " AND C1 = " + gameNetworkManager.CurrentGlobalSelection.numberOfPlayers + " AND C2 = " + gameNetworkManager.CurrentGlobalSelection.ranked + " AND C3 = " + GetCrossPlayMode();

    // Photon reserves room slots for the expected user names, so party members can follow into the
    // joined room.
    if (partyManager.PartyMemberInfo.Count > 0)
    {
      string[] expectedUsersNames = partyManager.GetOtherPlayerPartyNames();
      PhotonNetwork.JoinRandomRoom(null, (byte)gameNetworkManager.CurrentGlobalSelection.numberOfPlayers, MatchmakingMode.FillRoom, sqlLobby, sqlLobbyFilter, expectedUsersNames);
    }
    else
    {
      PhotonNetwork.JoinRandomRoom(null, (byte)gameNetworkManager.CurrentGlobalSelection.numberOfPlayers, MatchmakingMode.FillRoom, sqlLobby, sqlLobbyFilter, null);
    }
  }

  private void CreateRoom()
  {
    string[] expectedUsersNames = null;
    if (partyManager.IAmInParty)
    {
      expectedUsersNames = partyManager.GetOtherPlayerPartyNames();
    }

    //This way, we could match against people from another group
    TypedLobby sqlLobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
    // Appending Time.time makes room names from repeated creations by the same player differ.
    PhotonNetwork.CreateRoom(PhotonNetwork.playerName + Time.time, SetRoomOptions(), sqlLobby, expectedUsersNames);
  }

  /// <summary>
  /// In test mode, max players comes from singleMode, and the global arena is overwritten with
  /// ArenaRandom before C0 is written. Otherwise max players follows the selection, and only ranked
  /// rooms are visible, which keeps friendly rooms out of random joins.
  /// </summary>
  public RoomOptions SetRoomOptions()
  {
    RoomOptions roomOptions = new RoomOptions();

    // To create test room XXX-TST, la configuración se hace en GameNetworkManager.LogComplete()
    if (gameNetworkManager.GameSettings.GameNetworkSettings.testMode)
    {
      if (gameNetworkManager.GameSettings.GameNetworkSettings.singleMode)
      {
        roomOptions.MaxPlayers = global::Settings.GameNetwork.PlayerNumber.OneVsOne;
      }
      else
      {
        roomOptions.MaxPlayers = global::Settings.GameNetwork.PlayerNumber.TwoVsTwo;
      }
      gameNetworkManager.CurrentGlobalSelection.arena = (int)WoRTools.ArenaType.ArenaRandom;
      roomOptions.IsVisible = true;
    }
    else
    {
      roomOptions.MaxPlayers = (byte)gameNetworkManager.CurrentGlobalSelection.numberOfPlayers;
      roomOptions.IsVisible = gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == GameType.OnlineRanked;
    }

    roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
    roomOptions.CustomRoomProperties.Add("C0", gameNetworkManager.CurrentGlobalSelection.arena);
    roomOptions.CustomRoomProperties.Add("C1", gameNetworkManager.CurrentGlobalSelection.numberOfPlayers);
    roomOptions.CustomRoomProperties.Add("C2", gameNetworkManager.CurrentGlobalSelection.ranked);
    roomOptions.CustomRoomProperties.Add("C3", GetCrossPlayMode());

    // Only properties listed here are exposed to the lobby, which the SQL filter in FindRoom needs
    // in order to match on them.
    roomOptions.CustomRoomPropertiesForLobby = new string[] {
      "C0",
      "C1",
      "C2",
      "C3"
    };

    roomOptions.IsOpen = true;

    //Adding steamID to PHOTON
    roomOptions.PublishUserId = true;

    return roomOptions;
  }

  /// <summary>
  /// Divine modes map to Arena1 and Volcano modes to Arena2. 2vs2 passes false and 1vs1 passes true
  /// as the second argument. None matches no case and leaves the previous selection.
  /// </summary>
  private void AssignCurrentSearchParameters(OnlinePublicModes currentMode)
  {
    // Search Logic
    switch (currentMode)
    {
      case OnlinePublicModes.NormalDivine2vs2:
        {
          gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.TwoVsTwo, false, (int)WoRTools.ArenaType.Arena1, global::Settings.GameNetwork.GameModeType.Normal);
        }
        break;
      case OnlinePublicModes.NormalDivine1vs1:
        {
          gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.OneVsOne, true, (int)WoRTools.ArenaType.Arena1, global::Settings.GameNetwork.GameModeType.Normal);
        }
        break;
      case OnlinePublicModes.NormalVolcano2vs2:
        {
          gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.TwoVsTwo, false, (int)WoRTools.ArenaType.Arena2, global::Settings.GameNetwork.GameModeType.Normal);
        }
        break;
      case OnlinePublicModes.NormalVolcano1vs1:
        {
          gameNetworkManager.SetGameProperties(global::Settings.GameNetwork.PlayerNumber.OneVsOne, true, (int)WoRTools.ArenaType.Arena2, global::Settings.GameNetwork.GameModeType.Normal);
        }
        break;
    }
  }

  private int GetArenaRandom()
  {
    EditorDebug.Log("Room not found. Creating room with random arena...");

    // Range with ints excludes 100, giving 0 to 99. With Arena1Probability 30, rolls 0 to 69 pick
    // Arena2 and rolls 70 to 99 pick Arena1.
    int randomNumberArena = UnityEngine.Random.Range(0, 100);
    int randomArena = -1;
    if (randomNumberArena < 100 - gameNetworkManager.GameSettings.MatchmakingSettings.Arena1Probability)
    {
      randomArena = (int)WoRTools.ArenaType.Arena2;
    }
    else
    {
      randomArena = (int)WoRTools.ArenaType.Arena1;
    }
    EditorDebug.Log("Random arena selected: " + randomArena);

    return randomArena;
  }


  /// <summary>
  /// On Unity Event Called.
  /// </summary>
  public void PhotonRandomJoinFailed()
  {
    // Each call advances through SetCurrentSearchParameters, so repeated failures walk the
    // selected modes and then end in room creation.
    ManageMatchmaking();
  }

  private int GetCrossPlayMode()
  {
    // The value is the same constant both for the created room's C3 and for the join filter, so
    // rooms from this code agree on C3.
    return 0;
  }

  public void StartMatchmakingLogic()
  {
    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.StartingMatchmaking, 2f));

    // Set timer IA
    currentTimeToPlayVsIA = randomTimerIA.Next(gameNetworkManager.GameSettings.MatchmakingSettings.minTimeToPlayVsIA,
                                               gameNetworkManager.GameSettings.MatchmakingSettings.maxTimeToPlayVsIA);

    CurrentMatchmakingState = PlayerMatchmakingState.Searching;

    UnityEventHelper.InvokeIfNotNull(GameAction.onMatchmakingStarted);

    // Matchmaking Logic
    WoRTools.allChecksOk += new WoRTools.AllChecksEvent(CheckMatchmakingOk);
    WoRTools.chechFail += new WoRTools.CheckFailEvent(CheckMatchmakingError);
    WoRTools.AllChecks(new bool[] { true, true, true, true, true },
                       true);
  }

  /// <summary>
  /// In a party, the member latency check starts with its counter reset instead of the search. Solo
  /// players search only for friendly or ranked game types.
  /// </summary>
  private void CheckMatchmakingOk()
  {
    WoRTools.allChecksOk -= new WoRTools.AllChecksEvent(CheckMatchmakingOk);
    WoRTools.chechFail -= new WoRTools.CheckFailEvent(CheckMatchmakingError);

    // Manage cases that Player are outside Lobby || Player Online Mode
    if (partyManager.IAmInParty)
    {
      menuNetwork.PlayerPingCheckedCounter = 0;
      menuNetwork.GetOtherMemberLatencies();
    }
    else
    {
      if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == GameType.OnlineFriendly || gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == GameType.OnlineRanked)
        InitializeMatchmaking();
    }
  }

  /// <summary>
  /// Any failure cancels the search, but only NotConnected offers the reconnect popup that calls
  /// menuNetwork.ResetInit.
  /// </summary>
  private void CheckMatchmakingError(int error)
  {
    WoRTools.allChecksOk -= new WoRTools.AllChecksEvent(CheckMatchmakingOk);
    WoRTools.chechFail -= new WoRTools.CheckFailEvent(CheckMatchmakingError);

    UnityEventHelper.InvokeIfNotNull(GameAction.onMatchmakingCanceled);
    CurrentMatchmakingState = PlayerMatchmakingState.None;

    if (error == (int)WoRTools.ErrorCodes.NotConnected)
    {
      UnityEventHelper.InvokeIfNotNull(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(
                                                                        I2.Loc.ScriptLocalization.Popups.TryReconect,
                                                                        I2.Loc.ScriptLocalization.UIButtons.GeneralAccept,
                                                                        I2.Loc.ScriptLocalization.UIButtons.GeneralCancel,
                                                                        menuNetwork.ResetInit));
    }
  }

  /// <summary>
  /// Does nothing outside the main menu. Inside it, the game type is cleared, the cancel event is
  /// raised and the timer is reset even when no search is running, while room leaving or the cancel
  /// warning happens only for an active search.
  /// </summary>
  public void CancelMatchmaking()
  {
    if (gameNetworkManager.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu)
      return;

    // Own request to leave room or stop queuer. Can no collide with onPhotonRandomJoinFailed or others
    if (CurrentMatchmakingState == PlayerMatchmakingState.Searching)
    {
      CurrentMatchmakingState = PlayerMatchmakingState.None;

      if (PhotonNetwork.inRoom)
      {
        PhotonNetwork.LeaveRoom();
      }
      else
      {
        menuNetwork.WarnMatchmakingCanceled();
      }
    }

    gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = GameType.None;

    UnityEventHelper.InvokeIfNotNull(GameAction.onMatchmakingCanceled);

    // UpdatePracticeIA Logic
    IArankedTimer = 0f;
  }

  /// <summary>
  /// Any count other than the 1vs1 or 2vs2 value logs an error and leaves maxRoomPlayers unchanged.
  /// </summary>
  public void SetMaxRoomPlayers()
  {
    if (gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
    {
      maxRoomPlayers = global::Settings.GameNetwork.PlayerNumber.OneVsOne;
    }
    else if (gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.TwoVsTwo)
    {
      maxRoomPlayers = global::Settings.GameNetwork.PlayerNumber.TwoVsTwo;
    }
    else
    {
      Debug.LogError("Se ha asignado un número de jugadores incompleto (debe ser 2 o 4): " + gameNetworkManager.CurrentGlobalSelection.numberOfPlayers);
    }
  }

  private void Update()
  {
    UpdatePracticeIA();
  }

  private void UpdatePracticeIA()
  {
    if (gameNetworkManager.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu)
      return;

    // Is on party, no IA
    if (partyManager.IAmInParty)
    {
      return;
    }

    // Not searching match, ignore time
    if (CurrentMatchmakingState != PlayerMatchmakingState.Searching)
    {
      return;
    }

    // Assignment of IA takes place during search for Ranked games
    IArankedTimer += Time.deltaTime;

    // For example, with a threshold of 25, the IA match starts after about 25 seconds of
    // uninterrupted solo searching.
    if (IArankedTimer >= currentTimeToPlayVsIA)
    {
      CreateFakeGame();
    }
  }

  /// <summary>
  /// CancelMatchmaking runs first because it sets the game type to None and leaves any room;
  /// IARanked is set after it. The menu network's ready list and info counter are reset before
  /// CreateFakePlayers feeds it, and the hero selection array is sized to the player count.
  /// </summary>
  private void CreateFakeGame()
  {
    // Manage counter
    IArankedTimer = 0f;

    CancelMatchmaking();

    // Set as IA match
    gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = GameType.IARanked;

    menuNetwork.PlayerReadyMatchFoundList = new List<int>();
    menuNetwork.ReceivedPlayerInfoCounter = 0;

    gameNetworkManager.CurrentHeroSelections = new GameNetworkManager.HeroSelection[gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

    // Set server online as false, because this is an exhibition, not an online game
    gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode = false;

    // Single or multi
    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne;

    CreateFakePlayers();

    UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.GameFound, 2.5f));
    UnityEventHelper.InvokeIfNotNull(GameAction.onMatchFoundOnMenu);

    StartCoroutine(StartCharacterSelectionWithDelay(30f));
  }

  private void CreateFakePlayers()
  {
    /////////////////////////////////////////////////////////
    // PLAYER LOCAL DATA
    /////////////////////////////////////////////////////////

    // Skin Data
    MessageData.SkinData[] playerInfoSkins = new MessageData.SkinData[global::Settings.GameNetwork.NumHeroes];
    // Every hero index copies Player1's saved skins, converted and serialized as one array for the
    // local player's info.
    int level = SaveDataManager.Data.Players[(int)WoRTools.PlayersId.Player1].Count;
    for (int i = 0; i < playerInfoSkins.Length; i++)
    {
      SkinData skin = new SkinData();
      skin = SaveDataManager.Data.Players[(int)WoRTools.PlayersId.Player1][HeroNames.GetHeroByIndex(i).ToString()].Skins;
      playerInfoSkins[i] = skin.GetInternal();
    }
    byte[] skins = WoRTools.Serialize(playerInfoSkins);

    // Profile Data
    ProfileData profile = new ProfileData(SaveDataManager.Data.ProfileInfo.AvatarSelected, SaveDataManager.Data.ProfileInfo.FrameSelected);
    byte[] profileData = WoRTools.Serialize(profile.GetInternal());

    string playerIdentification = SaveDataManager.Server.PlayfabId;

    // The fallback ELO stays 1200 when the converted mode, computed with the game type already set
    // to IARanked, matches none of the four cases.
    int matchElo = 1200;

    int mode = WoRTools.ConvertGameMode(GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameType, GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameMode);
    switch (mode)
    {
      case (int)WoRTools.GameMode.Mode1vs1Ranked:
        matchElo = SaveDataManager.Data.ELO.GameMode1vs1Ranked;
        break;
      case (int)WoRTools.GameMode.Mode2vs2Ranked:
        matchElo = SaveDataManager.Data.ELO.GameMode2vs2Ranked;
        break;
      case (int)WoRTools.GameMode.Mode1vs1Unranked:
        matchElo = SaveDataManager.Data.ELO.GameMode1vs1Unranked;
        break;
      case (int)WoRTools.GameMode.Mode2vs2Unranked:
        matchElo = SaveDataManager.Data.ELO.GameMode2vs2Unranked;
        break;
    }

    int cp = SaveDataManager.Data.GetPlatformIndex(PhotonNetwork.playerName);

    // The local player takes slot 0 with real id and platform index. Bots take slots 1 to n-1 with
    // platform 0, an empty id and the same ELO as the local player.
    menuNetwork.ReceivePlayerInfo(
      PhotonNetwork.playerName,
      SaveDataManager.GetLevel(SaveDataManager.Data.PlayerExperience).ToString(),
      0,
      matchElo,
      cp,
      playerIdentification,
      skins,
      profileData);

    /////////////////////////////////////////////////////////
    // REST PLAYERS FAKE DATA
    /////////////////////////////////////////////////////////

    // Player 2 Skin Data
    MessageData.SkinData[] playerInfoSkins2 = new MessageData.SkinData[global::Settings.GameNetwork.NumHeroes];

    ProfileData profile2 = new ProfileData();

    var r = new System.Random((int)System.DateTime.Now.Ticks);

    // Picks n-1 distinct indices into fakeNames, where n is the player count: a duplicate draw
    // decrements n so the slot is redrawn, and the -1 start keeps index 0 from counting as taken.
    // A 2vs2 match draws three.
    int[] names = new int[gameNetworkManager.CurrentGlobalSelection.numberOfPlayers - 1];
    for (int i = 0; i < names.Length; i++)
    {
      names[i] = -1;
    }
    for (int n = 0; n < names.Length; n++)
    {
      int rand = r.Next(0, WoRTools.fakeNames.Length);
      if (!names.Contains(rand))
      {
        names[n] = rand;
      }
      else
      {
        n--;
      }
    }

    for (int index = 1; index < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; index++)
    {
      // Per bot, one roll from 0 to 2 sets the head, chest, arms and leg pieces of every hero,
      // with item and body at 0. The avatar draws 0 to 100 and the frame 0 to 11.
      int rand = r.Next(0, 3);
      for (int i = 0; i < playerInfoSkins2.Length; i++)
      {
        SkinData skin = new SkinData();
        skin.HeadPiece = rand;
        skin.ChestPiece = rand;
        skin.ArmsPiece = rand;
        skin.LegPiece = rand;
        skin.ItemPiece = 0;
        skin.BodyPiece = 0;
        playerInfoSkins2[i] = skin.GetInternal();
      }
      byte[] skinsBot = WoRTools.Serialize(playerInfoSkins2);

      // Profile Data
      profile2.AvatarSelected = r.Next(0, 101);
      profile2.FrameSelected = r.Next(0, 12);
      byte[] profileData2 = WoRTools.Serialize(profile2.GetInternal());

      // The name and the level share the same drawn index, so each bot's level stays paired with
      // its name.
      string name = WoRTools.fakeNames[names[index - 1]];
      int lvl = WoRTools.fakeLevels[names[index - 1]];
      menuNetwork.ReceivePlayerInfo(name, lvl.ToString(), index, matchElo, 0, string.Empty, skinsBot, profileData2);
    }
  }

  /// <summary>
  /// Marks each player slot from 1 to n, then plays the match sound after 0.5 seconds and starts
  /// character selection 1.5 seconds later. The time argument, 30 from CreateFakeGame, is handed on
  /// to the selection event.
  /// </summary>
  private IEnumerator StartCharacterSelectionWithDelay(float time)
  {
    for (int i = 0; i < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
    {
      UnityEventHelper.InvokeIfNotNull(GameAction.onUpdatePlayerMarks, i + 1);
    }

    yield return new WaitForSeconds(0.5f);

    SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuMatchGame, string.Empty, string.Empty);

    yield return new WaitForSeconds(1.5f);

    UnityEventHelper.InvokeIfNotNull(GameAction.onStartCharacterSelection, time);
  }
}

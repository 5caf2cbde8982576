using System;
using System.Collections.Generic;
using PixelCustomMenuSystem;
using UnityEngine;

/// <summary>
/// The persistent manager of the first scene. Awake makes it the Instance, keeps it across scene
/// loads, reads the game settings and creates and initializes the flow, menu network, matchmaking
/// and party managers and the game starter on its own object. It holds the selection of the coming
/// match (player count, arena, every player's hero and profile) and talks to Photon: it connects,
/// joins the lobby, answers the Photon callbacks, gives every player of a found room a seat (the
/// player number) and sends the match-wide signals (talents, final signal, rematch) as RPCs.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class GameNetworkManager : Photon.PunBehaviour
{
    /// <summary>
    /// The same version StartGame reconnects with.
    /// </summary>
    private const string PhotonGameVersion = "v1.0";

    [System.Serializable]
    public class Settings
    {
        /// <summary>
        /// Whether the online traces are written or replayed.
        /// </summary>
        public enum TraceMode
        {
            Write,
            Replay
        }

        public bool onlineMode;
        /// <summary>
        /// True for one-against-one games.
        /// </summary>
        public bool singleMode;
        public bool testMode;
        public bool skipTalentSelection;
        public bool showNetStats;
        public bool showPredictionBall;
        public bool showPredictionHero;
        public bool showPredictionSkills;
        public TraceMode traceMode;
        public int clientDisconnectTimeoutMS;

        /// <summary>
        /// RPCs go out only in an online game and inside a room.
        /// </summary>
        public bool CanSendRPC()
        {
            return onlineMode && PhotonNetwork.inRoom;
        }

        public bool IsMasterClient()
        {
            return PhotonNetwork.isMasterClient;
        }
    }

    /// <summary>
    /// What the coming match is: 2 or 4 players, arena 1 (Divine) or 2 (Volcano), and the search
    /// mode, published with them as the room properties.
    /// </summary>
    public struct GlobalSelection
    {
        public int numberOfPlayers;
        public int arena;
        public int ranked;
    }

    /// <summary>
    /// One player of the coming match, at index playerNumber - 1 of CurrentHeroSelections. A struct,
    /// so a new array already holds an empty entry per player.
    /// </summary>
    public struct HeroSelection
    {
        public int playerNumber;
        public int team;
        public int padIndex;
        public int numberCharacter;
        public HeroController.EntityTypes ControllingEntity;
        public string playerName;
        public string playerExp;
        public string playfabID;
        public int currentElo;
        public int platform;
        public ProfileData profileData;
        public SkinData[] skinData;
    }

    public static GameNetworkManager Instance { get; private set; }

    public GameSettings GameSettings { get; private set; }
    public FlowManager FlowManager { get; private set; }
    public MenuNetwork MenuNetwork { get; private set; }
    public MatchmakingManager MatchmakingManager { get; private set; }
    public PartyManager PartyManager { get; private set; }
    public GameStarter GameStarter { get; private set; }

    [HideInInspector]
    public GlobalSelection CurrentGlobalSelection;
    [HideInInspector]
    public HeroSelection[] CurrentHeroSelections;
    /// <summary>
    /// When the last load of a gameplay scene started.
    /// </summary>
    [HideInInspector]
    public float TimeInitLoad;

    /// <summary>
    /// The user name on each seat; seat i is player number i + 1. The master client fills it as
    /// players enter the room and sends it to everybody once the room is full.
    /// </summary>
    private string[] assignedUsers;
    private readonly HashSet<int> finalSignalPlayers = new HashSet<int>();
    private readonly HashSet<int> restartPlayers = new HashSet<int>();

    private void Awake()
    {
        // Only the first manager survives; a scene holding another copy loses it.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        GameSettings = (GameSettings)Resources.Load(GameSettings.gameSettingsFile, typeof(GameSettings));

        FlowManager = gameObject.AddComponent<FlowManager>();
        MenuNetwork = gameObject.AddComponent<MenuNetwork>();
        MatchmakingManager = gameObject.AddComponent<MatchmakingManager>();
        PartyManager = gameObject.AddComponent<PartyManager>();
        GameStarter = gameObject.AddComponent<GameStarter>();

        PartyManager.Initialize(this);
        MenuNetwork.Initialize(this, PartyManager);
        MatchmakingManager.Initialize(this, MenuNetwork, PartyManager);
        FlowManager.Initialize(this, MenuNetwork, MatchmakingManager, PartyManager, SoundManager.Instance);
        GameStarter.Initialize(this);
    }

    #region Connection

    /// <summary>
    /// Called on every main menu load and on each reconnect attempt; only a disconnected client
    /// connects, under the saved user name.
    /// </summary>
    public void ConnectToPhoton()
    {
        if (PhotonNetwork.connectionState != ConnectionState.Disconnected) return;

        PhotonNetwork.playerName = SaveDataManager.Data.UserName;
        PhotonNetwork.ConnectUsingSettings(PhotonGameVersion);
    }

    public void NotConnectedToPhoton()
    {
        GameAction.onNotConnectedToPhoton.InvokeIfNotNull();
    }

    public override void OnConnectedToMaster()
    {
        FlowManager.isConnectionDown = false;
        GameAction.onConnectedToMaster.InvokeIfNotNull();
        // Matchmaking and the party polling run from the lobby.
        PhotonNetwork.JoinLobby();
    }

    public override void OnJoinedLobby()
    {
        GameAction.onJoinedLobby.InvokeIfNotNull();

        // A search started outside the lobby waits for this; a party member follows its leader
        // instead of searching.
        if (MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching &&
            (!PartyManager.IAmInParty || PartyManager.IAmTheLeader))
        {
            MatchmakingManager.InitializeMatchmaking();
        }
    }

    private void OnLeftLobby()
    {
        GameAction.onLeftLobby.InvokeIfNotNull();
    }

    public override void OnDisconnectedFromPhoton()
    {
        FlowManager.OwnDisconnectBehaviour();
    }

    #endregion

    #region Room

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        MatchmakingManager.PhotonRandomJoinFailed();
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        // Rooms are joined by name only to follow the party leader.
        MenuNetwork.JoinPartyFailed();
    }

    public override void OnCreatedRoom()
    {
        MenuNetwork.CreatedRoom();
    }

    public override void OnJoinedRoom()
    {
        GameAction.onJoinedGameRoom.InvokeIfNotNull();

        // The creator of the room is its master client and takes the first seat.
        if (PhotonNetwork.isMasterClient)
        {
            assignedUsers = new string[PhotonNetwork.room.MaxPlayers];
            AssignUser(PhotonNetwork.playerName);
        }
    }

    private void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        GameAction.onOtherPlayerConnectedToRoom.InvokeIfNotNull(newPlayer);

        if (PhotonNetwork.isMasterClient)
        {
            AssignUser(newPlayer.NickName);
        }
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        FlowManager.OtherPlayerDisconnectedBehaviour(otherPlayer);
    }

    /// <summary>
    /// The user takes the first free seat. The seat that completes the room makes the match.
    /// </summary>
    private void AssignUser(string userName)
    {
        assignedUsers[Array.IndexOf(assignedUsers, null)] = userName;

        if (Array.IndexOf(assignedUsers, null) < 0)
        {
            photonView.RPC("Rpc016SendMatchFound", PhotonTargets.AllViaServer, new object[] { assignedUsers });
        }
    }

    /// <summary>
    /// Frees the seat of a user who left the room during the search, so the next one to enter
    /// takes it.
    /// </summary>
    public void UnAssigUser(string userName)
    {
        assignedUsers[Array.IndexOf(assignedUsers, userName)] = null;
    }

    /// <summary>
    /// Every player learns the seats and sends its own info for the match-found screen.
    /// </summary>
    [PunRPC]
    private void Rpc016SendMatchFound(string[] users)
    {
        assignedUsers = users;
        MatchmakingManager.CurrentMatchmakingState = MatchmakingManager.PlayerMatchmakingState.MatchFound;
        // The player info is indexed from 0.
        MenuNetwork.MatchFoundInitialization(GetPlayerNumber() - 1);
    }

    /// <summary>
    /// Sets the search parameters of one ranked mode: the player count and arena of the room and the
    /// match settings the game is then played with.
    /// </summary>
    public void SetGameProperties(int numberOfPlayers, bool singleMode, int arena, global::Settings.GameNetwork.GameModeType gameModeType)
    {
        CurrentGlobalSelection.numberOfPlayers = numberOfPlayers;
        CurrentGlobalSelection.arena = arena;
        CurrentGlobalSelection.ranked = (int)gameModeType;

        GameSettings.GameNetworkSettings.singleMode = singleMode;
        GameSettings.MatchSettings.CurrentGameMode = singleMode ? Match.Settings.GameMode.OneVsOne : Match.Settings.GameMode.TwoVsTwo;
        GameSettings.MatchSettings.CurrentArena = arena == (int)WoRTools.ArenaType.Arena1 ? Match.Settings.ArenaType.Divine : Match.Settings.ArenaType.Volcano;
    }

    /// <summary>
    /// The leader waits for the ping of every other party member before searching.
    /// </summary>
    public int GetPlayersToWaitLatency()
    {
        return PartyManager.PartyMemberInfo.Count - 1;
    }

    #endregion

    #region Players

    /// <summary>
    /// The local player's number, from 1. Online it is the seat the master client gave; offline the
    /// local player is the first one.
    /// </summary>
    public int GetPlayerNumber()
    {
        if (!GameSettings.GameNetworkSettings.onlineMode) return 1;

        return Array.IndexOf(assignedUsers, PhotonNetwork.playerName) + 1;
    }

    /// <summary>
    /// The first half of the players is team 1 and the rest team 2.
    /// </summary>
    public int GetTeam(int playerNumber)
    {
        return playerNumber <= CurrentGlobalSelection.numberOfPlayers / 2 ? 1 : 2;
    }

    /// <summary>
    /// Another player of the local player's team; the local player is not its own mate.
    /// </summary>
    public bool IsPlayerMyTeamMate(int playerNumber)
    {
        int localPlayerNumber = GetPlayerNumber();
        return playerNumber != localPlayerNumber && GetTeam(playerNumber) == GetTeam(localPlayerNumber);
    }

    #endregion

    #region Gameplay

    /// <summary>
    /// A match starts: the search that found it is over, so the menu is idle when it comes back,
    /// and the signals of the previous match are forgotten. The battle is set up in the arena.
    /// </summary>
    public void GamePlaySceneLoaded()
    {
        FlowManager.currentFlowState = FlowManager.FlowState.Gameplay;
        MatchmakingManager.CurrentMatchmakingState = MatchmakingManager.PlayerMatchmakingState.None;
        finalSignalPlayers.Clear();
        restartPlayers.Clear();
        EditorTools.EditorDebug.Log("Gameplay scene loaded in " + (Time.time - TimeInitLoad) + " s");
        GameStarter.StartBattle();
    }

    /// <summary>
    /// The other players' heroes take the talents the local player picked.
    /// </summary>
    public void TalentSelected(int player, TalentManager talentManager)
    {
        if (GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc017TalentSelected", PhotonTargets.Others, player, WoRTools.Serialize(talentManager.GetInternal()));
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    private void Rpc017TalentSelected(int player, byte[] compressedTalents)
    {
        Match.Instance.GetPlayer(player).talentManager = new TalentManager(WoRTools.Deserialize<MessageData.TalentManager>(compressedTalents));
    }

    /// <summary>
    /// Tells the master client that every hero is set on this client.
    /// </summary>
    public void SendFinalSignal()
    {
        if (GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc018SendFinalSignal", PhotonTargets.MasterClient, GetPlayerNumber());
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Runs on the master client. Once every player has its heroes set, the first round starts
    /// everywhere.
    /// </summary>
    [PunRPC]
    private void Rpc018SendFinalSignal(int playerNumber)
    {
        finalSignalPlayers.Add(playerNumber);

        if (finalSignalPlayers.Count == CurrentGlobalSelection.numberOfPlayers)
        {
            photonView.RPC("Rpc019StartFirstRound", PhotonTargets.AllViaServer, PhotonNetwork.time);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Online the rounds wait in their loading state for this; the time the signal travelled is
    /// taken off the talent selection.
    /// </summary>
    [PunRPC]
    private void Rpc019StartFirstRound(double sendTime)
    {
        FindObjectOfType<RoundsManager>().StartNextRound((float)(PhotonNetwork.time - sendTime));
    }

    /// <summary>
    /// Asks every player for a rematch of the ended match.
    /// </summary>
    public void SendRestart()
    {
        if (GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc020SendRestart", PhotonTargets.AllViaServer, GetPlayerNumber());
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// The match is played again once every player has asked for it.
    /// </summary>
    [PunRPC]
    private void Rpc020SendRestart(int playerNumber)
    {
        restartPlayers.Add(playerNumber);

        if (restartPlayers.Count == CurrentGlobalSelection.numberOfPlayers)
        {
            StartCoroutine(FlowManager.ReloadRematchScene());
        }
    }

    #endregion
}

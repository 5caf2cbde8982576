/*
 * Runs the menu-side network flow for two things: the match-found handshake and party management.
 * When a match is found, MatchFoundInitialization resets per-match state and broadcasts the local
 * player's profile, skins and ELO through an RPC. Each client stores every payload it receives in
 * CurrentHeroSelections, and once all players' payloads are in, it broadcasts a ready signal; when
 * ready signals from every player have arrived, character selection starts. Party requests
 * (invite, accept, incoming invite) first run WoRTools.AllChecks asynchronously. The target name
 * is parked in a field and read back by whichever Ok or Error callback fires, and that callback
 * unsubscribes both. Initialize must be called first, because every other method reads
 * gameNetworkManager and partyManager.
 */
using System.Linq;
using Photon;
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using static Match.Settings;
using MessageData;
using PixelCustomMenuSystem;
using SonyNP;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class MenuNetwork : Photon.MonoBehaviour
{
    /// <summary>
    /// Counts player-info payloads accepted for the current match; reset by
    /// MatchFoundInitialization and compared with numberOfPlayers to decide when to send the ready
    /// signal.
    /// </summary>
    [HideInInspector]
    public int ReceivedPlayerInfoCounter;
    /// <summary>
    /// Player numbers whose ready signal has arrived; entries are appended without a duplicate
    /// check, so the count is really the number of signals received.
    /// </summary>
    [HideInInspector]
    public List<int> PlayerReadyMatchFoundList;

    /// <summary>
    /// Sender name of the invitation this client last confirmed or cancelled.
    /// </summary>
    private string _currentInvitationNameAnswered;
    /// <summary>
    /// Counts party members whose reported ping passed the threshold; matchmaking starts when it
    /// equals GetPlayersToWaitLatency.
    /// </summary>
    public int PlayerPingCheckedCounter;

    /// <summary>
    /// These three names carry a request's target across the asynchronous AllChecks call into the
    /// matching callback.
    /// </summary>
    private string _lastUserNameToInvite;
    private string _lastUserNamePartyReception;
    private string _lastUserNameToAcceptParty;

    /// <summary>
    /// Assigned only in Initialize.
    /// </summary>
    private GameNetworkManager gameNetworkManager;
    private PartyManager partyManager;

    public void CreatedRoom()
    {
    }

    public void JoinPartyFailed()
    {
    }

    public void JoinedParty()
    {
        // Joining a party drops all pending outgoing invites.
        partyManager.PartyRequestSent.Clear();
    }

    public void MatchFoundInitialization(int playerNumber)
    {
        // A fresh list and counter per match, so signals and payloads from a previous match are
        // not counted.
        PlayerReadyMatchFoundList = new List<int>();
        ReceivedPlayerInfoCounter = 0;
        // One slot per player, indexed by player number; ReceivePlayerInfo ignores numbers outside
        // this range.
        gameNetworkManager.CurrentHeroSelections = new GameNetworkManager.HeroSelection[
            gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.GameFound, 2.5f));

        // One entry per hero index from 0 to NumHeroes-1, read from the first local player's save
        // data.
        var skinData = new MessageData.SkinData[global::Settings.GameNetwork.NumHeroes];
        var currentHeroesCount = SaveDataManager.Data.Players[0].Count;

        for (int i = 0; i < skinData.Length; i++)
        {
            var heroSkinData = new SkinData();
            var hero = HeroNames.GetHeroByIndex(i);
            // Save data is keyed by the hero's name string, not its index.
            heroSkinData = SaveDataManager.Data.Players[0][hero.ToString()].Skins;
            skinData[i] = heroSkinData.GetInternal();
        }

        // Skins and profile are serialized to byte arrays so they can travel as RPC arguments.
        var skinSerilializeData = WoRTools.Serialize(skinData);
        var profileData = new ProfileData(SaveDataManager.Data.ProfileInfo.AvatarSelected, SaveDataManager.Data.ProfileInfo.FrameSelected);
        var profileSerializeData = WoRTools.Serialize(profileData.GetInternal());

        string playerFabID = SaveDataManager.Server.PlayfabId;

        // Stays at 1200 when the converted match type is not 0 to 3.
        var playerCurrentElo = 1200;
        var matchType =
            WoRTools.ConvertGameMode(GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameType, GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameMode);
        // The converted type selects which stored rating is sent; for example, matchType 1 sends
        // GameMode2vs2Ranked and matchType 3 sends GameMode2vs2Unranked.
        switch (matchType)
        {
            case 0:
                playerCurrentElo = SaveDataManager.Data.ELO.GameMode1vs1Ranked;
                break;
            case 1:
                playerCurrentElo = SaveDataManager.Data.ELO.GameMode2vs2Ranked;
                break;
            case 2:
                playerCurrentElo = SaveDataManager.Data.ELO.GameMode1vs1Unranked;
                break;
            case 3:
                playerCurrentElo = SaveDataManager.Data.ELO.GameMode2vs2Unranked;
                break;
        }

        // The platform index is looked up by the Photon player name.
        int playerPlatform = SaveDataManager.Data.GetPlatformIndex(PhotonNetwork.playerName);

        // The level is derived from stored experience and sent as a string.
        SendPlayerInfo(PhotonNetwork.playerName, SaveDataManager.GetLevel(SaveDataManager.Data.PlayerExperience).ToString(),
            playerNumber, playerCurrentElo, playerPlatform, playerFabID, skinSerilializeData, profileSerializeData);
    }

    public void SendPlayerInfo(string playerName, string playerExp, int playerNumber, int currentElo, int platform,
        string playfabID, byte[] compressedSkinInfo, byte[] compressedProfileData)
    {
        // Outside a room nothing is sent, so no client gets this payload and the counters cannot
        // reach the player count.
        if (PhotonNetwork.inRoom)
            photonView.RPC("Rpc022SendPlayerInfo", PhotonTargets.AllViaServer, playerName, playerExp, playerNumber,
                currentElo, platform, playfabID, compressedSkinInfo, compressedProfileData);
    }

    [PunRPC]
    public void Rpc022SendPlayerInfo(string playerName, string playerExp, int playerNumber, int currentElo, int platform,
        string playfabID, byte[] compressedSkinInfo, byte[] compressedProfileData)
    {
        ReceivePlayerInfo(playerName, playerExp, playerNumber, currentElo, platform, playfabID, compressedSkinInfo, compressedProfileData);
    }

    public void ReceivePlayerInfo(string playerName, string playerExp, int playerNumber, int currentElo, int platform,
        string playfabID, byte[] compressedSkinInfo, byte[] compressedProfileData)
    {
        // Drops payloads that arrive before MatchFoundInitialization sized the array, or that
        // carry an out-of-range player number.
        var heroSelections = gameNetworkManager.CurrentHeroSelections;
        if (heroSelections == null || playerNumber < 0 || playerNumber >= heroSelections.Length)
        {
            return;
        }

        gameNetworkManager.CurrentHeroSelections[playerNumber].playerName = playerName;
        gameNetworkManager.CurrentHeroSelections[playerNumber].playerExp = playerExp;

        // The received profile is deserialized and wrapped in the local ProfileData type.
        var profileData = new ProfileData(WoRTools.Deserialize<MessageData.ProfileData>(compressedProfileData));
        gameNetworkManager.CurrentHeroSelections[playerNumber].profileData = profileData;

        // The skin array length comes from the payload, not from NumHeroes.
        var messageDataSkinData = WoRTools.Deserialize<MessageData.SkinData[]>(compressedSkinInfo);
        var skinData = new SkinData[messageDataSkinData.Length];

        for (int i = 0; i < messageDataSkinData.Length; i++)
        {
            skinData[i] = new SkinData(messageDataSkinData[i]);
        }

        gameNetworkManager.CurrentHeroSelections[playerNumber].skinData = skinData;
        gameNetworkManager.CurrentHeroSelections[playerNumber].playfabID = playfabID;
        gameNetworkManager.CurrentHeroSelections[playerNumber].currentElo = currentElo;
        gameNetworkManager.CurrentHeroSelections[playerNumber].platform = platform;

        // Each accepted payload counts, including a repeat from the same player.
        ReceivedPlayerInfoCounter++;

        // Readiness is only sent from the main-menu flow state; with 4 players, the fourth
        // accepted payload triggers it.
        if (gameNetworkManager.FlowManager.currentFlowState == FlowManager.FlowState.MainMenu && ReceivedPlayerInfoCounter == gameNetworkManager.CurrentGlobalSelection.numberOfPlayers)
        {
            PlayerMatchFoundReady();
        }
    }

    public void PlayerMatchFoundReady()
    {
        // Notifies the menu UI, then broadcasts this client's own player number.
        GameAction.onMatchFoundOnMenu.InvokeIfNotNull();
        SendMatchFoundSignal(gameNetworkManager.GetPlayerNumber());
    }

    public void SendMatchFoundSignal(int playerNumber)
    {
        // Every client, the sender included, records the signal in its own list.
        photonView.RPC("Rpc008SendReadyMatchFoundSignal", PhotonTargets.AllViaServer, playerNumber);
    }

    [PunRPC]
    private void Rpc008SendReadyMatchFoundSignal(int playerNumber)
    {
        PlayerReadyMatchFoundList.Add(playerNumber);

        // Marks are updated only in the main menu, but the signal is recorded in any state.
        if (gameNetworkManager.FlowManager.currentFlowState == FlowManager.FlowState.MainMenu)
        {
            GameAction.onUpdatePlayerMarks.InvokeIfNotNull(playerNumber);
        }

        // The last player's signal starts the character selection.
        if (PlayerReadyMatchFoundList.Count == gameNetworkManager.CurrentGlobalSelection.numberOfPlayers)
        {
            MatchNetwork.Instance.StartCharSelectCoroutine();
        }
    }

    public void CreateCustomRoom()
    {
    }

    /// <summary>
    /// Stores the target, subscribes both callbacks, then starts the checks; the callback that
    /// fires removes both subscriptions.
    /// </summary>
    public void PartyInviteRequest(string receiverUsername, VisualElementController currentVisualElementController)
    {
        _lastUserNameToInvite = receiverUsername;
        WoRTools.allChecksOk += CheckInvitePartyOk;
        WoRTools.chechFail += CheckInvitePartyError;
        WoRTools.AllChecks(new bool[] { true, true, true, true, true }, true);
    }

    void CheckInvitePartyOk()
    {
        // Unsubscribing first keeps a later AllChecks run from firing this handler again.
        WoRTools.allChecksOk -= CheckInvitePartyOk;
        WoRTools.chechFail -= CheckInvitePartyError;

        // Guards run in this order: non-leader member, searching for a match, already-pending
        // invite, full party; only if all pass is the invite sent.
        if (partyManager.IAmInParty && !partyManager.IAmTheLeader)
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyLeaderInvite, 2f));
            return;
        }

        if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching)
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyCantInviteMatchmaking, 2f));
            return;
        }

        // An invite that is already pending is ignored without a popup.
        if (partyManager.PartyRequestSent.Contains(_lastUserNameToInvite))
        {
            return;
        }

        // The cap of 4 includes this player.
        if (partyManager.PartyMemberInfo.Count >= 4)
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyFull, 2f));
            return;
        }

        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyInviteSent, 2f));
        PhotonNetwork.networkingPeer.OpPartyInvite(_lastUserNameToInvite);
        // The name stays pending until a rejection, full-party, already-in-party, offline or
        // failed-send reply, or a confirmation removes it.
        partyManager.PartyRequestSent.Add(_lastUserNameToInvite);
    }

    void CheckInvitePartyError(int error)
    {
        WoRTools.allChecksOk -= CheckInvitePartyOk;
        WoRTools.chechFail -= CheckInvitePartyError;
        // Only error 1 offers the reconnect popup, whose accept button calls ResetInit; other
        // errors just unsubscribe.
        if (error == 1)
        {
            GameAction.onEnableDisplayPopup.InvokeIfNotNull(
                new PopupManager.DisplayInfo(ScriptLocalization.Popups.TryReconect, ScriptLocalization.UIButtons.GeneralAccept, ScriptLocalization.UIButtons.GeneralCancel, ResetInit));
        }
    }

    public void PartyConfirmInvite(string senderId)
    {
        _lastUserNameToAcceptParty = senderId;
        WoRTools.allChecksOk += CheckAcceptPartyOk;
        WoRTools.chechFail += CheckAcceptPartyError;
        WoRTools.AllChecks(new bool[] { true, true, true, false, true }, false);
    }

    private void CheckAcceptPartyOk()
    {
        WoRTools.allChecksOk -= CheckAcceptPartyOk;
        WoRTools.chechFail -= CheckAcceptPartyError;

        // If already in a party, only an alert is shown; neither a confirmation nor a cancellation
        // is sent.
        if (partyManager.IAmInParty)
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyAlreadyParty, 1.5f));
            return;
        }

        EditorTools.EditorDebug.Log("PartyConfirmInvite");
        _currentInvitationNameAnswered = _lastUserNameToAcceptParty;

        // The confirmation carries this player's selected avatar.
        PhotonNetwork.networkingPeer.OpConfirmPartyInvite(_lastUserNameToAcceptParty, SaveDataManager.Data.ProfileInfo.AvatarSelected);

        // The "[name]" placeholder is replaced with the cleaned sender name.
        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyEnteringFriend.Replace("[name]", SaveData.GetCleanUserName(_lastUserNameToAcceptParty)), 1f));
    }

    void CheckAcceptPartyError(int error)
    {
        WoRTools.allChecksOk -= CheckAcceptPartyOk;
        WoRTools.chechFail -= CheckAcceptPartyError;

        // Failed checks turn the acceptance into a cancellation sent to the inviter.
        PartyCancelInvite(_lastUserNameToAcceptParty);
    }

    public void PartyCancelInvite(string senderId)
    {
        EditorTools.EditorDebug.Log("PartyCancelInvite");
        // Cancelling also counts as answering the invitation.
        _currentInvitationNameAnswered = senderId;
        PhotonNetwork.networkingPeer.OpCancelPartyInvite(senderId);
    }

    /// <summary>
    /// Sends each other member the player count, arena and game type, the same three values
    /// StartMatchmakingReception applies on the receiving side.
    /// </summary>
    public void WarnMatchmakingStarted()
    {
        EditorTools.EditorDebug.Log("Warn Matchmaking Started");
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            // Members are matched to this player by name, so this client never messages itself.
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpPartyStartMatchmaking(partyManager.PartyMemberInfo[i].Name,
                gameNetworkManager.CurrentGlobalSelection.numberOfPlayers,
                gameNetworkManager.CurrentGlobalSelection.arena, (int)gameNetworkManager.GameSettings.MatchSettings.CurrentGameType);
        }
    }

    /// <summary>
    /// Sends each other member the full roster of names and avatars; called after a successful
    /// addition in PartyTargetConfirmInvite.
    /// </summary>
    void SendCurrentPartyMembersInfo()
    {
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpSendCurrentPartyMembers(partyManager.PartyMemberInfo[i].Name,
                partyManager.GetAllPlayerPartyNames(), partyManager.GetPlayerPartyAvatars() );
        }
    }

    /// <summary>
    /// Tells each other member to cancel matchmaking.
    /// </summary>
    public void WarnMatchmakingCanceled()
    {
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpCancelMatchmaking(partyManager.PartyMemberInfo[i].Name);
        }
    }

    /// <summary>
    /// Announces this player's departure to each other member and, if a search is running, cancels
    /// it for each of them.
    /// </summary>
    public void MemberLeftPartyRequest()
    {
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpLeftParty(PhotonNetwork.playerName, partyManager.PartyMemberInfo[i].Name);
            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching)
            {
                PhotonNetwork.networkingPeer.OpCancelMatchmaking(partyManager.PartyMemberInfo[i].Name);
            }
        }
    }

    /// <summary>
    /// Sends a single leave operation naming both the leaver and the member who sent the request.
    /// </summary>
    public void ForceMemberLeave(string leaver, string sender)
    {
        PhotonNetwork.networkingPeer.OpLeftParty(leaver, sender);
    }

    /// <summary>
    /// Breaks the party for each other member, also cancelling their matchmaking when a search is
    /// running.
    /// </summary>
    public void BreakPartyRequest()
    {
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpBreakParty(partyManager.PartyMemberInfo[i].Name);
            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching)
            {
                PhotonNetwork.networkingPeer.OpCancelMatchmaking(partyManager.PartyMemberInfo[i].Name);
            }
        }
    }

    public void PartyIsFullRequest(string targetId)
    {
        PhotonNetwork.networkingPeer.OpPartyIsFull(targetId);
    }

    /// <summary>
    /// Replies arrive through ReceivePingFromMembers.
    /// </summary>
    public void GetOtherMemberLatencies()
    {
        for (int i = 0; i < partyManager.PartyMemberInfo.Count; i++)
        {
            var memberInfo = partyManager.PartyMemberInfo[i];
            if (memberInfo.Name == PhotonNetwork.playerName)
            {
                continue;
            }

            PhotonNetwork.networkingPeer.OpRequesPingMembers(partyManager.PartyMemberInfo[i].Name);
        }
    }

    public void BreakPartyAtReturnMenu() { }

    /// <summary>
    /// The sender id is read from parameter key 0 and cast to string.
    /// </summary>
    public void PartyInviteReception(Dictionary<byte, object> parameters)
    {
        var senderId = (string)parameters[(byte)0];
        _lastUserNamePartyReception = senderId;
        WoRTools.allChecksOk += CheckPartyInviteReceptionOk;
        WoRTools.chechFail += CheckPartyInviteReceptionError;
        WoRTools.AllChecks(new bool[] { true, true, true, true, true }, false);
    }

    private void CheckPartyInviteReceptionOk()
    {
        WoRTools.allChecksOk -= CheckPartyInviteReceptionOk;
        WoRTools.chechFail -= CheckPartyInviteReceptionError;

        // Passing false also refuses invites when this player is already in a party.
        int refusalReason = PlayerCandHandlePartyEvents(false);
        if (refusalReason != 0)
        {
            // A nonzero reason is sent back to the inviter; with zero, the invite is queued for
            // the UI instead.
            PhotonNetwork.networkingPeer.OpInviteRequestInvalid(_lastUserNamePartyReception, refusalReason);
            return;
        }

        GameAction.onEnqueuePartyInvite.InvokeIfNotNull(_lastUserNamePartyReception);
    }

    void CheckPartyInviteReceptionError(int error)
    {
        WoRTools.allChecksOk -= CheckPartyInviteReceptionOk;
        WoRTools.chechFail -= CheckPartyInviteReceptionError;

        // Any check failure declines the invite, before the optional reconnect popup.
        PartyCancelInvite(_lastUserNamePartyReception);

        if (error == 1)
        {
            GameAction.onEnableDisplayPopup.InvokeIfNotNull(
                new PopupManager.DisplayInfo(ScriptLocalization.Popups.TryReconect, ScriptLocalization.UIButtons.GeneralAccept, ScriptLocalization.UIButtons.GeneralCancel, ResetInit));
        }
    }

    /// <summary>
    /// Inviter side, when the target has accepted.
    /// </summary>
    public void PartyTargetConfirmInvite(string targetID, int avatar)
    {
        EditorTools.EditorDebug.Log("PartyTargetConfirmInvite");

        // Passing true skips the in-party refusal, since the inviter may already lead a party.
        var refusalReason = PlayerCandHandlePartyEvents(true);

        if (refusalReason != 0)
        {
            PhotonNetwork.networkingPeer.OpInviteRequestInvalid(targetID, refusalReason);
            partyManager.PartyRequestSent.Remove(targetID);
            return;
        }

        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyAccepted, 2f));

        // The first acceptance creates the party with flag true (the invitee path uses false) and
        // adds this player before the target.
        if (!partyManager.IAmInParty)
        {
            partyManager.PartyRequestSent.Remove(targetID);
            GameAction.onInitializeParty.InvokeIfNotNull(true);
            GameAction.onAddMemberToParty.InvokeIfNotNull(PhotonNetwork.playerName, SaveDataManager.Data.ProfileInfo.AvatarSelected);
            GameAction.onAddMemberToParty.InvokeIfNotNull(targetID, avatar);
        }
        else
        {
            // With 4 members already present, the target is told the party is full and is not
            // added.
            if (partyManager.PartyMemberInfo.Count >= 4)
            {
                PartyIsFullRequest(targetID);
                partyManager.PartyRequestSent.Remove(targetID);
                return;
            }
            partyManager.PartyRequestSent.Remove(targetID);
            GameAction.onAddMemberToParty.InvokeIfNotNull(targetID, avatar);
        }

        // The roster is broadcast only after the target has been added.
        SendCurrentPartyMembersInfo();
    }

    /// <summary>
    /// Returns 0 when party events can be handled. It returns 2 when the active scene or flow state
    /// is not MainMenu, or when matchmaking is Searching or MatchFound. It returns 1 only for
    /// non-confirm events while already in a party. For example, an incoming invite while idle in a
    /// party gives 1, but the same invite while searching gives 2, because the earlier checks win.
    /// </summary>
    private int PlayerCandHandlePartyEvents(bool fromConfirmInviteReception)
    {
        int refusalReason = 0;

        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
            refusalReason = 2;
        }
        else if (gameNetworkManager.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu)
        {
            refusalReason = 2;
        }
        else if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching ||
            gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.MatchFound)
        {
            refusalReason = 2;
        }
        else if (!fromConfirmInviteReception)
        {
            if (partyManager.IAmInParty)
            {
                refusalReason = 1;
            }
        }
        return refusalReason;
    }

    public void PartyTargetCancelInviteReception(string targetId)
    {
        EditorTools.EditorDebug.Log("PartyTargetCancelInviteReception");

        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyRejected, 2f));
        partyManager.PartyRequestSent.Remove(targetId);
    }

    public void PartyIsFullReception(string targetID)
    {
        EditorTools.EditorDebug.Log("PartyIsFullReception");
        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyFull, 2f));
        partyManager.PartyRequestSent.Remove(targetID);
    }

    /// <summary>
    /// Member side of WarnMatchmakingStarted; singleMode is true only for 2 players, so numPlayers
    /// 4 gives false.
    /// </summary>
    public void StartMatchmakingReception(int numPlayers, int numArena, int matchmakingMode)
    {
        EditorTools.EditorDebug.Log("Start Matchmaking Reception");
        gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode = true;
        gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = numPlayers == 2;
        gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = numPlayers;
        gameNetworkManager.CurrentGlobalSelection.arena = numArena;
        // The mode is cast back to GameType, mirroring the int cast on the sending side.
        gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = (Match.Settings.GameType)matchmakingMode;
        GameAction.onMatchmakingStarted.InvokeIfNotNull();
        partyManager.SetArrayLeaderName();

        // The search state is set last, after the settings and party leader names are in place.
        gameNetworkManager.MatchmakingManager.CurrentMatchmakingState =
            MatchmakingManager.PlayerMatchmakingState.Searching;
    }

    public void AlreadyOnPartyReception(string targetId)
    {
        EditorTools.EditorDebug.Log("AlreadyOnPartyReception");
        partyManager.PartyRequestSent.Remove(targetId);
        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyFriendAlreadyParty.Replace("[name]", SaveData.GetCleanUserName(targetId)), 2f));
    }

    public void FriendPlayingOffline(string targetId)
    {
        EditorTools.EditorDebug.Log("FriendPlayingOffline");
        partyManager.PartyRequestSent.Remove(targetId);
        GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyFriendOffline.Replace("[name]", SaveData.GetCleanUserName(targetId)), 2f));
    }

    public void ReceivePingRequestFromLeader(string senderId)
    {
        // A ping request from someone outside this party is answered by leaving; members get this
        // client's average sync delay.
        if (!partyManager.IsInMyParty(senderId))
        {
            ForceMemberLeave(PhotonNetwork.playerName, senderId);
        }
        else
        {
            PhotonNetwork.networkingPeer.OpSendCurrentPing(senderId, SyncClock.Instance.GetAverageDelay());
        }
    }

    public void ReceivePingFromMembers(string senderId, float ping)
    {
        // The threshold is exclusive; a too-high ping only shows an alert and is not counted.
        if (ping > gameNetworkManager.GameSettings.SyncClockSettings.MaxPingToStartMatchmaking)
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.MatchmakingFriendHighLatency.Replace("[name]", SaveData.GetCleanUserName(senderId)), 2f));
        }
        else
        {
            EditorTools.EditorDebug.Log("Ping of " + senderId + " is correct");
            PlayerPingCheckedCounter++;
            // The counter is tested with ==; with 3 players to wait for, the third good ping
            // starts matchmaking, and later pings do not start it again.
            if (PlayerPingCheckedCounter == gameNetworkManager.GetPlayersToWaitLatency())
            {
                gameNetworkManager.MatchmakingManager.InitializeMatchmaking();
                WarnMatchmakingStarted();
                GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.StartingMatchmaking, 2f));
            }
        }
    }

    public void PartyInviteResponse(bool sentWasGood, string targetID)
    {
        if (sentWasGood)
        {
            EditorTools.EditorDebug.Log("Invite was good responsed");
        }
        else
        {
            EditorTools.EditorDebug.Log("Invite didn't responsed, room not created");
            // A failed send clears the pending invite so it can be resent.
            partyManager.PartyRequestSent.Remove(targetID);
        }
    }

    public void PartyConfirmInviteResponse(bool wasGoodResponsed)
    {
        if (wasGoodResponsed)
        {
            // Initializes the party with flag false; the inviter's path uses true.
            GameAction.onInitializeParty.InvokeIfNotNull(false);
        }
        else
        {
            GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.FriendLeftLobby, 1.5f));
        }
    }

    public void StartMatchmakingResponse(bool response)
    {
        if (response)
        {
        }
        else
        {
            // On refusal, the local search is cancelled first, then each other member is told to
            // cancel.
            gameNetworkManager.MatchmakingManager.CancelMatchmaking();
            WarnMatchmakingCanceled();
        }
    }

    public void ResetInit()
    {
        // Reloads the InitReduced scene; used as the accept action of the reconnect popups.
        SceneManager.LoadScene("InitReduced");
    }

    /// <summary>
    /// Must run before any other method, since they all dereference these two managers.
    /// </summary>
    public void Initialize(GameNetworkManager gameNetworkManager, PartyManager partyManager)
    {
        this.gameNetworkManager = gameNetworkManager;
        this.partyManager = partyManager;
    }
}

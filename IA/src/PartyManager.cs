/*
 * Keeps the local player's party state (member list, leader flag, in-party flag) in step with
 * Photon and the menu event bus. Awake hooks handlers to GameAction events, and Initialize creates
 * the member lists and stores the GameNetworkManager those handlers call, so it must run before
 * party events arrive. While in the lobby, coroutines poll Photon's FindFriends. One poll drops
 * members who went offline, and another lets a non-leader follow the leader into a matchmaking
 * room. Incoming invites are queued and shown one popup at a time, and accepting one rejects every
 * invite still queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
 
public class PartyManager : MonoBehaviour
{
    /// <summary>
    /// Set true by InitializeParty and cleared by PartyDisband and SendLeaveParty; most handlers
    /// return early while it is false.
    /// </summary>
    public bool IAmInParty { get; set; }

    public bool IAmTheLeader { get; set; }

   [HideInInspector]public List<string> PartyRequestSent;

    /// <summary>
    /// Current members, including the local player; JoinedRoomOnParty, UpdateLeaderStatus,
    /// MemberLeft and SetArrayLeaderName all treat index 0 as the leader.
    /// </summary>
    [HideInInspector]public List<PlayerPartyInfo> PartyMemberInfo;

    /// <summary>
    /// Reused one-element array holding the leader's name, filled by SetArrayLeaderName and passed
    /// to FindFriends by UpdateLeaderStatus.
    /// </summary>
    string[] leaderNameToFind;

    /// <summary>
    /// Seconds between leader-room polls while a non-leader member is matchmaking.
    /// </summary>
    private const float UpdateLeaderMatchmakingTime = 0.5f;

    /// <summary>
    /// Seconds between online-status polls of the other party members while in the lobby.
    /// </summary>
    private const float UpdatePartyMembersStatus = 1f;

    /// <summary>
    /// Names of players whose invites are waiting; the head is dequeued when a popup is shown.
    /// </summary>
    Queue<string> partyInviteQueue;

    /// <summary>
    /// Inviter of the popup currently on screen; the accept or cancel reply is sent to this name.
    /// </summary>
    private string currentPartyInviter = null;

    /// <summary>
    /// True while an invite popup is open, so further invites stay queued instead of opening a
    /// second popup.
    /// </summary>
    private bool isAnyPopupInvitationEnabled;

    /// <summary>
    /// Set by PlayerConnectedOnMyRoom once every other member has joined the leader's room; read by
    /// WaitForRestOfMembers.
    /// </summary>
    private bool restOfMembersAreOk;

    /// <summary>
    /// Number of party members seen joining the leader's room; reset to zero in JoinedRoomOnParty.
    /// </summary>
    private int memberEnteredOnRoomCounter;
    private Coroutine checkPartyMembersCoroutine;

    private float currentTimer;

    /// <summary>
    /// Per-member data; List.Contains and Remove compare structs by value, so entries with equal
    /// name, avatar and frame count as the same member.
    /// </summary>
    public struct PlayerPartyInfo
    {
        public PlayerPartyInfo(string name, int avatar, int frame)
        {
            this.Name = name;
            this.Avatar = avatar;
            this.Frame = frame;
        }

        public string Name;

        public int Avatar;

        public int Frame;
    }

    bool enteringOnLeaderRoom = false;

    private GameNetworkManager gameNetworkManager;

    /// <summary>
    /// Creates the member lists and the leader-name slot that the event handlers read, so it must
    /// run before party events are raised.
    /// </summary>
    public void Initialize(GameNetworkManager gameNetworkManager)
    {
        PartyRequestSent = new List<string>();
        PartyMemberInfo = new List<PlayerPartyInfo>();
        leaderNameToFind = new string[1];
        this.gameNetworkManager = gameNetworkManager;
    }

    /// <summary>
    /// Creates the invite queue and hooks the handlers to menu-system events; onPartySizeChanged
    /// and onJoinedLobby both restart the member-status poll.
    /// </summary>
    private void Awake()
    {
        this.partyInviteQueue = new Queue<string>();

        PixelCustomMenuSystem.GameAction.onInitializeParty.AddListener(this.InitializeParty);
        PixelCustomMenuSystem.GameAction.onAddMemberToParty.AddListener(this.AddMemberToParty);
        PixelCustomMenuSystem.GameAction.onEnqueuePartyInvite.AddListener(this.EnqueuePartyInvite);
        PixelCustomMenuSystem.GameAction.onResetPartyInfo.AddListener(this.ResetPartyInfo);
        PixelCustomMenuSystem.GameAction.onPartyMemberLeft.AddListener(this.MemberLeft);
        PixelCustomMenuSystem.GameAction.onPartyDisband.AddListener(this.PartyDisband);
        PixelCustomMenuSystem.GameAction.onNotConnectedToPhoton.AddListener(this.SendLeaveParty);
        PixelCustomMenuSystem.GameAction.onLeaveParty.AddListener(this.SendLeaveParty);

        PixelCustomMenuSystem.GameAction.onOtherPlayerConnectedToRoom.AddListener(this.PlayerConnectedOnMyRoom);
        PixelCustomMenuSystem.GameAction.onJoinedGameRoom.AddListener(this.JoinedRoomOnParty);

        PixelCustomMenuSystem.GameAction.onMatchmakingStarted.AddListener(this.MatchmakingStarted);
        PixelCustomMenuSystem.GameAction.onMatchmakingCanceled.AddListener(this.MatchmakingCanceled);
        PixelCustomMenuSystem.GameAction.onPartySizeChanged.AddListener(this.RefreshPartyCoroutine);

        PixelCustomMenuSystem.GameAction.onLeftLobby.AddListener(this.OnLeftLobby);
        PixelCustomMenuSystem.GameAction.onJoinedLobby.AddListener(this.RefreshPartyCoroutine);


    }

    /// <summary>
    /// Both polls exit once insideLobby is false, so they are stopped here as soon as the lobby is
    /// left.
    /// </summary>
    private void OnLeftLobby()
    {
        if (refreshPartyMembersCoroutine != null) StopCoroutine(refreshPartyMembersCoroutine);
        if (refreshLeaderMatchmakingCoroutine != null) StopCoroutine(refreshLeaderMatchmakingCoroutine);
    }

    /// <summary>
    /// Matchmaking stops the member-status poll; a leader does nothing more, while a member starts
    /// polling for the room the leader enters so it can follow.
    /// </summary>
    private void MatchmakingStarted()
    {
        if (!IAmInParty) return;

        if (refreshPartyMembersCoroutine != null)
            StopCoroutine(refreshPartyMembersCoroutine);

        if (IAmTheLeader)
            return;

        refreshLeaderMatchmakingCoroutine = StartCoroutine(UpdateLeaderStatus());
    }

    /// <summary>
    /// Only members run the leader poll, so only they stop it on cancel.
    /// </summary>
    private void MatchmakingCanceled()
    {
        if (!IAmInParty) return;

        if (IAmTheLeader)
            return;

        if (refreshLeaderMatchmakingCoroutine != null)
            StopCoroutine(refreshLeaderMatchmakingCoroutine);
    }

    /// <summary>
    /// With two or more members the status poll is restarted, stopping any earlier run so two never
    /// overlap; with one or none it is just stopped.
    /// </summary>
    private void RefreshPartyCoroutine()
    {
        if (PartyMemberInfo.Count > 1)
        {
            if (!IAmInParty) return;
            if (refreshPartyMembersCoroutine != null)
                StopCoroutine(refreshPartyMembersCoroutine);
            refreshPartyMembersCoroutine = StartCoroutine(RefreshPartyStatus());
        }
        else
        {
            if (refreshPartyMembersCoroutine != null)
                StopCoroutine(refreshPartyMembersCoroutine);
        }
    }

    /// <summary>
    /// On entering a game room the leader starts waiting for the others, while a member checks that
    /// the leader is among the room's other players and otherwise cancels matchmaking and disbands.
    /// </summary>
    private void JoinedRoomOnParty()
    {
        if (!IAmInParty) return;

        if (IAmTheLeader)
        {
            // Reset for each room so arrivals counted in an earlier room do not carry over.
            restOfMembersAreOk = false;
            memberEnteredOnRoomCounter = 0;
            checkPartyMembersCoroutine = StartCoroutine(this.WaitForRestOfMembers());
            return;
        }

        bool isInRoomMyLeader = false;
        foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
        {
            if (player.NickName == PartyMemberInfo[0].Name)
            {
                isInRoomMyLeader = true;
                break;
            }
        }

        if (!isInRoomMyLeader)
        {
            gameNetworkManager.MatchmakingManager.CancelMatchmaking();
            PartyDisband();
        }
    }

    /// <summary>
    /// Leader's deadline: if not every other member has arrived within 4.5 seconds, matchmaking is
    /// cancelled; PlayerConnectedOnMyRoom stops this coroutine once all have arrived.
    /// </summary>
    IEnumerator WaitForRestOfMembers()
    {
        yield return new WaitForSeconds(4.5f);

        if (!restOfMembersAreOk)
        {
            gameNetworkManager.MatchmakingManager.CancelMatchmaking();
        }
    }

    /// <summary>
    /// Counts arrivals whose name matches a member. With 4 members, the third matching arrival
    /// makes the counter 3, equal to Count - 1, which marks the room complete.
    /// </summary>
    private void PlayerConnectedOnMyRoom(PhotonPlayer newPlayer)
    {
        if (!IAmTheLeader) return;
        
        for (int i = 0; i < this.PartyMemberInfo.Count; i++)
        {
            if (newPlayer.NickName == PartyMemberInfo[i].Name)
            {
                memberEnteredOnRoomCounter++;
                break;
            }
        }

        if (memberEnteredOnRoomCounter == this.PartyMemberInfo.Count - 1)
        {
            restOfMembersAreOk = true;
            if (checkPartyMembersCoroutine != null)
                StopCoroutine(checkPartyMembersCoroutine);
        }
    }

    Coroutine refreshPartyMembersCoroutine;
    Coroutine refreshLeaderMatchmakingCoroutine;
    /// <summary>
    /// Once a second, asks Photon for the status of every member except the local player and calls
    /// MemberLeft for each one reported offline; ends when the list is empty or the client is
    /// outside the lobby.
    /// </summary>
    IEnumerator RefreshPartyStatus()
    {
        while (true)
        {
            yield return new WaitForSeconds(UpdatePartyMembersStatus);

            if (PartyMemberInfo.Count < 1) break;

            // Sized for every member except the local player; with 3 members the array holds the
            // other 2 names.
            string[] partyMemberNames = new string[PartyMemberInfo.Count - 1];

            int partyMemberNamesIndex = 0;
            for (int i = 0; i < PartyMemberInfo.Count; i++)
            {
                PlayerPartyInfo partyMember = PartyMemberInfo[i];
                if (partyMember.Name == PhotonNetwork.playerName) continue;
                partyMemberNames[partyMemberNamesIndex] = PartyMemberInfo[i].Name;
                partyMemberNamesIndex++;
            }

            if (!PhotonNetwork.insideLobby)
                break;

            // Cleared before the request so the previous query's results are not read after the
            // wait.
            if (PhotonNetwork.Friends != null)
                PhotonNetwork.Friends.Clear();
            PhotonNetwork.FindFriends(partyMemberNames);

            yield return new WaitForFindFriends();

            if (PhotonNetwork.Friends == null) continue;

            for (int i = 0; i < PhotonNetwork.Friends.Count; i++)
            {
                FriendInfo nextFriendInParty = PhotonNetwork.Friends[i];
                if (!this.IsInMyParty(nextFriendInParty.Name)) continue;
                // Only offline members are removed; MemberLeft may disband the party and clear the
                // list that IsInMyParty checks on later iterations.
                if (nextFriendInParty.IsOnline) continue;
                MemberLeft(nextFriendInParty.Name);
            }
        }
    }

    /// <summary>
    /// Non-leader poll every half second: looks the leader up by name and, once the leader is in a
    /// room, starts JoinLeaderRoom with that room name.
    /// </summary>
    IEnumerator UpdateLeaderStatus()
    {
        while (true)
        {
            yield return new WaitForSeconds(UpdateLeaderMatchmakingTime);

            if (!PhotonNetwork.insideLobby) break;
            if (PhotonNetwork.Friends != null)
                PhotonNetwork.Friends.Clear();
            PhotonNetwork.FindFriends(GetArrayLeaderName());

            yield return new WaitForFindFriends();

            if (PhotonNetwork.Friends == null) continue;

            for (int i = 0; i < PhotonNetwork.Friends.Count; i++)
            {
                FriendInfo nextFriendInParty = PhotonNetwork.Friends[i];
                if (PartyMemberInfo.Count < 1) yield break;
                if (nextFriendInParty.Name != PartyMemberInfo[0].Name) continue;
                if (!nextFriendInParty.IsInRoom) continue;

                // The poll keeps running after this; OnLeftLobby or MatchmakingCanceled stops it,
                // and it also ends once insideLobby is false.
                StartCoroutine(JoinLeaderRoom(nextFriendInParty.Room));
            }
        }
    }


    /// <summary>
    /// Marks the join and waits 1.5 seconds before asking Photon to join the leader's room.
    /// </summary>
    IEnumerator JoinLeaderRoom(string roomName)
    {
        enteringOnLeaderRoom = true;
        yield return new WaitForSeconds(1.5f);
        PhotonNetwork.JoinRoom(roomName);
    }

    /// <summary>
    /// Records party membership and leadership only; members are added separately through
    /// AddMemberToParty.
    /// </summary>
    public void InitializeParty(bool iAmLeader)
    {
        this.IAmInParty = true;
        this.IAmTheLeader = iAmLeader;
    }

    /// <summary>
    /// Added members get frame 0; the refresh raises onPartySizeChanged, which restarts or stops
    /// the status poll.
    /// </summary>
    public void AddMemberToParty(string newMember, int avatar)
    {
        PlayerPartyInfo playerParty = new PlayerPartyInfo(newMember, avatar, 0);
        this.PartyMemberInfo.Add(playerParty);
        this.RefreshParty(this.PartyMemberInfo.ToArray());
    }

    /// <summary>
    /// Adds entries not already present (value comparison), then raises onPartySizeChanged for the
    /// UI and the status poll.
    /// </summary>
    private void RefreshParty(PlayerPartyInfo[] membersInfo)
    {
        for (int i = 0; i < membersInfo.Length; i++)
        {
            if (!this.PartyMemberInfo.Contains(membersInfo[i])) this.PartyMemberInfo.Add(membersInfo[i]);
        }
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.GameAction.onPartySizeChanged);
    }

    /// <summary>
    /// Empties the member list and tells the UI to clear its party panel; the in-party flags are
    /// left to the caller.
    /// </summary>
    public void ResetPartyInfo()
    {
        PartyMemberInfo.Clear();
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.GameAction.onCleanPartyPanel);
    }

    private void CleanPartyPanel()
    {
    }

    /// <summary>
    /// Removes a member by name and shows a left alert, and a leader also relays the departure to
    /// the others. The party disbands if one member remains or the leaver was at index 0. An
    /// unknown name does nothing.
    /// </summary>
    public void MemberLeft(string leaverName)
    {
        bool memberFound = false;
        PlayerPartyInfo leaverMember = new PlayerPartyInfo();
        for (int i = 0; i < this.PartyMemberInfo.Count; i++)
        {
            PlayerPartyInfo partyMemberInfo = this.PartyMemberInfo[i];

            if (partyMemberInfo.Name == leaverName)
            {
                leaverMember = this.PartyMemberInfo[i];
                memberFound = true;
                break;
            }

        }

        if (!memberFound)
            return;

        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyLeft.Replace("[name]", SaveData.GetCleanUserName(leaverMember.Name)), 2f));

        if (this.IAmTheLeader)
        {
            for (int i = 0; i < PartyMemberInfo.Count; i++)
            {
                PlayerPartyInfo memberInfo = PartyMemberInfo[i];
                if (memberInfo.Name == PhotonNetwork.playerName) continue;

                // The leaver is still in the list at this point, so it receives OpLeftParty as
                // well; only the local player is skipped.
                PhotonNetwork.networkingPeer.OpLeftParty(leaverName, PartyMemberInfo[i].Name);
            }
        }

        // Computed before Remove, since afterwards index 0 would hold a different member.
        bool leaderLeft = leaverMember.Name == this.PartyMemberInfo[0].Name;
        PartyMemberInfo.Remove(leaverMember);
        this.CleanPartyPanel();
        this.RefreshParty(this.PartyMemberInfo.ToArray());

        // Example: 2 members, one leaves, Count becomes 1, only the local player remains and
        // PartyDisband runs.
        if (this.PartyMemberInfo.Count == 1)
        {
            this.PartyDisband();
            return;
        }
        if (leaderLeft)
        {
            this.PartyDisband();
        }
    }

    /// <summary>
    /// The IAmInParty guard turns repeat calls into no-ops; otherwise it sends the break request,
    /// clears state, shows an alert and raises the panel-clean event.
    /// </summary>
    public void PartyDisband()
    {
        if (!IAmInParty) return;

        gameNetworkManager.MenuNetwork.BreakPartyRequest();
        PartyMemberInfo.Clear();
        IAmInParty = false;
        IAmTheLeader = false;
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyDisbanded, 2f));
        ResetPartyInfo();
    }

    /// <summary>
    /// Queues the inviter and opens a popup unless one is already shown.
    /// </summary>
    public void EnqueuePartyInvite(string inviterName)
    {
        this.partyInviteQueue.Enqueue(inviterName);
        this.EnableInvitePopup();
    }

    /// <summary>
    /// Takes the next inviter off the queue, blocks other windows and shows a popup whose buttons
    /// call SendAcceptInvite or SendCancelInvite.
    /// </summary>
    private void EnableInvitePopup()
    {
        if (isAnyPopupInvitationEnabled)
        {
            return;
        }

        this.currentPartyInviter = this.partyInviteQueue.Dequeue();
        isAnyPopupInvitationEnabled = true;

        //Set window blocker true.
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.WindowAction.onBlockWindow, true);

        //Show the invitation Popup.
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.GameAction.onEnableDisplayPopup,
            new PopupManager.DisplayInfo(ScriptLocalization.Popups.PartyInvite.Replace("[name]", SaveData.GetCleanUserName(currentPartyInviter)), ScriptLocalization.UIButtons.GeneralAccept, ScriptLocalization.UIButtons.GeneralCancel, this.SendAcceptInvite, this.SendCancelInvite));

    }

    /// <summary>
    /// Confirms the current invite, then answers every other queued inviter with an Invalid reply,
    /// leaving the queue empty.
    /// </summary>
    private void SendAcceptInvite()
    {
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.WindowAction.onBlockWindow, false);

        gameNetworkManager.MenuNetwork.PartyConfirmInvite(this.currentPartyInviter);

        isAnyPopupInvitationEnabled = false;

        if (this.partyInviteQueue.Count > 0)
        {

            while (this.partyInviteQueue.Count > 0)
            {
                string playerName = this.partyInviteQueue.Dequeue();
                PhotonNetwork.networkingPeer.OpInviteRequestInvalid(playerName, (int)RequestInvitation.Invalid);
            }

        }
    }

    /// <summary>
    /// Declines the current invite and opens the next queued one, if any.
    /// </summary>
    private void SendCancelInvite()
    {
        UnityEventHelper.InvokeIfNotNull(PixelCustomMenuSystem.WindowAction.onBlockWindow, false);

        gameNetworkManager.MenuNetwork.PartyCancelInvite(this.currentPartyInviter);

        isAnyPopupInvitationEnabled = false;

        if (this.partyInviteQueue.Count > 0)
        {
            this.EnableInvitePopup();
        }
    }

    /// <summary>
    /// Cancels a running search first; a leader then breaks the whole party, while a member only
    /// announces its own departure, and local state is reset afterwards.
    /// </summary>
    private void SendLeaveParty()
    {
        if (!IAmInParty) return;

        if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState ==
            MatchmakingManager.PlayerMatchmakingState.Searching)
        {
            gameNetworkManager.MatchmakingManager.CancelMatchmaking();
        }

        if (IAmTheLeader)
            gameNetworkManager.MenuNetwork.BreakPartyRequest();
        else
            gameNetworkManager.MenuNetwork.MemberLeftPartyRequest();

        UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.PartyLeftYou, 2f));

        this.ResetPartyInfo();
        IAmInParty = false;
        IAmTheLeader = false;
    }

    /// <summary>
    /// Reads index 0, so it needs at least one member.
    /// </summary>
    public void SetArrayLeaderName()
    {
        leaderNameToFind[0] = PartyMemberInfo[0].Name;
    }

    /// <summary>
    /// Returns the shared array, so a later SetArrayLeaderName call changes what earlier callers
    /// hold.
    /// </summary>
    public string[] GetArrayLeaderName()
    {
        return leaderNameToFind;
    }

    /// <summary>
    /// Exact, case-sensitive name match over the member list.
    /// </summary>
    public bool IsInMyParty(string playerName)
    {
        for (int i = 0; i < PartyMemberInfo.Count; i++)
        {
            if (playerName != PartyMemberInfo[i].Name) continue;
            return true;
        }
        return false;
    }

    public string[] GetAllPlayerPartyNames()
    {
        string[] playerNames = new string[PartyMemberInfo.Count];

        int playerNamesIndex = 0;
        for (int i = 0; i < this.PartyMemberInfo.Count; i++)
        {
            playerNames[playerNamesIndex] = PartyMemberInfo[i].Name;
            playerNamesIndex++;
        }

        return playerNames;
    }

    /// <summary>
    /// Every member but the local player, in list order; with 1 member the result is empty.
    /// </summary>
    public string[] GetOtherPlayerPartyNames()
    {
        string[] playerNames = new string[PartyMemberInfo.Count - 1];

        int playerNamesIndex = 0;
        for (int i = 0; i < this.PartyMemberInfo.Count; i++)
        {
            PlayerPartyInfo partyMember = PartyMemberInfo[i];
            if (partyMember.Name == PhotonNetwork.playerName) continue;
            playerNames[playerNamesIndex] = PartyMemberInfo[i].Name;
            playerNamesIndex++;
        }

        return playerNames;
    }

    /// <summary>
    /// Avatar ids in the same order as GetAllPlayerPartyNames, so the two arrays line up by index.
    /// </summary>
    public int[] GetPlayerPartyAvatars()
    {
        int[] playerAvatars = new int[PartyMemberInfo.Count];

        int playerNamesIndex = 0;
        for (int i = 0; i < this.PartyMemberInfo.Count; i++)
        {
            playerAvatars[playerNamesIndex] = PartyMemberInfo[i].Avatar;
            playerNamesIndex++;
        }

        return playerAvatars;
    }
}

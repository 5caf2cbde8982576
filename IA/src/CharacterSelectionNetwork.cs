using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;

/// <summary>
/// Network side of the hero selection screen. Online the master client is the server of the pick
/// phase: picks and deselects go to it, it checks them against its CharacterSelectionPicks and sends
/// the confirmed ones to everybody, and only it ends the phase, sends the final picks and the start
/// signal. Highlight changes go to everybody, and only the own team's are shown. Offline the end of
/// the phase, the final picks and the start signal act at once on this client. Initialize must run
/// before any other member.
/// </summary>
public class CharacterSelectionNetwork : Photon.MonoBehaviour
{
    /// <summary>
    /// Outside Local games the window binds pad 1 only, so every online player acts with its first
    /// pad.
    /// </summary>
    private const int OnlinePadIndex = 1;

    private GameNetworkManager gameNetworkManager;
    private PlayCharacterSelectionWindow charSelectionWindow;

    public void Initialize(GameNetworkManager gameNetworkManager, PlayCharacterSelectionWindow characterSelectionWindow)
    {
        this.gameNetworkManager = gameNetworkManager;
        charSelectionWindow = characterSelectionWindow;

        // The window prepares the picks only offline; online every client prepares them here, now
        // (the window's first Show may already be running) and at every later start of the selection.
        PrepareOnlinePicks();
        GameAction.onStartCharacterSelection.AddListener(OnStartCharacterSelection);
    }

    private void OnDestroy()
    {
        GameAction.onStartCharacterSelection.RemoveListener(OnStartCharacterSelection);
    }

    private void OnStartCharacterSelection(object time)
    {
        PrepareOnlinePicks();
    }

    private void PrepareOnlinePicks()
    {
        if (gameNetworkManager.GameSettings.isOnline)
        {
            charSelectionWindow.CharSelPicks.InitializeCharacterSelection(gameNetworkManager.CurrentGlobalSelection.numberOfPlayers);
        }
    }

    #region Character pick
    public void SendCharacterPick(int heroIndex, int playerNumber)
    {
        if (gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc002SendCharacterPick", PhotonTargets.MasterClient, heroIndex, playerNumber);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Runs on the master client. The pick is taken there first, so of two requests for the same
    /// hero only the first one is accepted.
    /// </summary>
    [PunRPC]
    private void Rpc002SendCharacterPick(int heroIndex, int playerNumber)
    {
        // Once the phase is ending the final picks are out, so later requests are dropped.
        if (charSelectionWindow.CharSelManager.IsCharacterSelectionEnding) return;

        bool accepted = charSelectionWindow.CharSelPicks.PlayerPicks(playerNumber - 1, heroIndex);

        photonView.RPC("Rpc003ReceiveCharacterPick", PhotonTargets.AllViaServer, heroIndex, playerNumber, accepted);
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// As against ranked computer opponents, the own team's picks show the hero and the opponents
    /// are only marked ready. The pick that fills the room ends the phase.
    /// </summary>
    [PunRPC]
    private void Rpc003ReceiveCharacterPick(int heroIndex, int playerNumber, bool accepted)
    {
        bool isLocalPlayer = playerNumber == gameNetworkManager.GetPlayerNumber();

        if (!accepted)
        {
            if (isLocalPlayer)
            {
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.CharacterAlreadySelected.Replace("[name]", HeroNames.GetHeroByIndex(heroIndex).ToString()), 1.5f));
            }
            return;
        }

        // The master already holds this pick; the other clients record it now.
        charSelectionWindow.CharSelPicks.PlayerPicks(playerNumber - 1, heroIndex);

        if (isLocalPlayer || gameNetworkManager.IsPlayerMyTeamMate(playerNumber))
        {
            charSelectionWindow.CharSelManager.SelectCharacter(heroIndex, playerNumber, OnlinePadIndex, false);
        }

        // Only the local player's own slot is locked by SelectCharacter, so the others get their
        // ready mark here.
        if (!isLocalPlayer)
        {
            charSelectionWindow.CharSelManager.SetOtherTeamPlayerReady(playerNumber, true);
        }

        if (charSelectionWindow.CharSelPicks.GetNumSelections() == charSelectionWindow.CharSelPicks.GetRoomSize())
        {
            charSelectionWindow.LocalPhasePickEnded();
        }
    }
    #endregion

    #region Deselect pick
    public void SendDeselectPick(string heroName, int playerNumber)
    {
        if (gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc004SendDeselectPick", PhotonTargets.MasterClient, heroName, playerNumber);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Runs on the master client.
    /// </summary>
    [PunRPC]
    private void Rpc004SendDeselectPick(string heroName, int playerNumber)
    {
        if (charSelectionWindow.CharSelManager.IsCharacterSelectionEnding) return;

        charSelectionWindow.CharSelPicks.PlayerDeselectPicks(playerNumber - 1);

        photonView.RPC("Rpc005ReceiveDeselectPick", PhotonTargets.AllViaServer, heroName, playerNumber);
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// The local player goes back to choosing a hero; any other player only loses the ready mark.
    /// </summary>
    [PunRPC]
    private void Rpc005ReceiveDeselectPick(string heroName, int playerNumber)
    {
        charSelectionWindow.CharSelPicks.PlayerDeselectPicks(playerNumber - 1);

        if (playerNumber == gameNetworkManager.GetPlayerNumber())
        {
            charSelectionWindow.CharSelManager.CurrentPlayerDeselect((int)HeroNames.GetSelectedHeroByName(heroName), playerNumber, OnlinePadIndex);
        }
        else
        {
            charSelectionWindow.CharSelManager.SetOtherTeamPlayerReady(playerNumber, false);
        }
    }
    #endregion

    #region Character change
    public void SendCharacterChange(int heroIndex, int playerNumber)
    {
        if (gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc007SendCharacterChange", PhotonTargets.AllViaServer, heroIndex, playerNumber);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Opponents' browsing is not shown.
    /// </summary>
    [PunRPC]
    private void Rpc007SendCharacterChange(int heroIndex, int playerNumber)
    {
        if (playerNumber == gameNetworkManager.GetPlayerNumber() || gameNetworkManager.IsPlayerMyTeamMate(playerNumber))
        {
            charSelectionWindow.CharSelManager.ManageCharacterChange(heroIndex, playerNumber, OnlinePadIndex);
        }
    }
    #endregion

    #region End of the pick phase
    /// <summary>
    /// Online only the master client ends the phase for everybody; the others wait for it.
    /// </summary>
    public void PickPhaseEnded()
    {
        if (!gameNetworkManager.GameSettings.isOnline)
        {
            OnPickPhaseEnded();
        }
        else if (gameNetworkManager.GameSettings.GameNetworkSettings.IsMasterClient() && gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc010PickPhaseEnded", PhotonTargets.AllViaServer);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    private void Rpc010PickPhaseEnded()
    {
        OnPickPhaseEnded();
    }

    private void OnPickPhaseEnded()
    {
        charSelectionWindow.CharSelManager.TimePhasePickEnded();
        UnityEventHelper.InvokeIfNotNull(GameAction.onPickPhaseEnded);
    }

    /// <summary>
    /// Takes the final hero of one player (1-based). Online only the master client's final picks
    /// count, since random picks are drawn on each client; it sends them to everybody.
    /// </summary>
    public void ReceiveFinalPicks(string heroName, int playerNumber)
    {
        if (!gameNetworkManager.GameSettings.isOnline)
        {
            OnReceiveFinalPick(heroName, playerNumber);
        }
        else if (gameNetworkManager.GameSettings.GameNetworkSettings.IsMasterClient() && gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc011ReceiveFinalPicks", PhotonTargets.AllViaServer, heroName, playerNumber);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    private void Rpc011ReceiveFinalPicks(string heroName, int playerNumber)
    {
        OnReceiveFinalPick(heroName, playerNumber);
    }

    /// <summary>
    /// Every final hero is shown now, the opponents' too, and stored as the player's selection.
    /// </summary>
    private void OnReceiveFinalPick(string heroName, int playerNumber)
    {
        int heroIndex = (int)HeroNames.GetSelectedHeroByName(heroName);

        charSelectionWindow.CharSelManager.ShowFinalSelection(heroIndex, playerNumber);
        charSelectionWindow.CharSelManager.SelectCharacter(heroIndex, playerNumber, GetPadIndex(playerNumber), true);

        UnityEventHelper.InvokeIfNotNull(GameAction.onReceiveFinalPicks, heroName, playerNumber);
    }

    /// <summary>
    /// Local slots keep the pad that picked for them. Against ranked computer opponents the pad
    /// index is the player number, as the manager reads it.
    /// </summary>
    private int GetPadIndex(int playerNumber)
    {
        switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
        {
            case Match.Settings.GameType.Local:
                return gameNetworkManager.CurrentHeroSelections[playerNumber - 1].padIndex;
            case Match.Settings.GameType.IARanked:
                return playerNumber;
            default:
                return OnlinePadIndex;
        }
    }

    /// <summary>
    /// Online only the master client starts the game for everybody.
    /// </summary>
    public void StartGameSignal()
    {
        if (!gameNetworkManager.GameSettings.isOnline)
        {
            OnStartGameSignal();
        }
        else if (gameNetworkManager.GameSettings.GameNetworkSettings.IsMasterClient() && gameNetworkManager.GameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc014StartGameSignal", PhotonTargets.AllViaServer);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    private void Rpc014StartGameSignal()
    {
        OnStartGameSignal();
    }

    /// <summary>
    /// Leaves the selection for the loading of the match's arena.
    /// </summary>
    private void OnStartGameSignal()
    {
        gameNetworkManager.FlowManager.currentFlowState = FlowManager.FlowState.Loading;
        UnityEventHelper.InvokeIfNotNull(GameAction.onStartGameSignal);
        gameNetworkManager.FlowManager.LoadGame();
    }
    #endregion
}

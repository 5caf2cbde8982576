/*
 * Runs the hero selection screen. Each player slot moves through a small state machine covering
 * joining, picking, locked and choosing an IA difficulty, and every pick is copied into
 * GameNetworkManager.CurrentHeroSelections while the join, ready, mark and add-IA widgets are
 * toggled to match. StandardInitialize wires in the manager, window and sound once, and
 * CurrentGameInitialize then rebuilds the per-slot arrays from the current player count before
 * each round. In local games, controller pads claim slots with arrow presses, and pad 1 may also
 * seat IA players, using a stack so it can back out of those slots newest first. Model changes and
 * picks go out as GameAction events, and Update runs the countdown for timed modes.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterSelectionManager : MonoBehaviour
{
    /// <summary>
    /// Slot colors applied by InitializePlayerMarks. In single mode, slots 1 and 2 get red and
    /// blue. Otherwise slots 1 to 4 get red, orange, blue and green.
    /// </summary>
    private Color redColor = new Color(0.913f, 0.054f, 0.027f);
    private Color orangeColor = new Color(0.992f, 0.552f, 0.188f, 1);
    private Color blueColor = new Color(0.188f, 0.305f, 0.992f, 1);
    private Color greenColor = new Color(0f, 0.78f, 0.203f, 1);

    /// <summary>
    /// One state per slot, indexed by player number minus one and sized to the player count by
    /// InitializeSelectionArrays. Local games start every slot at SelectingSlot, and other game
    /// types start at SelectingHero.
    /// </summary>
    [HideInInspector]
    public CharSelectStates[] PlayersState;

    /// <summary>
    /// A local slot goes from SelectingSlot to SelectingHero to HeroLocked. Pad 1's IA picks pass
    /// through SelectingIADifficulty before HeroLocked, and CurrentPlayerDeselect picks how to step
    /// back from each state.
    /// </summary>
    public enum CharSelectStates
    {
        SelectingSlot,
        SelectingHero,
        HeroLocked,
        SelectingIADifficulty
    }

    /// <summary>
    /// JoinArrowPressed maps Left, Up, Right and Down to slots 1, 2, 3 and 4. Right and Down are
    /// accepted only outside OneVsOne.
    /// </summary>
    public enum ArrowDirection
    {
        Left,
        Up,
        Right,
        Down
    }

    //Inspector fields
    [SerializeField]
    private Vector3[] topInfoPositions;

    /// <summary>
    /// Read together with topInfoPositions. Entries 0 and 1 place the two OneVsOne slots and
    /// entries 2 to 5 place the four-slot layout, so both arrays need six entries.
    /// </summary>
    [SerializeField]
    private Vector3[] middleInfoPositions;

    /// <summary>
    /// Top info block per slot. StandardInitialize caches their GameObjects in
    /// playerTopInfoGameObjects and hides them.
    /// </summary>
    [SerializeField] [Header("Top Info Panel")]
    private RectTransform[] _playerTopInfoTransforms;

    [SerializeField]
    private TextMeshProUGUI[] _playerUserNames;

    [SerializeField]
    private TextMeshProUGUI[] _selectedHeroNameText;

    /// <summary>
    /// One transform per hero index on the grid. Player marks are reparented under the hovered hero
    /// so they sit on its button.
    /// </summary>
    [SerializeField]
    private Transform[] _heroesTransforms;

    [SerializeField]
    private RectTransform _heroNameLayout;

    /// <summary>
    /// Ready badge per slot, shown when the slot locks and hidden on deselect or slot release.
    /// </summary>
    [SerializeField]
    private GameObject[] _readyArray;

    [SerializeField]
    private Image[] playerMarkBgTop;

    [SerializeField] [Header("Middle Pick Panel")]
    private RectTransform[] _slotSelectionArray;

    [SerializeField]
    private TextMeshProUGUI _arenaSelectedName;

    /// <summary>
    /// Join prompt per slot. An active prompt is what GetNextSlotFree and JoinArrowPressed treat as
    /// a free slot.
    /// </summary>
    [SerializeField]
    private GameObject[] _joinElements;

    /// <summary>
    /// Add-IA button per slot. RefreshAddIA shows at most one of them at a time.
    /// </summary>
    [SerializeField]
    private GameObject[] _addIAElements;

    /// <summary>
    /// Per-slot containers whose children are toggled along with the difficulty window.
    /// InitializeGameInfo places each one on top of its slot panel.
    /// </summary>
    [SerializeField]
    private RectTransform[] _IADropdownSelector;

    [SerializeField]
    private GenericWindowController[] IAPanelsWindows;

    [SerializeField]
    private TextMeshProUGUI _timerText;

    [SerializeField]
    private GameObject infiniteImage;

    [SerializeField]
    private Image[] playerJoinArrowBg;

    [SerializeField] [Header("Bottom Selection Panel")]
    private Transform _characterListParent;

    /// <summary>
    /// Grid mark per slot that follows the slot's hovered hero. _playerMarkOffset keeps marks apart
    /// when several sit on the same hero.
    /// </summary>
    [SerializeField]
    private GameObject[] _playerMark;

    [SerializeField]
    private Image[] playerMarkBg;

    /// <summary>
    /// Set while pad 1 is seating an IA player, from AddIAPressed until FirstPadLocalGamesPick or a
    /// deselect clears it. While set, it blocks pad 1's join arrows and makes RefreshAddIA return
    /// early.
    /// </summary>
    [HideInInspector]
    public bool IsPlayerOneSelectingIA;
    /// <summary>
    /// Widths applied to _heroNameLayout in online matches with two and four slots.
    /// </summary>
    private const float TWOPLAYERS_LAYOUT_WIDTH = 600f;
    private const float FOURPLAYERS_LAYOUT_WIDTH = 850f;

    private RectTransform[] _playerMarkTransform;
    /// <summary>
    /// Anchored offset per mark under its hero button, set per mode in InitializePlayerMarks.
    /// </summary>
    private Vector2[] _playerMarkOffset;
    private string[] _characterNameArray;
    /// <summary>
    /// Last hero model shown per layout position, indexed by player number minus one plus
    /// _numPlayerOffset. OneVsOne uses entries 0 and 1 and the four-slot layout uses entries 2 to
    /// 5.
    /// </summary>
    private int[] prevSelectedHeroNumber;
    /// <summary>
    /// 0 for OneVsOne and 2 otherwise. This shifts slot indices into the four-slot half of the
    /// position and model tables.
    /// </summary>
    private int _numPlayerOffset;

    private GameObject[] playerTopInfoGameObjects;

    /// <summary>
    /// Slot number (1-based) that the add-IA button points at, or 0 when no slot may take an IA
    /// player.
    /// </summary>
    private int _nextIAslot;
    /// <summary>
    /// Slots pad 1 has filled, human or IA, with the most recent on top. Deselects from pad 1
    /// unwind them in reverse order, and JoinArrowPressed refuses any slot already in it.
    /// </summary>
    private Stack<int> _player1SlotSelections;
    /// <summary>
    /// For each pad (index pad number minus one), the slot it controls, or -1 when the pad controls
    /// none.
    /// </summary>
    private int[] _padNumberToPlayer;
    /// <summary>
    /// Per pad, whether it has joined a slot as a human. JoinArrowPressed checks this first and
    /// ignores pads that are already seated.
    /// </summary>
    private bool[] _hasPadSelectedPlayerSlot;

    /// <summary>
    /// Grid cursor per slot, kept in the range 0 to 7 by ModifyNewHeroIndex.
    /// </summary>
    private int[] currentPlayersHeroIndex;

    private Color _redTimerColor;
    private Color _whiteTimerColor;
    /// <summary>
    /// Seconds left on the countdown for timed modes, decreased in Update.
    /// </summary>
    private float _currentTime;

    [HideInInspector]
    public bool IsCharacterSelectionStarted;
    [HideInInspector]
    public bool IsCharacterSelectionEnding;

    private GameNetworkManager _gameNetworkManager;
    private SoundManager _soundManager;
    private PlayCharacterSelectionWindow charSelectionWindow;
    private bool _initialized;

    // ------ Integer manipulations
    public int ModifyNewHeroIndex(int playerNumber, int heroIndexModifier)
    {
        // Moves the slot's cursor by a step and clamps the result to 0..7, the eight heroes named
        // in StandardInitialize. For example, 6 with +3 gives 9, which is stored and returned as
        // 7; 0 with -1 stays at 0.
        int oldIndex = currentPlayersHeroIndex[playerNumber - 1];
        int newIndex = oldIndex + heroIndexModifier;
        int clampedIndex = Mathf.Clamp(newIndex, 0, 7);

        currentPlayersHeroIndex[playerNumber - 1] = clampedIndex;
        return clampedIndex;
    }

    public int GetHeroIndexOfButtons(int playerNumber)
    {
        int heroIndex = 0; // 0 is the default value, no errors

        // A player number of -1 returns 0 without reading the array. Any other value must be
        // between 1 and the player count.
        if (playerNumber != -1)
        {
            heroIndex = currentPlayersHeroIndex[playerNumber - 1];
        }

        return heroIndex;
    }

    public int GetHeroIndexRandomConverted(int playerNumber)
    {
        int heroIndex = 0; // 0 is the default value, no errors

        if (playerNumber != -1)
        {
            heroIndex = currentPlayersHeroIndex[playerNumber - 1];
            // Same lookup as GetHeroIndexOfButtons, except the last grid index, 7, is returned as
            // -2. Every other index passes through unchanged.
            if (heroIndex == 7)
            {
                heroIndex = -2;
            }
        }

        return heroIndex;
    }

    public void SetHeroIndex(int playerNumber, int newHeroIndex)
    {
        // Stores the value as given, with no clamping, unlike ModifyNewHeroIndex.
        currentPlayersHeroIndex[playerNumber - 1] = newHeroIndex;
    }

    void CleanHeroIndex(int playerNumber)
    {
        // Puts the cursor back on the first grid entry when CleanLocalSelection frees the slot.
        currentPlayersHeroIndex[playerNumber - 1] = 0;
    }

    public void ManageCharacterSelectionNormals(int player)
    {
        _playerMark[player - 1].SetActive(false);
    }

    public void ManageCharacterChange(int heroIndex, int playerNumber, int padIndex)
    {
        CurrentPlayerSelections(heroIndex, playerNumber);
    }

    void CurrentPlayerSelections(int heroIndex, int playerNumber)
    {
        // The name label updates on every hover. The model is swapped only when the hero differs
        // from the one last shown at this slot's layout position, so hovering the same hero again
        // fires no disable or enable events.
        string heroSelectedName = HeroNames.GetHeroNameWithRandomAtEnd(heroIndex);
        _selectedHeroNameText[playerNumber - 1].text = heroSelectedName;

        if (prevSelectedHeroNumber[playerNumber - 1 + _numPlayerOffset] != heroIndex)
        {
            ShowHighlightedModel(heroIndex, playerNumber, false);
        }

        MultiplePlayersMarkPosition(heroIndex, playerNumber);
    }

    public void ShowFinalSelection(int heroIndex, int player)
    {
        // Stores the final index and always fires the model events with isFromFinalSelection true,
        // even when the hero has not changed.
        currentPlayersHeroIndex[player - 1] = heroIndex;
        ShowHighlightedModel(heroIndex, player, true);
    }

    void ShowHighlightedModel(int heroIndex, int playerNumber, bool isFromFinalSelection)
    {
        // Layout position of the slot. For example, in a four-slot match player 3 maps to 3 - 1 +
        // 2 = 4.
        int posHero = playerNumber - 1 + _numPlayerOffset;

        // The disable event gets the 0-based slot and the hero shown before, while the enable
        // event gets the layout position and the new hero. The old hero must be read before it is
        // overwritten below.
        UnityEventHelper.InvokeIfNotNull<int, int, bool>(GameAction.onDisableHeroModelCharSelect,                              
            playerNumber - 1, prevSelectedHeroNumber[posHero], isFromFinalSelection);
        prevSelectedHeroNumber[posHero] = heroIndex;
        UnityEventHelper.InvokeIfNotNull<int, int, bool>(GameAction.onEnableHeroModelCharSelect,
            posHero, heroIndex, isFromFinalSelection);
    }

    void MultiplePlayersMarkPosition(int heroIndex, int player)
    {
        // Slots 3 and 4 move their marks only in TwoVsTwo and return early otherwise. Slots 1 and
        // 2 always move.
        if (player > 2 && _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers != global::Settings.GameNetwork.PlayerNumber.TwoVsTwo) return;

        // SetParent keeps the world position by default, so the slot's offset is reapplied to
        // place the mark relative to its new hero button.
        _playerMarkTransform[player - 1].SetParent(_heroesTransforms[heroIndex]);
        _playerMarkTransform[player - 1].anchoredPosition = _playerMarkOffset[(player - 1)];
    }

    public void SelectCharacter(int heroIndex, int playerNumber, int padIndex, bool isFromFinalSelection = false)
    {
        // false goes to PickCharacter, which runs the local join and IA-difficulty flow. true goes
        // to ConfirmFinalSelections, which records and locks the pick without that flow.
        if (isFromFinalSelection == false)
        {
            PickCharacter(heroIndex, playerNumber, padIndex);
        }
        else
        {
            ConfirmFinalSelections(heroIndex, playerNumber, padIndex);
        }
    }

    void PickCharacter(int heroIndex, int playerNumber, int padIndex)
    {
        // The record is filled before the game-type switch, so every type, None included, stores
        // the slot, pad, hero and a team from GetPlayerTeam.
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].playerNumber = playerNumber;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].padIndex = padIndex;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].numberCharacter = heroIndex;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].team = GetPlayerTeam(playerNumber);

        switch (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
        {
            case Match.Settings.GameType.Local:
                // Locally, pad 1 may be picking for an IA slot, so it goes through
                // FirstPadLocalGamesPick. Any other pad locks a human pick at once.
                if (padIndex == 1)
                {
                    FirstPadLocalGamesPick(playerNumber);
                }
                else
                {
                    PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                    RefreshAddIA();
                    _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].ControllingEntity = HeroController.EntityTypes.Human;
                }

                break;
            case Match.Settings.GameType.IARanked:
                PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                RefreshAddIA();
                _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].ControllingEntity = HeroController.EntityTypes.Human;
                break;
            case Match.Settings.GameType.OnlineFriendly:
                // Online, only the local player's own slot changes state. Picks for other slots
                // still update the record and its entity type.
                if (playerNumber == _gameNetworkManager.GetPlayerNumber())
                {
                    PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                }

                RefreshAddIA();
                _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].ControllingEntity = HeroController.EntityTypes.Human;
                break;
            case Match.Settings.GameType.OnlineRanked:
                if (playerNumber == _gameNetworkManager.GetPlayerNumber())
                {
                    PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                }

                RefreshAddIA();
                _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].ControllingEntity = HeroController.EntityTypes.Human;
                break;
            case Match.Settings.GameType.None:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // The mark is hidden even when the slot did not lock, for example when pad 1 moves on to
        // the IA difficulty window or the slot belongs to a remote player.
        _playerMark[playerNumber - 1].SetActive(false);

        // The ready badge, sound and onPickHero fire only for a locked slot. For IA slots,
        // SetIADifficulty does these after the difficulty is chosen.
        if (PlayersState[playerNumber - 1] == CharSelectStates.HeroLocked)
        {
            _readyArray[playerNumber - 1].SetActive(true);
            _soundManager.PlayOneShotSound(SoundManager.SoundType.MenuSelectPlayer);
            UnityEventHelper.InvokeIfNotNull<int, int>(GameAction.onPickHero, playerNumber - 1, heroIndex);
        }
    }

    void FirstPadLocalGamesPick(int playerNumber)
    {
        // The ref local writes directly into the array element, so the entity change is stored in
        // CurrentHeroSelections.
        ref GameNetworkManager.HeroSelection localPlayerSelection = ref _gameNetworkManager.CurrentHeroSelections[playerNumber - 1];

        // An IA pick first takes the entity type from IASettings. SetIADifficulty later overwrites
        // it with the chosen difficulty.
        if (IsPlayerOneSelectingIA == false)
        {
            localPlayerSelection.ControllingEntity = HeroController.EntityTypes.Human;
        }
        else
        {
            localPlayerSelection.ControllingEntity = _gameNetworkManager.GameSettings.IASettings.ControllingEntity;
        }

        if (IsPlayerOneSelectingIA)
        {
            PlayersState[playerNumber - 1] = CharSelectStates.SelectingIADifficulty;
            IADifficultySelectionPanelBehaviour(playerNumber - 1, true);
        }
        else
        {
            PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
            RefreshAddIA();
        }

        // Cleared in both branches, which re-enables pad 1's join arrows and RefreshAddIA.
        IsPlayerOneSelectingIA = false;
    }

    void IADifficultySelectionPanelBehaviour(int player, bool value)
    {
        // player is 0-based here. true shows every child and opens the window through the
        // selection window's menu manager; false hides the children and closes the window.
        int numChildren = _IADropdownSelector[player].childCount;

        for (int i = 0; i < numChildren; i++)
        {
            _IADropdownSelector[player].GetChild(i).gameObject.SetActive(value);
        }

        if (value)
        {
            IAPanelsWindows[player].Show(charSelectionWindow.menuUIManager);
        }
        else
        {
            IAPanelsWindows[player].Hide(false);
        }
    }

    void ConfirmFinalSelections(int heroIndex, int playerNumber, int padIndex)
    {
        // Fills the same record as PickCharacter, and local slots also get a new ProfileData(0,
        // 0). Unlike PickCharacter, the ready badge and onPickHero fire on every call whatever the
        // resulting state, and no sound plays.
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].playerNumber = playerNumber;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].padIndex = padIndex;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].numberCharacter = heroIndex;
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].team = GetPlayerTeam(playerNumber);

        switch (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
        {
            case Match.Settings.GameType.Local:
                _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].profileData = new ProfileData(0, 0);
                PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                break;
            case Match.Settings.GameType.IARanked:
                PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                break;
            case Match.Settings.GameType.OnlineFriendly:
                if (playerNumber == _gameNetworkManager.GetPlayerNumber())
                {
                    PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                }
                break;
            case Match.Settings.GameType.OnlineRanked:
                if (playerNumber == _gameNetworkManager.GetPlayerNumber())
                {
                    PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
                }
                break;
            case Match.Settings.GameType.None:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        _readyArray[playerNumber - 1].SetActive(true);

        UnityEventHelper.InvokeIfNotNull<int, int>(GameAction.onPickHero, playerNumber - 1, heroIndex);

        _playerMark[playerNumber - 1].SetActive(false);
    }

    public void CurrentPlayerDeselect(int heroIndex, int playerNumber, int padIndex)
    {
        // Each state steps back differently. Joining and picking slots are freed. Locked slots are
        // freed locally but only unlocked online. Slots choosing an IA difficulty close the window
        // first and are then freed. Only the locked case raises onUnPickHero.
        switch (PlayersState[playerNumber - 1])
        {
            case CharSelectStates.SelectingSlot:
                CleanLocalSelection(playerNumber, padIndex);
                break;
            case CharSelectStates.SelectingHero:
                CleanLocalSelection(playerNumber, padIndex);
                break;
            case CharSelectStates.HeroLocked:
                if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
                {
                    CleanLocalSelection(playerNumber, padIndex);
                }
                else
                {
                    HeroLockedToSelectingHero(playerNumber, padIndex);
                }
                UnityEventHelper.InvokeIfNotNull<int>(GameAction.onUnPickHero, playerNumber - 1);

                break;
            case CharSelectStates.SelectingIADifficulty:
                IADifficultySelectionPanelBehaviour(playerNumber - 1, false);
                CleanLocalSelection(playerNumber, padIndex);
                break;
        }
    }

    void HeroLockedToSelectingHero(int playerNumber, int padIndex)
    {
        // Online undo of a lock: the slot keeps its player and its pad's joined flag, and goes
        // back to picking.
        PlayersState[playerNumber - 1] = CharSelectStates.SelectingHero;
        _hasPadSelectedPlayerSlot[padIndex - 1] = true;
        _playerMark[playerNumber - 1].SetActive(true);

        // Marks the hero as -1 on the first record whose playerNumber matches, rather than
        // assuming records are stored in slot order.
        for (int i = 0; i < _gameNetworkManager.CurrentHeroSelections.Length; i++)
        {
            if (playerNumber == _gameNetworkManager.CurrentHeroSelections[i].playerNumber)
            {
                _gameNetworkManager.CurrentHeroSelections[i].numberCharacter = -1;
                break;
            }
        }

        _readyArray[playerNumber - 1].SetActive(false);

        DisableAddIA();
    }

    void CleanLocalSelection(int slot, int padIndex)
    {
        // Pad 1 may hold several slots, its own human slot plus IA slots, so whether its joined
        // flag is released depends on this slot's state. Any other pad holds a single slot and is
        // always released.
        if (padIndex == 1)
        {
            switch (PlayersState[slot - 1])
            {
                case CharSelectStates.SelectingSlot:

                    break;
                case CharSelectStates.SelectingHero:
                    // Backing out of a slot before locking releases pad 1's human flag only if it
                    // was not seating an IA player. The IA flag is cleared in both cases.
                    if (IsPlayerOneSelectingIA == false)
                    {
                        _hasPadSelectedPlayerSlot[padIndex - 1] = false;
                    }

                    IsPlayerOneSelectingIA = false;

                    break;
                case CharSelectStates.HeroLocked:
                    // Only a locked human slot releases pad 1's flag. A locked IA slot leaves pad
                    // 1's own human slot claimed.
                    if (_gameNetworkManager.CurrentHeroSelections[slot - 1].ControllingEntity == HeroController.EntityTypes.Human)
                    {
                        _hasPadSelectedPlayerSlot[padIndex - 1] = false;
                    }

                    break;
                case CharSelectStates.SelectingIADifficulty:
                    // The state being switched on is still SelectingIADifficulty here, so this
                    // check is true and pad 1's flag stays set.
                    if (IsSlotSelectingIADifficulty(slot - 1) == false)
                    {
                        _hasPadSelectedPlayerSlot[padIndex - 1] = false;
                    }

                    break;
            }
        }
        else
        {
            _hasPadSelectedPlayerSlot[padIndex - 1] = false;
        }

        // The steps from here run for every state and pad. They free the slot, unmap the pad, show
        // the join prompt, return the mark to the first hero, hide the mark and ready badge, and
        // zero the cursor.
        PlayersState[slot - 1] = CharSelectStates.SelectingSlot;
        _padNumberToPlayer[padIndex - 1] = -1;

        _joinElements[slot - 1].SetActive(true);

        // Top info is hidden only in local games, where it appears again when the slot is
        // rejoined.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
        {
            playerTopInfoGameObjects[slot - 1].SetActive(false);
        }

        _playerMarkTransform[slot - 1].SetParent(_heroesTransforms[0]);
        _playerMarkTransform[slot - 1].anchoredPosition = _playerMarkOffset[(slot - 1)];

        _playerMark[slot - 1].SetActive(false);
        _readyArray[slot - 1].SetActive(false);

        CleanHeroIndex(slot);

        // A slot has just opened, so the add-IA button is recomputed.
        RefreshAddIA();
    }

    void EnableSelectionTimer(float timeLimit)
    {
        // The countdown starts one second below the limit. For example, 30 is shown as "29" in
        // white and Update counts down from 29.
        timeLimit--;
        _currentTime = timeLimit;
        _timerText.color = _whiteTimerColor;
        _timerText.text = timeLimit.ToString();
        infiniteImage.SetActive(false);
        _timerText.gameObject.SetActive(true);
    }

    void DisableSelectionTimer()
    {
        // Untimed modes show the infinite image in place of the timer text.
        infiniteImage.SetActive(true);
        _timerText.gameObject.SetActive(false);
    }

    public void TimePhasePickEnded()
    {
        // Setting the ending flag stops Update's countdown and makes SetIADifficulty skip its own
        // end call. The timer then shows the localized end message in red.
        IsCharacterSelectionEnding = true;
        _timerText.text = ScriptLocalization.Play.SelectionEnded;
        _timerText.color = _redTimerColor;
    }

    public void ReceiveArrowEvent(ArrowDirection currentArrow, int padControllerIndex)
    {
        // Join arrows apply only to local play, since online and IARanked slots are fixed.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.Local) return;


        // With only two slots, pads 3 and 4 have nothing to claim, so their arrows are dropped
        // here.
        if (_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
        {
            // Si estoy en modo de 2 jugadores y me llega una secuencia de este modo
            if (padControllerIndex == 3 || padControllerIndex == 4)
            {
                return;
            }
        }

        JoinArrowPressed(currentArrow, padControllerIndex);
    }

    void JoinArrowPressed(ArrowDirection currentArrow, int padControllerNumber)
    {
        // A pad already seated as a human ignores arrows until it deselects, and pad 1 cannot join
        // while it is seating an IA player.
        if (_hasPadSelectedPlayerSlot[padControllerNumber - 1] == true) return;
        if (padControllerNumber == 1 && IsPlayerOneSelectingIA) return;

        int selection = -1;

        switch (currentArrow)
        {
            case ArrowDirection.Left:
                selection = 1;
                break;
            case ArrowDirection.Up:
                selection = 2;
                break;
            case ArrowDirection.Right:
                // Slots 3 and 4 do not exist in OneVsOne, so Right and Down are ignored there.
                if (_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne) return;
                selection = 3;
                break;
            case ArrowDirection.Down:
                if (_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne) return;
                selection = 4;
                break;
        }

        /* Check de doble seleccion */
        bool exist = false;

        // Refuses a slot that any pad currently controls. Pad 1's entry may point at an IA slot it
        // is seating.
        for (int i = 0; i < _padNumberToPlayer.Length; i++)
        {
            if (selection == _padNumberToPlayer[i])
            {
                exist = true;
                break;
            }
        }

        if (exist) return;

        /* Si la slot es Dificultad de la IA */
        if (padControllerNumber == 1 && IsSlotSelectingIADifficulty(selection - 1))
        {
            return;
        }

        /* Si la primer slot esta disponible y se trata de una seleccion distintas a la primera
           Obligo al usuario a usar la primer slot
          */
        bool firstSlotAvaillable = false;
        // Counts the free slots among the first numberOfPlayers. When exactly one is left and pad
        // 1 has not joined as a human, other pads are refused so that slot stays for pad 1. For
        // example, with four slots, pads 2 and 3 plus one IA seated and pad 1 not joined, pad 4's
        // arrow is ignored.
        int count = 0;

        for (int i = 0; i < _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            if (_joinElements[i].activeSelf)
            {
                count++;
            }
        }

        if (count == 1)
        {
            firstSlotAvaillable = true;
        }

        if (padControllerNumber != 1)
        {
            if (firstSlotAvaillable && _hasPadSelectedPlayerSlot[0] == false) return;
        }

        // Pad 1 cannot re-enter a slot it already filled, such as one of its earlier IA slots.
        if (_player1SlotSelections.Contains(selection)) return;

        //Ocupo el slot
        _hasPadSelectedPlayerSlot[padControllerNumber - 1] = true;
        _padNumberToPlayer[padControllerNumber - 1] = selection;

        // In a local game, outside a deselect, this reads back the slot just mapped to the pad.
        int player = GetPlayerNumberFromPad(padControllerNumber, false);

        PlayersState[player - 1] = CharSelectStates.SelectingHero;

        if (padControllerNumber == 1)
        {
            // Pad 1's human slot is pushed too, so pad 1's deselects unwind it together with its
            // IA slots in reverse order.
            _player1SlotSelections.Push(player);
        }

        SlotSelected(player);

        if (padControllerNumber == 1)
        {
            IsPlayerOneSelectingIA = false;
        }

        DisableAddIA();

        // The label and the record both get the localized name for the slot. For example, slot 3
        // uses the key "Play/Player3".
        string playerString = "Play/Player" + selection.ToString();
        _gameNetworkManager.CurrentHeroSelections[selection - 1].playerName = ScriptLocalization.Get(playerString);
        _playerUserNames[selection - 1].text = ScriptLocalization.Get(playerString);

        // Shows the first hero's model for the new slot, which matches its cursor starting at 0.
        ShowHighlightedModel(0, player, false);
    }

    void SlotSelected(int player)
    {
        // Swaps the slot's join prompt for its top info and grid mark. Callers set the state and
        // the pad mapping themselves.
        _joinElements[player - 1].SetActive(false);

        _playerTopInfoTransforms[player - 1].gameObject.SetActive(true);
        _playerMark[player - 1].SetActive(true);
    }

    int GetNextSlotFree()
    {
        // Returns the 1-based number of the first slot still showing its join prompt, or 0 when no
        // prompt is active (-1 + 1). If that first free slot is the last one and pad 1 has not
        // joined as a human, it also returns 0 to keep the slot for pad 1. For example, with two
        // slots and slot 1 taken, 2 equals the player count, so the result is 0 unless pad 1 holds
        // a slot.
        int slotFree = -1;

        for (int i = 0; i < _joinElements.Length; i++)
        {
            if (_joinElements[i].activeSelf)
            {
                slotFree = i;
                break;
            }
        }

        int slotOffset = slotFree + 1;

        if (slotOffset == _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers && _hasPadSelectedPlayerSlot[0] == false)
        {
            slotOffset = 0;
        }

        return slotOffset;
    }

    void DisableAddIA()
    {
        for (int i = 0; i < _addIAElements.Length; i++)
        {
            _addIAElements[i].SetActive(false);
        }
    }

    void RefreshAddIA()
    {
        // Only local games offer IA slots, and none are offered while pad 1 is already seating
        // one.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.Local || IsPlayerOneSelectingIA == true)
        {
            return;
        }

        DisableAddIA();

        _nextIAslot = GetNextSlotFree();

        // 0 means no slot may take an IA player, so no button shows. Otherwise the button at index
        // slot minus one appears.
        if (_nextIAslot != 0)
        {
            _addIAElements[_nextIAslot - 1].SetActive(true);
        }
    }

    public void AddIAPressed()
    {
        // Seats an IA player for pad 1 in the next free slot. It relies on the button being
        // visible only when GetNextSlotFree is nonzero, as RefreshAddIA ensures, because the slot
        // number minus one is used as an index.
        _nextIAslot = GetNextSlotFree();

        // Pad 1's mapping points at the IA slot, but its human flag is not set. Slots pad 1 filled
        // before stay on the stack for later deselects.
        _padNumberToPlayer[0] = _nextIAslot;

        PlayersState[_nextIAslot - 1] = CharSelectStates.SelectingHero;

        SlotSelected(_nextIAslot);

        // Blocks pad 1's join arrows and RefreshAddIA until FirstPadLocalGamesPick or a deselect
        // clears the flag.
        IsPlayerOneSelectingIA = true;

        DisableAddIA();

        _player1SlotSelections.Push(_nextIAslot);

        _playerUserNames[_nextIAslot - 1].text = ScriptLocalization.Play.IA;
        _gameNetworkManager.CurrentHeroSelections[_nextIAslot - 1].playerName = ScriptLocalization.Play.IA;

        ShowHighlightedModel(0, _nextIAslot, false);
    }

    public void SetIADifficulty(int playerNumber, HeroController.EntityTypes controllingEntity)
    {
        // Finishes an IA slot. It stores the chosen entity, locks the slot and closes the panel,
        // then does the ready badge, sound and onPickHero that PickCharacter held back.
        _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].ControllingEntity = controllingEntity;
        PlayersState[playerNumber - 1] = CharSelectStates.HeroLocked;
        IADifficultySelectionPanelBehaviour(playerNumber - 1, false);

        // When every slot in the room has a selection and the phase is not already ending, the
        // window is told that the pick phase is over.
        if (charSelectionWindow.CharSelPicks.GetNumSelections() == charSelectionWindow.CharSelPicks.GetRoomSize() &&
            IsCharacterSelectionEnding == false)
        {
            charSelectionWindow.LocalPhasePickEnded();
        }

        _soundManager.PlayOneShotSound(SoundManager.SoundType.MenuSelectPlayer);

        UnityEventHelper.InvokeIfNotNull<int, int>(GameAction.onPickHero, playerNumber - 1,
            _gameNetworkManager.CurrentHeroSelections[playerNumber - 1].numberCharacter);
        _readyArray[playerNumber - 1].SetActive(true);
        RefreshAddIA();
    }

    void CloseIASelector(int playerNumber)
    {
        // Frees the slot as pad 1 would, then drops the most recent entry from pad 1's stack.
        CleanLocalSelection(playerNumber, 1);

        //Elimino de los slot que selecciono el jugador 1
        _player1SlotSelections.Pop();
    }

    public bool IsSlotSelectingIADifficulty(int player)
    {
        // player is 0-based here, unlike most methods in this class that take a player number.
        return PlayersState[player] == CharSelectStates.SelectingIADifficulty;
    }

    public int GetPlayerNumberFromPad(int padIndex, bool isFromDeselect = false)
    {
        // Game types not listed below, such as None, leave the result at -1.
        int player = -1;

        switch (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
        {
            case Match.Settings.GameType.Local:
                // A deselect from pad 1 pops its most recent slot and remaps pad 1 to it, so
                // repeated deselects release pad 1's slots newest first. With an empty stack, or
                // for any other call, the plain pad mapping is returned.
                if (padIndex == 1 && isFromDeselect == true && _player1SlotSelections.Count > 0)
                {
                    player = _player1SlotSelections.Pop();
                    _padNumberToPlayer[padIndex - 1] = player;
                }
                else
                {
                    player = _padNumberToPlayer[padIndex - 1];
                }

                break;
            case Match.Settings.GameType.OnlineRanked:
                player = _gameNetworkManager.GetPlayerNumber();
                break;
            case Match.Settings.GameType.OnlineFriendly:
                player = _gameNetworkManager.GetPlayerNumber();
                break;
            case Match.Settings.GameType.IARanked:
                // In IARanked the pad number is the slot number.
                player = padIndex;
                break;
        }

        return player;
    }

    int GetPlayerTeam(int player)
    {
        int numberOfPlayers = _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers;

        // The lower half of the slots is team 1 and the upper half is team 2, using integer
        // division. With 4 players, slots 1 and 2 give team 1 and slots 3 and 4 give team 2. With
        // 2 players, slot 1 gives team 1 and slot 2 gives team 2.
        int playerTeam = player <= numberOfPlayers / 2 ? 1 : 2;

        return playerTeam;
    }

    public void SetOtherTeamPlayerReady(int playerNumber, bool value)
    {
        // Calls SetActive only when the badge's state differs, so repeated calls with the same
        // value change nothing.
        if (_readyArray[playerNumber - 1].activeSelf != value)
        {
            _readyArray[playerNumber - 1].SetActive(value);
        }
    }

    public void StandardInitialize(GameNetworkManager GameNetworkManager, PlayCharacterSelectionWindow characterSelectionWindow, SoundManager soundManager)
    {
        // One-time wiring that must run before CurrentGameInitialize and the first Update, since
        // both read _gameNetworkManager. It caches and hides the top info objects and the marks,
        // and creates pad 1's slot stack.
        _characterNameArray = new string[8];

        playerTopInfoGameObjects = new GameObject[_playerTopInfoTransforms.Length];
        for (int i = 0; i < _playerTopInfoTransforms.Length; i++)
        {
            playerTopInfoGameObjects[i] = _playerTopInfoTransforms[i].gameObject;
            playerTopInfoGameObjects[i].SetActive(false);
        }

        // Six layout positions: two for OneVsOne and four for the four-slot layout, matching
        // _numPlayerOffset.
        prevSelectedHeroNumber = new int[6];

        // Eight hero names, matching the 0..7 range used by ModifyNewHeroIndex.
        for (int i = 0; i < 8; i++)
        {
            _characterNameArray[i] = HeroNames.GetHeroByIndex(i).ToString();
        }

        _playerMarkTransform = new RectTransform[_playerMark.Length];
        _playerMarkOffset = new Vector2[_playerMark.Length];
        for (int i = 0; i < _playerMark.Length; i++)
        {
            _playerMarkTransform[i] = _playerMark[i].GetComponent<RectTransform>();
            _playerMark[i].SetActive(false);
        }

        _player1SlotSelections = new Stack<int>();

        _gameNetworkManager = GameNetworkManager;
        charSelectionWindow = characterSelectionWindow;
        _soundManager = soundManager;
        _initialized = true;
    }

    public void CurrentGameInitialize(float characterSelectionTime)
    {
        // Order matters. The arrays and the local CurrentHeroSelections must exist before
        // InitializeGameInfo writes names, and _numPlayerOffset must be set before
        // InitializeModels indexes prevSelectedHeroNumber.
        InitializeSelectionArrays();
        InitializeTimer(characterSelectionTime);
        InitializeGameInfo();
        InitializeModels();
        InitializePlayerMarks();
    }

    void InitializeTimer(float characterSelectionTime)
    {
        _whiteTimerColor = new Color(1, 1, 1, 1);
        _redTimerColor = new Color(0.721f, 0, 0, 1);
        IsCharacterSelectionStarted = false;

        // Only OnlineRanked and IARanked are timed. Update returns early for Local and
        // OnlineFriendly to match.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
            _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
        {
            EnableSelectionTimer(characterSelectionTime);
        }
        else
        {
            DisableSelectionTimer();
        }

        // Ending is cleared so a new round counts down again after an earlier TimePhasePickEnded.
        IsCharacterSelectionStarted = true;
        IsCharacterSelectionEnding = false;
    }

    void InitializeSelectionArrays()
    {
        // Local games rebuild the selection records to the player count. Records for other game
        // types are kept as they are.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
        {
            _gameNetworkManager.CurrentHeroSelections = new GameNetworkManager.HeroSelection[
                _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];
        }

        PlayersState = new CharSelectStates[_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

        for (int i = 0; i < PlayersState.Length; i++)
        {
            PlayersState[i] = _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local
                ? CharSelectStates.SelectingSlot : CharSelectStates.SelectingHero;
        }

        _hasPadSelectedPlayerSlot = new bool[_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

        for (int i = 0; i < _hasPadSelectedPlayerSlot.Length; i++)
        {
            _hasPadSelectedPlayerSlot[i] = false;
        }

        _padNumberToPlayer = new int[_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

        for (int i = 0; i < _padNumberToPlayer.Length; i++)
        {
            _padNumberToPlayer[i] = -1;
        }

        // Picks which half of the position and model tables this match uses.
        _numPlayerOffset = _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne ? 0 : 2;

        // Every hero button is shown again at the start of a round.
        _characterListParent.gameObject.SetActive(true);
        int childCount = _characterListParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            _characterListParent.GetChild(i).gameObject.SetActive(true);
        }

        // New cursors start at 0, the first hero.
        currentPlayersHeroIndex = new int[_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];
    }

    void InitializeGameInfo()
    {
        // Arena values other than 1 and 2 leave the label unchanged.
        if (_gameNetworkManager.CurrentGlobalSelection.arena == 1)
        {
            _arenaSelectedName.text = ScriptLocalization.Play.Divine;
        }
        else if (_gameNetworkManager.CurrentGlobalSelection.arena == 2)
        {
            _arenaSelectedName.text = ScriptLocalization.Play.Volcano;
        }

        for (int i = 0; i < playerTopInfoGameObjects.Length; i++)
        {
            if (playerTopInfoGameObjects[i].activeSelf)
            {
                playerTopInfoGameObjects[i].SetActive(false);
            }
        }

        for (int i = 0; i < _readyArray.Length; i++)
        {
            if (_readyArray[i].activeSelf)
            {
                _readyArray[i].SetActive(false);
            }
        }

        for (int i = 0; i < _addIAElements.Length; i++)
        {
            _addIAElements[i].SetActive(false);
        }

        for (int i = 0; i < _joinElements.Length; i++)
        {
            _joinElements[i].SetActive(false);
        }

        // Locally, every slot starts open: join prompts are shown, the add-IA button sits on slot
        // 1, and pad 1's stack is emptied.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
        {
            _nextIAslot = 1;
            _addIAElements[0].SetActive(true);
            _player1SlotSelections.Clear();

            for (int i = 0; i < _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                _joinElements[i].SetActive(true);
            }
        }

        // OneVsOne places slots 1 and 2 with position entries 0 and 1. The four-slot layout places
        // slots 1 to 4 with entries 2 to 5, using j as the slot index. Online and IARanked show
        // every top info block at once, since no joining happens there.
        if (_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
        {
            for (int i = 0; i < 2; i++)
            {
                if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
                    _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly ||
                    _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
                {
                    playerTopInfoGameObjects[i].gameObject.SetActive(true);
                }

                _playerTopInfoTransforms[i].anchoredPosition = topInfoPositions[i];
                _slotSelectionArray[i].anchoredPosition = middleInfoPositions[i];
                // Each IA difficulty selector is placed over its slot panel.
                _IADropdownSelector[i].anchoredPosition = _slotSelectionArray[i].anchoredPosition;
            }
        }
        else
        {
            int j = 0;
            for (int i = 2; i < 6; i++)
            {
                if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
                    _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly ||
                    _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
                {
                    playerTopInfoGameObjects[j].gameObject.SetActive(true);
                }

                _playerTopInfoTransforms[j].anchoredPosition = topInfoPositions[i];
                _slotSelectionArray[j].anchoredPosition = middleInfoPositions[i];
                _IADropdownSelector[j].anchoredPosition = _slotSelectionArray[j].anchoredPosition;

                j++;
            }
        }

        // All slot panels are hidden first, and then local games show one per player below.
        for (int i = 0; i < _slotSelectionArray.Length; i++)
        {
            _slotSelectionArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            // Every slot's hero label starts at the first grid entry.
            _selectedHeroNameText[i].text = ButtonName.FirstCharacterOnGrid;

            if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
            {
                _slotSelectionArray[i].gameObject.SetActive(true);

                string playerString = "Play/Player" + (i + 1).ToString();
                _gameNetworkManager.CurrentHeroSelections[i].playerName = ScriptLocalization.Get(playerString);
            }
        }

        // SetPlayerInfo takes a 0-based slot. Outside local games, the names are whatever the
        // records already hold.
        for (int i = 0; i < _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            SetPlayerInfo(_gameNetworkManager.CurrentHeroSelections[i].playerName, i);
        }
    }

    void InitializeModels()
    {
        // Local games use offline skins, so that event fires before any model is shown.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local)
        {
            UnityEventHelper.InvokeIfNotNull(GameAction.onInitializeOfflineSkins);
        }
        
        // Me fijo que personajes estan seleccionados y coloco la máscara en el personaje default

        for (int i = 0; i < _gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            // Locally, no model is enabled here; it appears when the slot is joined. In the other
            // listed modes, only the local player's and teammates' models show, and opponents'
            // hero labels are blanked.
            bool activateDefaultCharacterModel = false;
            if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly ||
                _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
                _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
            {
                // Si el jugador es mi compañero o soy yo
                if (_gameNetworkManager.IsPlayerMyTeamMate(i + 1) || i == _gameNetworkManager.GetPlayerNumber() - 1)
                {
                    activateDefaultCharacterModel = true;
                }
                else
                {
                    _selectedHeroNameText[i].text = string.Empty;
                }
            }

            if (activateDefaultCharacterModel)
            {
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableHeroModelCharSelect,
                    i + _numPlayerOffset, 0, false);
            }

            // Each layout position in use starts at hero 0, so the first hover compares against
            // the model shown or assumed at the start.
            prevSelectedHeroNumber[i + _numPlayerOffset] = 0;
        }
    }

    void InitializePlayerMarks()
    {
        // Single mode colors two slots and places their marks 35 units either side of centre.
        if (_gameNetworkManager.GameSettings.GameNetworkSettings.singleMode == true)
        {
            playerMarkBg[0].color = redColor;
            playerJoinArrowBg[0].color = redColor;
            playerMarkBgTop[0].color = redColor;
            playerMarkBg[1].color = blueColor;
            playerJoinArrowBg[1].color = blueColor;
            playerMarkBgTop[1].color = blueColor;

            _playerMarkOffset[0] = new Vector2(-35, 155);
            _playerMarkOffset[1] = new Vector2(35, 155);
        }
        else
        {
            playerMarkBg[0].color = redColor;
            playerJoinArrowBg[0].color = redColor;
            playerMarkBgTop[0].color = redColor;

            playerMarkBg[1].color = orangeColor;
            playerJoinArrowBg[1].color = orangeColor;
            playerMarkBgTop[1].color = orangeColor;

            playerMarkBg[2].color = blueColor;
            playerJoinArrowBg[2].color = blueColor;
            playerMarkBgTop[2].color = blueColor;

            playerMarkBg[3].color = greenColor;
            playerJoinArrowBg[3].color = greenColor;
            playerMarkBgTop[3].color = greenColor;

            // Four marks sit 40 units apart at the same height, so up to four can share one hero
            // button.
            _playerMarkOffset[0] = new Vector2(-60, 155);
            _playerMarkOffset[1] = new Vector2(-20, 155);
            _playerMarkOffset[2] = new Vector2(20, 155);
            _playerMarkOffset[3] = new Vector2(60, 155);
        }

        // SetParent keeps the world transform by default, so the local scale and offset are reset
        // under the first hero. Every mark is then hidden and reshown per mode below.
        for (int i = 0; i < _playerMark.Length; i++)
        {
            _playerMarkTransform[i].SetParent(_heroesTransforms[0]);
            _playerMarkTransform[i].localScale = Vector3.one;
            _playerMarkTransform[i].anchoredPosition = _playerMarkOffset[i];

            _playerMark[i].SetActive(false);
        }

        // Local games leave every mark hidden until a slot is joined.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
        {
            // IARanked shows slot 1's mark, and slot 2's mark as well outside single mode.
            EnablePlayerMark(_playerMark[0], _playerMarkTransform[0], _playerMarkOffset[0], 0);

            if (_gameNetworkManager.GameSettings.GameNetworkSettings.singleMode == false)
            {
                EnablePlayerMark(_playerMark[1], _playerMarkTransform[1], _playerMarkOffset[1], 0);
            }
        }
        else if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly || _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked)
        {
            // An online two-slot match shows only the local player's mark and uses the narrower
            // name layout.
            if (_gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne)
            {
                if (_gameNetworkManager.GetPlayerNumber() == 1)
                {
                    EnablePlayerMark(_playerMark[0], _playerMarkTransform[0], _playerMarkOffset[0], 0);
                    _playerMark[1].SetActive(false);
                }
                else
                {
                    EnablePlayerMark(_playerMark[1], _playerMarkTransform[1], _playerMarkOffset[1], 0);
                    _playerMark[0].SetActive(false);
                }

                _heroNameLayout.sizeDelta = new Vector2(TWOPLAYERS_LAYOUT_WIDTH, 100);
            }
            else
            {
                // An online four-slot match shows the two marks of the local player's team and
                // hides the other team's marks.
                if (_gameNetworkManager.GetTeam(_gameNetworkManager.GetPlayerNumber()) == 1)
                {
                    EnablePlayerMark(_playerMark[0], _playerMarkTransform[0], _playerMarkOffset[0], 0);
                    EnablePlayerMark(_playerMark[1], _playerMarkTransform[1], _playerMarkOffset[1], 0);
                    _playerMark[2].SetActive(false);
                    _playerMark[3].SetActive(false);
                }
                else
                {
                    EnablePlayerMark(_playerMark[2], _playerMarkTransform[2], _playerMarkOffset[2], 0);
                    EnablePlayerMark(_playerMark[3], _playerMarkTransform[3], _playerMarkOffset[3], 0);
                    _playerMark[0].SetActive(false);
                    _playerMark[1].SetActive(false);
                }

                _heroNameLayout.sizeDelta = new Vector2(FOURPLAYERS_LAYOUT_WIDTH, 100);
            }
        }
    }

    void EnablePlayerMark(GameObject markGameObject, RectTransform markTransform, Vector2 markPosition, int heroIndex)
    {
        // Reparents the mark to the chosen hero button, resets its scale and offset, then shows
        // it.
        markTransform.SetParent(_heroesTransforms[heroIndex]);
        markTransform.localScale = Vector3.one;
        markTransform.anchoredPosition = markPosition;
        markGameObject.SetActive(true);
    }

    public void SetPlayerInfo(string playerName, int playerNumber)
    {
        // playerNumber is 0-based here. The name passes through SaveData.GetCleanUserName before
        // it is shown.
        _playerUserNames[playerNumber].text = SaveData.GetCleanUserName(playerName);
    }

    private void Update()
    {
        // Only timed modes tick. Local and OnlineFriendly return at once.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local ||
            _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly)
        {
            return;
        }

        if (IsCharacterSelectionEnding || !IsCharacterSelectionStarted) return;

        // Counts down by frame time, clamps to 0..45 and shows whole seconds with two digits; for
        // example, 9.6 is shown as "09". Once the time reaches 0, every later frame calls
        // LocalPhasePickEnded until IsCharacterSelectionEnding is set.
        if (_currentTime > 0)
        {
            _currentTime -= Time.deltaTime;
            if (_currentTime < 0)
            {
                _currentTime = 0;
            }

            _currentTime = Mathf.Clamp(_currentTime, 0, 45);
            _timerText.text = Mathf.Floor((_currentTime) % 60).ToString("00");
        }
        else
        {
            charSelectionWindow.LocalPhasePickEnded();
        }
    }
}

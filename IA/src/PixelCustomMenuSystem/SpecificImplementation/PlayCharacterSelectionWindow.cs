/*
 * Drives the character selection window: it binds pad, mouse and button input to selection
 * handlers and routes picks, highlights and deselects either to the local managers or to the
 * network layer, depending on the current game type. Show must run before any input arrives,
 * because it sets the flow state and the subscriptions that every handler depends on. In IARanked
 * games, timed coroutines stand in for the AI players and drive the same highlight and press
 * handlers a human uses. LocalPhasePickEnded closes the pick phase once every slot has picked. The
 * leave path goes through a confirmation popup and ends in Back, which cleans up the network, the
 * coroutines and the game type.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    /// <summary>
    /// Window controller for character selection. It relies on the subscribedEvents lists,
    /// blockedWindow and currentElement from GenericWindowController, and expects
    /// CharacterSelectionManager and CharacterSelectionNetwork components on the same GameObject.
    /// </summary>
    public class PlayCharacterSelectionWindow : GenericWindowController
    {
        #region serialized references
        /// <summary>
        /// Filled by GetComponent in Awake and hidden from the Inspector. Its PlayersState array is
        /// indexed by player number minus one, so player numbers here are 1-based.
        /// </summary>
        [HideInInspector] public CharacterSelectionManager CharSelManager;
        /// <summary>
        /// Created fresh in Awake rather than fetched as a component. It holds the pick table that
        /// Local and IARanked games check and fill.
        /// </summary>
        [HideInInspector] public CharacterSelectionPicks CharSelPicks;
        /// <summary>
        /// Used instead of the local pick table in OnlineRanked and OnlineFriendly games. It also
        /// receives the final picks and the start signal in LocalPhasePickEnded.
        /// </summary>
        [HideInInspector] public CharacterSelectionNetwork CharSelNetwork;
        /// <summary>
        /// Any hero button press confirms pad 1's current highlight. Mouse hovering over a hero
        /// sets that highlight first.
        /// </summary>
        [SerializeField] private VisualElementController[] heroButtons;
        /// <summary>
        /// Show reads exactly four entries, one per arrow direction 0 to 3, all sent as pad 1.
        /// </summary>
        [SerializeField] private VisualElementController[] joinElementsBtns;
        /// <summary>
        /// Every entry is bound to AddIAPressed, so the button count here is free.
        /// </summary>
        [SerializeField] private VisualElementController[] addIAButtons;
        /// <summary>
        /// Show reads sixteen entries, grouped four per player slot in the order Easy, Medium,
        /// Hard, Infernal. The element for slot p and level k (both starting at 0) sits at p*4+k;
        /// for example, entry 6 is player 2, Hard.
        /// </summary>
        [SerializeField] private VisualElementController[] difficultyIAButtons;
        /// <summary>
        /// Its press is treated like a back press from pad 1.
        /// </summary>
        [SerializeField] private VisualElementController backButtonRef;

        /// <summary>
        /// Back calls Back(false) on this manager to leave the character selection window.
        /// </summary>
        [SerializeField] public UIManager menuUIManager;        
        #endregion

        /// <summary>
        /// Cached singleton, read in Awake before any handler runs.
        /// </summary>
        private GameNetworkManager gameNetworkManager;

        /// <summary>
        /// Set by InitializeCharacterSelectionTime and read only in Show. The caller must set it
        /// before Show for the value to reach CurrentGameInitialize.
        /// </summary>
        private float characterSelectionOnlineTime;
        /// <summary>
        /// Rebuilt on every Show and wraps OnMouseEnter for the parameterised mouseEnter event.
        /// </summary>
        private UnityAction<object> onMouseInputAction;
        /// <summary>
        /// Guard for Back. It is reset to false in Show and set to true only in
        /// LeaveCharacterSelection, so a Back call that does not come through the leave path does
        /// nothing.
        /// </summary>
        private bool backByCharacterSelectionLogic;

        /// <summary>
        /// Picks how many steps each fake AI player moves before pressing, via Next(0, 8), giving 0
        /// to 7.
        /// </summary>
        System.Random randomSelection;
        /// <summary>
        /// Supplies the random part of every delay in FakeIASelections.
        /// </summary>
        System.Random randomTimeNextHover;
        /// <summary>
        /// Decides whether a fake AI player steps back after a forward move.
        /// </summary>
        System.Random randomGoBack;

        /// <summary>
        /// Handles for the fake AI coroutines. It stays null outside IARanked games, and Back stops
        /// every non-null entry.
        /// </summary>
        Coroutine[] fakeSelectionCoroutines;

        #region standard methods
        /// <summary>
        /// Resolves the sibling components and the pick table, then hands the network manager, this
        /// window and the sound manager to the selection managers. This runs before any Show, so
        /// the handlers can rely on those references.
        /// </summary>
        private void Awake()
        {
            CharSelManager = GetComponent<CharacterSelectionManager>();
            CharSelNetwork = GetComponent<CharacterSelectionNetwork>();
            CharSelPicks = new CharacterSelectionPicks();

            gameNetworkManager = GameNetworkManager.Instance;
            SoundManager soundManager = SoundManager.Instance;
            CharSelManager.StandardInitialize(gameNetworkManager, this, soundManager);
            CharSelNetwork.Initialize(gameNetworkManager, this);
        }

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            // Runs after base.Show, with the time passed earlier to
            // InitializeCharacterSelectionTime.
            CharSelManager.CurrentGameInitialize(characterSelectionOnlineTime);
            backByCharacterSelectionLogic = false;

            // PlayerCanDoActions and OnBackPressEvent reject input unless the flow state equals
            // this value.
            gameNetworkManager.FlowManager.currentFlowState = FlowManager.FlowState.CharacterSelection;

            UnityEventHelper.InvokeIfNotNull(GameAction.onDisablePersistentElements);

            // The local pick table is sized only offline. In online games, picks are sent through
            // CharSelNetwork instead of this table.
            if(!gameNetworkManager.GameSettings.isOnline)
            {
                CharSelPicks.InitializeCharacterSelection(gameNetworkManager.CurrentGlobalSelection.numberOfPlayers);
            }

            // Switches the camera to view 1. Hide switches it back to 0.
            UnityEventHelper.InvokeIfNotNull(GameAction.onChangeCamera, 1);

            #region Subscribed events
            //Standard behaviour
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(-1, 1, true); }, InputAction.onController1LeftEvent);
            // Controller 1 left and right step the highlight by one hero. Back and the default
            // action go to the shared handlers as pad 1.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(1, 1, true); }, InputAction.onController1RightEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnBackPressEvent(1); }, InputAction.onController1Back);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnPressEvent(1); }, InputAction.onController1DefaultAction);
            // The on-screen back button follows the same path as controller 1's back input.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnBackPressEvent(1); }, backButtonRef.onPressEvent);

            //Mouse:
            onMouseInputAction = new UnityAction<object>(OnMouseEnter);
            // Mouse enter passes the hovered element as an object. OnMouseEnter turns it into an
            // absolute hero index.
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, new UnityAction<object>[] { onMouseInputAction }, new UnityEvent<object>[] { InputAction.mouseEnter });

            //Controllers
            switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
            {
                case Match.Settings.GameType.Local:
                    // Only Local games bind controllers 2 to 4. Each controller's four
                    // SelectedPlayer inputs forward arrow directions 0 to 3 along with that
                    // controller's pad number. Left, right, action and back for those pads are
                    // bound further down in this same case.
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 0); }, InputAction.onController1SelectedPlayer1);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 1); }, InputAction.onController1SelectedPlayer2);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 2); }, InputAction.onController1SelectedPlayer3);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 3); }, InputAction.onController1SelectedPlayer4);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(2, 0); }, InputAction.onController2SelectedPlayer1);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(2, 1); }, InputAction.onController2SelectedPlayer2);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(2, 2); }, InputAction.onController2SelectedPlayer3);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(2, 3); }, InputAction.onController2SelectedPlayer4);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(3, 0); }, InputAction.onController3SelectedPlayer1);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(3, 1); }, InputAction.onController3SelectedPlayer2);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(3, 2); }, InputAction.onController3SelectedPlayer3);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(3, 3); }, InputAction.onController3SelectedPlayer4);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(4, 0); }, InputAction.onController4SelectedPlayer1);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(4, 1); }, InputAction.onController4SelectedPlayer2);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(4, 2); }, InputAction.onController4SelectedPlayer3);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(4, 3); }, InputAction.onController4SelectedPlayer4);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(-1, 2, true); }, InputAction.onController2LeftEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(1, 2, true); }, InputAction.onController2RightEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnPressEvent(2); }, InputAction.onController2DefaultAction);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnBackPressEvent(2); }, InputAction.onController2Back);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(-1, 3, true); }, InputAction.onController3LeftEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(1, 3, true); }, InputAction.onController3RightEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnPressEvent(3); }, InputAction.onController3DefaultAction);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnBackPressEvent(3); }, InputAction.onController3Back);

                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(-1, 4, true); }, InputAction.onController4LeftEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHighlightEvent(1, 4, true); }, InputAction.onController4RightEvent);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnPressEvent(4); }, InputAction.onController4DefaultAction);
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnBackPressEvent(4); }, InputAction.onController4Back);
                    break;
            }

            //Buttons
            if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.Local)
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 0); }, InputAction.onController1SelectedPlayer1);

            // Outside Local games, the line above binds only controller 1's first arrow. The join
            // buttons always send directions 0 to 3 as pad 1, in every game type.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 0); }, joinElementsBtns[0].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 1); }, joinElementsBtns[1].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 2); }, joinElementsBtns[2].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ReceivedArrowEvent(1, 3); }, joinElementsBtns[3].onPressEvent);

            foreach (VisualElementController controller in heroButtons) {   
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnPressEvent(1); }, controller.onPressEvent);
            }
            foreach (VisualElementController controller in addIAButtons) {
                // The AddIAPressed handler checks blockedWindow itself before forwarding the
                // press.
                EventActionListHelper.AddAndBindToAction(subscribedEvents, AddIAPressed, controller.onPressEvent);
            }

            // Each difficulty button sends a fixed player slot and AI level to DifficultySelected.
            // The sixteen bindings below follow the same layout as the array.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(1, HeroController.EntityTypes.AIEasy); }, difficultyIAButtons[0].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(1, HeroController.EntityTypes.AIMedium); }, difficultyIAButtons[1].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(1, HeroController.EntityTypes.AIHard); }, difficultyIAButtons[2].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(1, HeroController.EntityTypes.AIInfernal); }, difficultyIAButtons[3].onPressEvent);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(2, HeroController.EntityTypes.AIEasy); }, difficultyIAButtons[4].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(2, HeroController.EntityTypes.AIMedium); }, difficultyIAButtons[5].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(2, HeroController.EntityTypes.AIHard); }, difficultyIAButtons[6].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(2, HeroController.EntityTypes.AIInfernal); }, difficultyIAButtons[7].onPressEvent);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(3, HeroController.EntityTypes.AIEasy); }, difficultyIAButtons[8].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(3, HeroController.EntityTypes.AIMedium); }, difficultyIAButtons[9].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(3, HeroController.EntityTypes.AIHard); }, difficultyIAButtons[10].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(3, HeroController.EntityTypes.AIInfernal); }, difficultyIAButtons[11].onPressEvent);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(4, HeroController.EntityTypes.AIEasy); }, difficultyIAButtons[12].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(4, HeroController.EntityTypes.AIMedium); }, difficultyIAButtons[13].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(4, HeroController.EntityTypes.AIHard); }, difficultyIAButtons[14].onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { DifficultySelected(4, HeroController.EntityTypes.AIInfernal); }, difficultyIAButtons[15].onPressEvent);
            #endregion

            #region UnityEvents
            // A character selection disconnection skips the confirmation popup and goes straight
            // into the leave path.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, new UnityAction(LeaveCharacterSelection), GameAction.onCharacterSelectionDisconnection);
            #endregion

            // All three generators are rebuilt on each Show from the current tick count, cast to
            // int.
            randomSelection = new System.Random((int)System.DateTime.Now.Ticks);
            randomTimeNextHover = new System.Random((int)System.DateTime.Now.Ticks);
            randomGoBack = new System.Random((int)System.DateTime.Now.Ticks);

            // Only IARanked games start the fake AI coroutines. Every other mode waits for real
            // input.
            if(gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
            {
                InitializeFakeIASelections();
            }
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);
            // Restores camera 0 after the base hide, undoing the switch made in Show.
            UnityEventHelper.InvokeIfNotNull(GameAction.onChangeCamera, 0);
        }

        /// <summary>
        /// Turns a hover over a hero button into an absolute highlight for pad 1. Elements whose
        /// name is not a hero are ignored. A lookup result of -2 is replaced by 7 before
        /// OnHighlightEvent is called with isHighlightFromPad false.
        /// </summary>
        private void OnMouseEnter(object data)
        {
            if (blockedWindow)
                return;

            VisualElementController transformElement = ObjectHelper.TransformToType<VisualElementController>(data);
            string localElement = transformElement.name;
            if (!HeroNames.IsTheStringAHero(localElement)) return;
            int selectionIndex = (int)HeroNames.GetSelectedHeroByName(localElement);
            if (selectionIndex == -2)
                selectionIndex = 7;
            OnHighlightEvent(selectionIndex, 1, false);
        }

        /// <summary>
        /// Forwards a join or arrow input unless the window is blocked. The second argument is cast
        /// to CharacterSelectionManager.ArrowDirection and passed along with the pad index.
        /// </summary>
        private void ReceivedArrowEvent(int padIndex, int playerNumber)
        {
            if (blockedWindow)
                return;

            CharSelManager.ReceiveArrowEvent((CharacterSelectionManager.ArrowDirection)playerNumber, padIndex);
        }

        /// <summary>
        /// Must be called before Show, because Show reads this value.
        /// </summary>
        public void InitializeCharacterSelectionTime(float time)
        {
            characterSelectionOnlineTime = time;
        }
        #endregion

        #region Control methods
        /// <summary>
        /// Any add-AI button press reaches the manager unless the window is blocked.
        /// </summary>
        private void AddIAPressed()
        {
            if (blockedWindow) return;
            CharSelManager.AddIAPressed();
        }

        /// <summary>
        /// The player slot and the AI level go straight to the manager. LocalPhasePickEnded waits
        /// while any slot is still choosing a difficulty.
        /// </summary>
        private void DifficultySelected(int playerNumber, HeroController.EntityTypes controllingEntity)
        {
            if (blockedWindow) return;
            CharSelManager.SetIADifficulty(playerNumber, controllingEntity);
        }

        /// <summary>
        /// Starts one coroutine for each player from 2 up to numberOfPlayers. The array is sized to
        /// numberOfPlayers but filled from index 0, so the last entry stays null. With 4 players,
        /// for example, players 2, 3 and 4 go into entries 0, 1 and 2, and entry 3 stays null.
        /// </summary>
        private void InitializeFakeIASelections()
        {
            fakeSelectionCoroutines = new Coroutine[gameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

            int index = 0;
            for (int i = 2; i <= gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                fakeSelectionCoroutines[index] = StartCoroutine(FakeIASelections(randomSelection.Next(0, 8), i));
                index++;
            }
        }

        /// <summary>
        /// Plays a fake AI browsing its heroes, then pressing. Each of the thresholds 0 to 6 that
        /// random exceeds adds one step right, so random equal to 3 gives three steps. After steps
        /// two to four, the AI steps back on a roll above 0.8; after steps five to seven, on a roll
        /// above 0.9. Each wait is 0.3 to 1.3 seconds. IAnumber is passed where the handlers expect
        /// a pad number.
        /// </summary>
        private IEnumerator FakeIASelections(int random, int IAnumber)
        {
            if(random > 0)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);
            }

            if (random > 1)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.8)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            if (random > 2)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.8)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            if (random > 3)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.8)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            if (random > 4)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.9)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            if (random > 5)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.9)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            if (random > 6)
            {
                yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                OnHighlightEvent(1, IAnumber);

                if (randomGoBack.NextDouble() > 0.9)
                {
                    yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.3));
                    OnHighlightEvent(-1, IAnumber);
                }
            }

            // A longer pause of 0.75 to 1.75 seconds comes before the first press.
            yield return new WaitForSeconds((float)(randomTimeNextHover.NextDouble() + 0.75));

            // Only IARanked gives a true result from OnPressEvent, and this coroutine runs only in
            // that mode. A failed pick leads to one step right and one more press, each after 0.25
            // seconds; the result of that second press is not checked.
            bool pickWasValid = OnPressEvent(IAnumber);
            if (pickWasValid) yield break;

            yield return new WaitForSeconds(0.25f);
            OnHighlightEvent(1, IAnumber);
            yield return new WaitForSeconds(0.25f);
            OnPressEvent(IAnumber);            
        }
        #endregion

        #region Input events
        /// <summary>
        /// Confirms the pad's currently highlighted hero. It returns true only when an IARanked
        /// pick succeeds. The Local branch and both online branches return false, and the online
        /// outcome arrives later from the network.
        /// </summary>
        private bool OnPressEvent(int padControllerNumber)
        {
            if (blockedWindow) return false;

            // Maps the pad to a player. PlayerCanDoActions returns false for -1 before
            // PlayersState is indexed.
            int localPlayerID = CharSelManager.GetPlayerNumberFromPad(padControllerNumber);
            if (!PlayerCanDoActions(localPlayerID))
                return false;

            bool pickSuccess = false;
            // The hero index comes from the manager's random-converted lookup, so the value sent
            // or stored may differ from the raw highlight index.
            int localChoice = CharSelManager.GetHeroIndexRandomConverted(localPlayerID);

            switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
            {
                case Match.Settings.GameType.Local:
                    // In Local games, a press counts only while the player is choosing a hero.
                    // Presses in any other state are ignored without an alert.
                    if (CharSelManager.PlayersState[localPlayerID - 1] == CharacterSelectionManager.CharSelectStates.SelectingHero)
                    {
                        if (CharSelPicks.PlayerPicks(localPlayerID - 1, localChoice))
                        {
                            CharSelManager.SelectCharacter(localChoice, localPlayerID, padControllerNumber);
                            // Once the number of picks equals the room size, the pick phase ends
                            // at once, inside this press.
                            if (CharSelPicks.GetNumSelections() == CharSelPicks.GetRoomSize())
                                LocalPhasePickEnded();
                            currentElement = null; //To enable again the standard auto selection if necessary.
                            AssignNullOrDisabledCurrentElement();
                        }
                        else
                        {
                            // The localised alert text has its [name] token replaced with the hero
                            // name for the rejected index.
                            UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.CharacterAlreadySelected.Replace("[name]", HeroNames.GetHeroByIndex(localChoice).ToString()), 1.5f));
                        }

                    }
                    break;

                case Match.Settings.GameType.IARanked:
                    // In IARanked games, the human player and the fake AIs share this pick table,
                    // so a hero already taken makes the pick fail.
                    pickSuccess = CharSelPicks.PlayerPicks(localPlayerID - 1, localChoice);
                    if (pickSuccess)
                    {
                        // Only the local player and teammates get the full SelectCharacter
                        // display. Opponents are only flagged as ready.
                        if (gameNetworkManager.IsPlayerMyTeamMate(localPlayerID) || localPlayerID == gameNetworkManager.GetPlayerNumber())
                        {
                            CharSelManager.SelectCharacter(localChoice, localPlayerID, padControllerNumber);
                        }
                        else
                        {
                            CharSelManager.SetOtherTeamPlayerReady(localPlayerID, true);
                        }
                    }
                    
                    
                    // The phase-end check runs whether or not this pick succeeded.
                    if (CharSelPicks.GetNumSelections() == CharSelPicks.GetRoomSize())
                        LocalPhasePickEnded();

                    return pickSuccess;

                case Match.Settings.GameType.OnlineRanked:
                    CharSelNetwork.SendCharacterPick(localChoice, localPlayerID);        
                    //The rest of the logic will be executed when the Network received the confirmation from the server.
                    return false;

                case Match.Settings.GameType.OnlineFriendly:
                    CharSelNetwork.SendCharacterPick(localChoice, localPlayerID);
                    //The rest of the logic will be executed when the Network received the confirmation from the server.
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Undoes a pick or opens the leave popup. It ignores input outside an active selection
        /// phase and while the phase is ending, matching the checks in PlayerCanDoActions.
        /// </summary>
        private void OnBackPressEvent(int padControllerNumber)
        {
            if (blockedWindow) return;
            if (gameNetworkManager.FlowManager.currentFlowState != FlowManager.FlowState.CharacterSelection || !CharSelManager.IsCharacterSelectionStarted
                || CharSelManager.IsCharacterSelectionEnding)
                return;

            // This call passes true as a second argument, which the press and highlight paths do
            // not. Here -1 means no player is tied to the pad.
            int localPlayerID = CharSelManager.GetPlayerNumberFromPad(padControllerNumber, true);

            // The hero name is computed before the switch. Only the online branches use it, for
            // the deselect message.
            int localChoice = CharSelManager.GetHeroIndexRandomConverted(localPlayerID);
            string localHeroUnpick = HeroNames.GetHeroByIndex(localChoice).ToString();

            switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
            {
                case Match.Settings.GameType.Local:
                    // A pad with a player releases that player's pick. A pad without one opens the
                    // leave popup, but only for pad 1.
                    if (localPlayerID != -1)
                    {
                        // The pick table entry is freed only if it was locked or the player had
                        // moved on to choosing an AI difficulty. The model hide and the manager
                        // deselect run in every state.
                        if (CharSelManager.PlayersState[localPlayerID - 1] == CharacterSelectionManager.CharSelectStates.HeroLocked || CharSelManager.PlayersState[localPlayerID - 1] == CharacterSelectionManager.CharSelectStates.SelectingIADifficulty)
                        {
                            CharSelPicks.PlayerDeselectPicks(localPlayerID - 1);
                        }
                        UnityEventHelper.InvokeIfNotNull(GameAction.onDisableHeroModelCharSelect, localPlayerID - 1, CharSelManager.GetHeroIndexOfButtons(localPlayerID), false);
                        CharSelManager.CurrentPlayerDeselect(localChoice, localPlayerID, padControllerNumber);
                    }
                    else if (padControllerNumber == 1)
                    {
                        //Go back to the main menu:
                        EnableLeaveCharSelectionPanel();
                    }
                    break;

                case Match.Settings.GameType.OnlineRanked:
                    // A locked hero is released through the server. Otherwise the back press asks
                    // to leave the selection.
                    if (CharSelManager.PlayersState[localPlayerID - 1] == CharacterSelectionManager.CharSelectStates.HeroLocked)
                    {
                        CharSelNetwork.SendDeselectPick(localHeroUnpick, localPlayerID);
                    }
                    else
                    {
                        EnableLeaveCharSelectionPanel();
                    }
                    break;

                case Match.Settings.GameType.OnlineFriendly:
                    if (CharSelManager.PlayersState[localPlayerID - 1] == CharacterSelectionManager.CharSelectStates.HeroLocked)
                    {
                        CharSelNetwork.SendDeselectPick(localHeroUnpick, localPlayerID);
                    }
                    else
                    {
                        EnableLeaveCharSelectionPanel();
                    }
                    break;

                // In IARanked games, back always asks to leave, because picks there cannot be
                // undone.
                case Match.Settings.GameType.IARanked:
                    EnableLeaveCharSelectionPanel();
                    break;
            }
        }

        /// <summary>
        /// Moves a player's highlight. With isHighlightFromPad true, the modifier is a relative
        /// step such as -1 or +1 applied by ModifyNewHeroIndex. With false, it is an absolute hero
        /// index stored via SetHeroIndex, which is how the mouse path sets it.
        /// </summary>
        private void OnHighlightEvent(int heroIndexModifier, int padControllerNumber, bool isHighlightFromPad = true)
        {
            if (blockedWindow) return;

            int localPlayerID = CharSelManager.GetPlayerNumberFromPad(padControllerNumber);
            if (!PlayerCanDoActions(localPlayerID))
                return;

            int selectionIndex = -1;

            // Highlights change only while the player is choosing a hero. Locked players and
            // players choosing a difficulty keep their current index.
            if (CharSelManager.PlayersState[localPlayerID - 1] != CharacterSelectionManager.CharSelectStates.SelectingHero)
                return;

            if (isHighlightFromPad)
            {
                selectionIndex = CharSelManager.ModifyNewHeroIndex(localPlayerID, heroIndexModifier);
            }
            else
            {
                selectionIndex = heroIndexModifier;
                CharSelManager.SetHeroIndex(localPlayerID, selectionIndex);
            }

            switch (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType)
            {
                case Match.Settings.GameType.Local:
                    CharSelManager.ManageCharacterChange(selectionIndex, localPlayerID, padControllerNumber);
                    break;

                case Match.Settings.GameType.IARanked:
                    // Opponents' highlights in IARanked games update the stored index but are not
                    // shown, so the fake AIs browse invisibly unless they are on the player's
                    // team.
                    if (gameNetworkManager.IsPlayerMyTeamMate(localPlayerID) || localPlayerID == gameNetworkManager.GetPlayerNumber())
                        CharSelManager.ManageCharacterChange(selectionIndex, localPlayerID, padControllerNumber);
                    break;

                case Match.Settings.GameType.OnlineRanked:
                    // Online games send the new index to the server instead of applying it
                    // locally.
                    CharSelNetwork.SendCharacterChange(selectionIndex, localPlayerID);
                    break;

                case Match.Settings.GameType.OnlineFriendly:
                    CharSelNetwork.SendCharacterChange(selectionIndex, localPlayerID);
                    break;
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Gate shared by press and highlight. It refuses player -1 before indexing, refuses input
        /// when the flow state is wrong, the phase has not started or the phase is ending, and
        /// refuses players who are locked or choosing a slot.
        /// </summary>
        private bool PlayerCanDoActions(int playerNumber)
        {
            //If any of this conditions is met -false-, the player is not allowed to modify values.
            bool playerCanDoActions = true;

            // Returning here is required, since PlayersState[-2] below would be out of range.
            if (playerNumber == -1)
                return false;

            if(gameNetworkManager.FlowManager.currentFlowState != FlowManager.FlowState.CharacterSelection || !CharSelManager.IsCharacterSelectionStarted || CharSelManager.IsCharacterSelectionEnding)
            {
                playerCanDoActions = false;
            }

            // This check indexes PlayersState even when the flow check has already refused, so
            // playerNumber must be a valid 1-based slot.
            if (CharSelManager.PlayersState[playerNumber - 1] == CharacterSelectionManager.CharSelectStates.HeroLocked ||
                    CharSelManager.PlayersState[playerNumber - 1] == CharacterSelectionManager.CharSelectStates.SelectingSlot)
            {
                playerCanDoActions = false;
            }

            return playerCanDoActions;
        }
        #endregion

        #region Leave character selection
        //Opens the menu for Leave chracter selection
        private void EnableLeaveCharSelectionPanel()
        {
            // Blocks the window while the confirmation popup is open. Accept leads to
            // LeaveCharacterSelection and Cancel to DisableLeaveCharSelectionPanel, which unblocks
            // it.
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, true);
            UnityEventHelper.InvokeIfNotNull(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(I2.Loc.ScriptLocalization.Popups.LeaveCharacterSelection, I2.Loc.ScriptLocalization.UIButtons.GeneralAccept, I2.Loc.ScriptLocalization.UIButtons.GeneralCancel,
               new UnityAction(LeaveCharacterSelection), new UnityAction(DisableLeaveCharSelectionPanel)));
        }

        private void LeaveCharacterSelection()
        {
            // The flag has to be set before Back, which ignores calls without it. The window is
            // unblocked before leaving so the next screen starts unblocked.
            backByCharacterSelectionLogic = true;
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, false);
            Back();
        }

        /// <summary>
        /// Does nothing unless the leave path set the flag. When it runs, it leaves any Photon room
        /// in online mode, stops the fake AI coroutines, raises the leave, persistent-elements and
        /// main-menu events, resets the game type to None, and steps the menu back.
        /// </summary>
        protected override void Back()
        {
            if (backByCharacterSelectionLogic)
            {
                //Clean network
                if (gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode && PhotonNetwork.inRoom)
                {
                    PhotonNetwork.LeaveRoom();
                }

                // Entries can be null, because InitializeFakeIASelections leaves the last entry
                // unfilled.
                if(fakeSelectionCoroutines != null)
                {
                    for(int i = 0; i < fakeSelectionCoroutines.Length; i++)
                    {
                        if(fakeSelectionCoroutines[i] != null)
                        {
                            StopCoroutine(fakeSelectionCoroutines[i]);
                        }
                    }
                }

                UnityEventHelper.InvokeIfNotNull(GameAction.onLeaveCharacterSelection);
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnablePersistentElements);
                UnityEventHelper.InvokeIfNotNull(GameAction.onMainMenuLoaded);
                // Resetting to None runs before menuUIManager.Back, so anything reacting to that
                // step sees no active game type.
                gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.None;
                menuUIManager.Back(false);
            }
        }

        /// <summary>
        /// Cancel on the leave popup only unblocks the window. The selection state is left
        /// unchanged.
        /// </summary>
        private void DisableLeaveCharSelectionPanel()
        {
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, false);
        }
        #endregion

        #region Other methods
        /// <summary>
        /// Call this function on the last ready event of the last player.
        /// </summary>
        public void LocalPhasePickEnded()
        {
            // Returns early while any slot is still choosing an AI difficulty, so the phase stays
            // open and this method has to be called again later. Otherwise it marks the phase as
            // ending, which blocks further input through PlayerCanDoActions and OnBackPressEvent.
            bool areIADifficultySelectionsStillValid = false;
            for(int i = 0; i < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                if(CharSelManager.IsSlotSelectingIADifficulty(i))
                {
                    areIADifficultySelectionsStillValid = true;
                    break;
                }
            }

            if (areIADifficultySelectionsStillValid)
            {
                return;                
            }

            CharSelManager.IsCharacterSelectionEnding = true;
            CharSelPicks.EndCharacterSelection();
            CharSelNetwork.PickPhaseEnded();
            // Final picks go to the network as hero names with 1-based player numbers; the pick at
            // index 0 is player 1.
            int[] characterPicks = CharSelPicks.GetPlayersSelections();

            for (int i = 0; i < characterPicks.Length; i++)
            {
                CharSelNetwork.ReceiveFinalPicks(HeroNames.GetHeroByIndex(characterPicks[i]).ToString(), i + 1);
            }

            if(gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
            {
                // The three thresholds are read from matchmaking settings and compared in order
                // against the first player's Elo.
                int easyEloDivision = gameNetworkManager.GameSettings.MatchmakingSettings.easyEloDifficulty;
                int mediumEloDivision = gameNetworkManager.GameSettings.MatchmakingSettings.mediumEloDifficulty;
                int hardEloDivision = gameNetworkManager.GameSettings.MatchmakingSettings.hardEloDifficulty;

                int texturePosition = 0;
                // The chain of comparisons sorts the first player's Elo into bands 1 to 4, and its
                // last branch catches everything above hard, so 0 is never kept. For example, with
                // easy 1000, medium 1400 and hard 1800, an Elo of 1500 fails the first two tests
                // and gives 3.
                if (gameNetworkManager.CurrentHeroSelections[0].currentElo <= easyEloDivision)
                {
                    texturePosition = 1;
                }
                else if(gameNetworkManager.CurrentHeroSelections[0].currentElo <= mediumEloDivision)
                {
                    texturePosition = 2;
                }
                else if (gameNetworkManager.CurrentHeroSelections[0].currentElo <= hardEloDivision)
                {
                    texturePosition = 3;
                }
                else if (gameNetworkManager.CurrentHeroSelections[0].currentElo > hardEloDivision)
                {
                    texturePosition = 4;
                }

                // Every player except the first gets the same band, cast to
                // HeroController.EntityTypes, as its controlling entity. This replaces any
                // difficulty chosen earlier.
                for (int i = 1; i < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
                {
                    gameNetworkManager.CurrentHeroSelections[i].ControllingEntity = (HeroController.EntityTypes)texturePosition;
                }
            }

            // The start signal goes out last, after the picks and the AI difficulty settings are
            // final.
            CharSelNetwork.StartGameSignal();
        }
        #endregion
    }
}

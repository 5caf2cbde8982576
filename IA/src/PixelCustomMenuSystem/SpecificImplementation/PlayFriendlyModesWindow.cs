/*
 * Drives the friendly-match window: four mode buttons are enabled or disabled from shared network
 * state, and pressing one writes an arena and team size into the shared game settings and starts
 * matchmaking. Show caches the GameNetworkManager singleton, runs CheckPhotonStatus once, binds
 * each button's press to OnPlayFriendlyModePressed with its index, and reruns CheckPhotonStatus on
 * party, connection and matchmaking events. The button order comes from OnPlayFriendlyModePressed:
 * 0 Divine 1v1, 1 Divine 2v2, 2 Volcano 1v1, 3 Volcano 2v2. modeButtons therefore needs at least
 * four entries in that order. Buttons are switched on only in the branches for a party leader with
 * two or four members.
 */
using UnityEngine;
using static Match;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class PlayFriendlyModesWindow : GenericWindowController
    {

        [SerializeField] VisualElementController[] modeButtons;

        private bool initialized = false;
        /// <summary>
        /// Cached on the first Show. Every other method reads it, so none of them may run before
        /// Show has been called once.
        /// </summary>
        private GameNetworkManager gameNetworkManager;


        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            if (!initialized)
            {
                gameNetworkManager = GameNetworkManager.Instance;

                initialized = true;
            }

            // Must come after the caching above, because CheckPhotonStatus dereferences
            // gameNetworkManager straight away.
            CheckPhotonStatus();

            for (int i = 0; i < modeButtons.Length; i++)
            {
                // All iterations of a for loop share one loop variable, so each lambda captures
                // its own copy. Without it, every button would pass 4, which matches no case in
                // OnPlayFriendlyModePressed.
                int tempVar = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnPlayFriendlyModePressed(tempVar),
                                                                              modeButtons[tempVar].onPressEvent);
            }

            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onPartySizeChanged);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onConnectedToMaster);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onNotConnectedToPhoton);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingStarted);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingCanceled);
        }

        /// <summary>
        /// Recomputes every button state in priority order. A blocking game type or a found match
        /// is checked first. Next come an active search, a lost Photon connection or a ping that
        /// SyncClock rejects. Party role and size come last. Each early return leaves all buttons
        /// Disabled.
        /// </summary>
        private void CheckPhotonStatus()
        {
            // OnlineRanked is the type the public-modes window writes when its search starts, so a
            // ranked session blocks friendly modes here. This mirrors that window's check for
            // OnlineFriendly.
            if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
                gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local ||
                gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.MatchFound)
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
                return; 
            }

            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching ||
                !PhotonNetwork.connected || 
                !SyncClock.Instance.IsMyPingAllowedToStartMatchmaking())
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
                return;
            }

            // Outside a party, the else branch disables every button, so a lone player cannot
            // start a friendly match from here.
            if (gameNetworkManager.PartyManager.IAmInParty)
            {
                if (!gameNetworkManager.PartyManager.IAmTheLeader)
                {
                    foreach (VisualElementController modeButton in modeButtons)
                    {
                        modeButton.ChangeState(VisualElementController.States.Disabled);
                    }
                }
                else 
                {
                    int numberOfMembersInParty = gameNetworkManager.PartyManager.PartyMemberInfo.Count;

                    // Sizes 0, 1 and 3 disable everything. A size above 4 matches no case and
                    // leaves the buttons as they were.
                    switch (numberOfMembersInParty)
                    {
                        case 0:
                            {
                                foreach (VisualElementController modeButton in modeButtons)
                                {
                                    modeButton.ChangeState(VisualElementController.States.Disabled);
                                }
                                break;
                            }
                        case 1:
                            {
                                foreach (VisualElementController modeButton in modeButtons)
                                {
                                    modeButton.ChangeState(VisualElementController.States.Disabled);
                                }
                                break;
                            }
                        // With two members, the 2v2 buttons 1 and 3 are disabled and the 1v1
                        // buttons 0 and 2 are re-enabled. Button 0 becomes current and is hovered.
                        case 2:
                            {
                                // Choose 1v1 mode
                                modeButtons[1].ChangeState(VisualElementController.States.Disabled);
                                modeButtons[3].ChangeState(VisualElementController.States.Disabled);

                                currentElement = modeButtons[0];

                                // A disabled button goes through Normal: its table has no Disabled to Hover.
                                modeButtons[0].ChangeState(VisualElementController.States.Normal);
                                modeButtons[0].ChangeState(VisualElementController.States.Hover);
                                modeButtons[2].ChangeState(VisualElementController.States.Normal);


                                SearchElements();
                                break;
                            }
                        case 3:
                            {
                                foreach (VisualElementController modeButton in modeButtons)
                                {
                                    modeButton.ChangeState(VisualElementController.States.Disabled);
                                }
                                break;
                            }
                        // Four members mirror case 2: the 1v1 buttons 0 and 2 are disabled, and
                        // the 2v2 buttons 1 and 3 are enabled. Button 1 becomes current and is
                        // hovered, going through Normal first for the same reason as in case 2.
                        case 4:
                            {
                                modeButtons[0].ChangeState(VisualElementController.States.Disabled);
                                modeButtons[2].ChangeState(VisualElementController.States.Disabled);

                                currentElement = modeButtons[1];

                                modeButtons[1].ChangeState(VisualElementController.States.Normal);
                                modeButtons[1].ChangeState(VisualElementController.States.Hover);
                                modeButtons[3].ChangeState(VisualElementController.States.Normal);

                                SearchElements();
                                break;
                            }
                    }
                }
            }
            else
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
            }
        }

        /// <summary>
        /// Writes the chosen mode into the shared settings, then starts matchmaking. Setting
        /// GameType to OnlineFriendly also makes the public-modes window disable its checkboxes.
        /// Example: index 2 sets arena 2, Volcano, OneVsOne and singleMode true. An index outside 0
        /// to 3 sets only the game type and onlineMode, keeps the earlier arena and mode, and still
        /// starts matchmaking.
        /// </summary>
        private void OnPlayFriendlyModePressed(int buttonIndex)
        {
            gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.OnlineFriendly;
            gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode = true;

            switch (buttonIndex)
            {
                case 0:
                    // Throughout this switch, arena 1 goes with Divine and arena 2 with Volcano,
                    // and singleMode is true exactly for the 1v1 entries.
                    gameNetworkManager.CurrentGlobalSelection.arena = 1;
                    gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = global::Settings.GameNetwork.PlayerNumber.OneVsOne;
                    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = true;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentArena = Match.Settings.ArenaType.Divine;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode = Match.Settings.GameMode.OneVsOne;

                    break;
                case 1:
                    gameNetworkManager.CurrentGlobalSelection.arena = 1;
                    gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = global::Settings.GameNetwork.PlayerNumber.TwoVsTwo;
                    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = false;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentArena = Match.Settings.ArenaType.Divine;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode = Match.Settings.GameMode.TwoVsTwo;

                    break;
                case 2:
                    gameNetworkManager.CurrentGlobalSelection.arena = 2;
                    gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = global::Settings.GameNetwork.PlayerNumber.OneVsOne;
                    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = true;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentArena = Match.Settings.ArenaType.Volcano;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode = Match.Settings.GameMode.OneVsOne;

                    break;
                case 3:
                    gameNetworkManager.CurrentGlobalSelection.arena = 2;
                    gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = global::Settings.GameNetwork.PlayerNumber.TwoVsTwo;
                    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = false;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentArena = Match.Settings.ArenaType.Volcano;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode = Match.Settings.GameMode.TwoVsTwo;

                    break;
            }

            // Runs only after every field above is written, so matchmaking reads the new game
            // type, arena and mode.
            gameNetworkManager.MatchmakingManager.StartMatchmakingLogic();
        }
    }
}

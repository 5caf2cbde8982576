/*
 * Runs the public-match window: two checkboxes choose team sizes, the choice is stored in
 * MatchmakingManager.selectedOnlinePublicModes, and a search button starts ranked matchmaking.
 * Show caches the GameNetworkManager singleton and binds CheckPhotonStatus to party, connection
 * and matchmaking events. It also binds refresh and cancellation to CanceledMatchmaking and wires
 * the search button and both checkboxes. It then resets the window through StandardInitialize.
 * Checkbox 0 stands for both 1v1 modes and checkbox 1 for both 2v2 modes, so modeCheckBoxes needs
 * at least two entries. The search button is set Normal only when a box is ticked, and it disables
 * itself when pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using static Match;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class PlayOnlinePublicModesWindow : GenericWindowController
    {

        /// <summary>
        /// Index 0 is the 1v1 box and index 1 the 2v2 box. Show, CheckPhotonStatus and
        /// CanceledMatchmaking all address them by these fixed indices.
        /// </summary>
        [SerializeField] NavegableCheckBox[] modeCheckBoxes;
        [SerializeField] VisualElementController searchButton;

        private bool initialized = false;
        private GameNetworkManager gameNetworkManager;


        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            if (!initialized)
            {
                gameNetworkManager = GameNetworkManager.Instance;

                initialized = true;
            }

            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onPartySizeChanged);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onConnectedToMaster);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onNotConnectedToPhoton);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingStarted);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingCanceled);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, CanceledMatchmaking, GameAction.onRefreshPlayWindow);
            // onMatchmakingCanceled is bound both to CheckPhotonStatus above and to
            // CanceledMatchmaking here. CanceledMatchmaking ends in StandardInitialize, which runs
            // CheckPhotonStatus itself.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CanceledMatchmaking, GameAction.onMatchmakingCanceled);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, OnSearchButtonPressed, searchButton.onPressEvent);

            // Each lambda passes a literal index, so no loop-variable copy is needed. Only the
            // first two boxes are bound.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnPressCheckBox(0), modeCheckBoxes[0].onValueChanged);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnPressCheckBox(1), modeCheckBoxes[1].onValueChanged);

            // Runs after every binding and after the manager is cached, because the reset reads
            // gameNetworkManager.
            StandardInitialize();
        }

        /// <summary>
        /// Resets the window: search disabled, every box unticked, then a status check. The shared
        /// mode list is cleared only while the matchmaking state is None. Reopening the window
        /// during a search therefore keeps the modes that search is using.
        /// </summary>
        private void StandardInitialize()
        {
            searchButton.ChangeState(VisualElementController.States.Disabled);

            foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
            {
                modeCheckBox.isOn = false;
            }

            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.None)
                gameNetworkManager.MatchmakingManager.selectedOnlinePublicModes.Clear();

            CheckPhotonStatus();
        }

        /// <summary>
        /// Handles both refresh and cancellation. It sets every box to Normal, makes box 0 the
        /// hovered current element, then resets. StandardInitialize can still disable the boxes if
        /// CheckPhotonStatus finds a blocking condition.
        /// </summary>
        private void CanceledMatchmaking()
        {
            foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
            {
                modeCheckBox.ChangeState(VisualElementController.States.Normal);
            }

            modeCheckBoxes[0].ChangeState(VisualElementController.States.Hover);
            currentElement = modeCheckBoxes[0];

            StandardInitialize();
        }

        /// <summary>
        /// Uses the same priority order as the friendly window, but with OnlineFriendly as the
        /// blocking type. A player outside any party returns without touching the boxes, so they
        /// keep whatever state they last had.
        /// </summary>
        private void CheckPhotonStatus()
        {
            EditorTools.EditorDebug.Log("Check Photon Status");

            if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly ||
                (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Local) ||
                gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.MatchFound)
            {
                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                {
                    modeCheckBox.ChangeState(VisualElementController.States.Disabled);
                }
                Debug.Log("Disable 1");
                return;
            }

            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching ||
                !PhotonNetwork.connected || 
                !SyncClock.Instance.IsMyPingAllowedToStartMatchmaking())
            {
                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                {
                    modeCheckBox.ChangeState(VisualElementController.States.Disabled);
                }
                Debug.Log("Disable 2");
                return;
            }

            if (!gameNetworkManager.PartyManager.IAmInParty)
                return;
            else
            {
                if (!gameNetworkManager.PartyManager.IAmTheLeader)
                {
                    foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                    {
                        modeCheckBox.ChangeState(VisualElementController.States.Disabled);
                    }
                    Debug.Log("Disable 3");
                    return;
                }
                else
                {
                    int numberOfMembersInParty = gameNetworkManager.PartyManager.PartyMemberInfo.Count;

                    // Counts 0 and 1 (the leader alone) enable both boxes. A count of 2 allows
                    // only the 2v2 box, and counts 3 and 4 disable both. Larger counts match no
                    // case and change nothing.
                    switch (numberOfMembersInParty)
                    {
                        case 0:
                            {
                                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                                {
                                    modeCheckBox.ChangeState(VisualElementController.States.Normal);
                                }
                                break;
                            }
                        case 1:
                            {
                                // Here the leader is alone
                                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                                {
                                    modeCheckBox.ChangeState(VisualElementController.States.Normal);
                                }
                                break;
                            }
                        case 2:
                            {
                                // Each box passes through Normal before its target state, the same
                                // pattern CanceledMatchmaking uses. The 1v1 box ends Disabled, and
                                // the 2v2 box ends hovered and current.
                                modeCheckBoxes[0].ChangeState(VisualElementController.States.Normal);
                                modeCheckBoxes[0].ChangeState(VisualElementController.States.Disabled);

                                modeCheckBoxes[1].ChangeState(VisualElementController.States.Normal);
                                modeCheckBoxes[1].ChangeState(VisualElementController.States.Hover);
                                currentElement = modeCheckBoxes[1];
                                break;
                            }
                        case 3:
                            {
                                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                                {
                                    modeCheckBox.ChangeState(VisualElementController.States.Disabled);
                                }
                                break;
                            }
                        case 4:
                            {
                                foreach (NavegableCheckBox modeCheckBox in modeCheckBoxes)
                                {
                                    modeCheckBox.ChangeState(VisualElementController.States.Disabled);
                                }
                                break; 
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Writing OnlineRanked before matchmaking starts is what makes the friendly window's
        /// CheckPhotonStatus disable its buttons. The search button is disabled so a second press
        /// cannot start matchmaking again. Only ticking a box in OnPressCheckBox sets it back to
        /// Normal.
        /// </summary>
        private void OnSearchButtonPressed()
        {
            gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.OnlineRanked;
            gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode = true;

            searchButton.ChangeState(VisualElementController.States.Disabled);

            gameNetworkManager.MatchmakingManager.StartMatchmakingLogic();
        }

        /// <summary>
        /// Does nothing unless the matchmaking state is None, so the shared list cannot change
        /// during a search. Example: ticking box 0 adds NormalDivine1vs1 and NormalVolcano1vs1 and
        /// enables search. Ticking box 1 then adds the two 2v2 modes, giving four entries.
        /// Unticking box 0 removes the 1v1 pair, and search stays enabled because box 1 is still
        /// on.
        /// </summary>
        private void OnPressCheckBox(int checkboxIndex)
        {
            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState != MatchmakingManager.PlayerMatchmakingState.None)
                return;

            if (modeCheckBoxes[checkboxIndex].isOn)
            {
                switch (checkboxIndex)
                {
                    case 0:
                        AddRankedGameMode(MatchmakingManager.OnlinePublicModes.NormalDivine1vs1);
                        AddRankedGameMode(MatchmakingManager.OnlinePublicModes.NormalVolcano1vs1);
                        break;
                    case 1:
                        AddRankedGameMode(MatchmakingManager.OnlinePublicModes.NormalDivine2vs2);
                        AddRankedGameMode(MatchmakingManager.OnlinePublicModes.NormalVolcano2vs2);
                        break;
                }

                searchButton.ChangeState(VisualElementController.States.Normal);
            }
            else 
            {
                switch (checkboxIndex)
                {
                    case 0:
                        RemoveNormalGameMode(MatchmakingManager.OnlinePublicModes.NormalDivine1vs1);
                        RemoveNormalGameMode(MatchmakingManager.OnlinePublicModes.NormalVolcano1vs1);
                        break;
                    case 1:
                        RemoveNormalGameMode(MatchmakingManager.OnlinePublicModes.NormalDivine2vs2);
                        RemoveNormalGameMode(MatchmakingManager.OnlinePublicModes.NormalVolcano2vs2);
                        break;
                }

                // Search is disabled only once no box at all is ticked.
                if (!IsAnyToggleEnabled())
                {
                    searchButton.ChangeState(VisualElementController.States.Disabled);
                }
            }
        }

        /// <summary>
        /// Stops at the first ticked box. An empty array returns false.
        /// </summary>
        private bool IsAnyToggleEnabled()
        {
            bool atLeastOneToggleEnabled = false;

            for (int i = 0; i < modeCheckBoxes.Length; i++)
            {
                if (modeCheckBoxes[i].isOn)
                {
                    atLeastOneToggleEnabled = true;
                    break;
                }
            }
            return atLeastOneToggleEnabled;
        }

        /// <summary>
        /// The Contains check keeps the shared list free of duplicates, so re-ticking a box never
        /// adds a mode twice.
        /// </summary>
        private void AddRankedGameMode(MatchmakingManager.OnlinePublicModes publicModeSelected)
        {
            if (!gameNetworkManager.MatchmakingManager.selectedOnlinePublicModes.Contains(publicModeSelected))
            {
                gameNetworkManager.MatchmakingManager.selectedOnlinePublicModes.Add(publicModeSelected);
            }
        }

        /// <summary>
        /// List.Remove drops only the first match. Because AddRankedGameMode never adds duplicates,
        /// one removal clears the mode completely.
        /// </summary>
        private void RemoveNormalGameMode(MatchmakingManager.OnlinePublicModes publicModeDeselected)
        {
            if (gameNetworkManager.MatchmakingManager.selectedOnlinePublicModes.Contains(publicModeDeselected))
            {
                gameNetworkManager.MatchmakingManager.selectedOnlinePublicModes.Remove(publicModeDeselected);
            }
        }
    }
}

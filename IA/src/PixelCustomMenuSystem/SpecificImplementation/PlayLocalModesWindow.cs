/*
 * Shows the four local-mode buttons and ties each to a handler that writes a local match setup
 * into the shared GameNetworkManager settings and then raises character selection. Each Show looks
 * up the manager once, binds the button presses by index, runs CheckPhotonStatus and rebinds it to
 * party-size and matchmaking events, so button states follow those changes while the window is
 * open. CheckPhotonStatus disables every button while an online game type is set, a match is
 * found, a search is running or the player is in a party. Otherwise it brings disabled buttons
 * back to Normal.
 */
using UnityEngine;
using static Match;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    /// <summary>
    /// Window for the four local modes. Pressing a button sets up a local match and raises
    /// character selection instead of starting matchmaking.
    /// </summary>
    public class PlayLocalModesWindow : GenericWindowController
    {
        /// <summary>
        /// Same index layout as the friendly window: 0 Divine 1v1, 1 Divine 2v2, 2 Volcano 1v1, 3
        /// Volcano 2v2.
        /// </summary>
        [SerializeField] VisualElementController[] modeButtons;
        [SerializeField] WindowController characterSelectionWindow;

        /// <summary>
        /// Show runs on every open, so this flag limits the singleton lookup to the first one.
        /// CheckPhotonStatus and the press handler both read gameNetworkManager and need it set by
        /// then.
        /// </summary>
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

            // Each press passes its array index, which picks the case in OnPlayLocalGamePressed. A
            // fifth or later button would still bind, but its index matches no case, so it would
            // only set Local and raise character selection.
            for (int i = 0; i < modeButtons.Length; i++)
            {
                // A per-iteration copy, so each lambda captures its own index rather than the loop
                // variable, which ends at modeButtons.Length.
                int j = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnPlayLocalGamePressed(j),
                                                                              modeButtons[j].onPressEvent);
            }

            // Runs once here so the buttons match the current state before any of the events below
            // fire.
            CheckPhotonStatus();

            // No connection events are bound here, since local play does not depend on Photon.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onPartySizeChanged);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingStarted);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, CheckPhotonStatus, GameAction.onMatchmakingCanceled);
        }

        /// <summary>
        /// Local play is blocked while an online game type is chosen, after a match is found, while
        /// searching, or while in a party.
        /// </summary>
        private void CheckPhotonStatus()
        {
            // Only the two online types block local play. Once a local mode has been picked and
            // the game type is Local, the buttons stay usable when the window opens again.
            if (gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked ||
                gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly ||
                gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.MatchFound)
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
                return;
            }

            if (gameNetworkManager.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching)
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
                return;
            }

            // Any party membership blocks local play, whether the player leads the party or not.
            if (gameNetworkManager.PartyManager.IAmInParty)
            {
                foreach (VisualElementController modeButton in modeButtons)
                {
                    modeButton.ChangeState(VisualElementController.States.Disabled);
                }
                return;
            }

            // Only buttons in Disabled are reset, so a button already in Hover or Normal keeps its
            // state.
            foreach (VisualElementController modeButton in modeButtons)
            {
                if (modeButton.GetCurrentState() == VisualElementController.States.Disabled)
                    modeButton.ChangeState(VisualElementController.States.Normal);
            }
        }

        /// <summary>
        /// Online mode is switched off before the mode-specific fields are written.
        /// </summary>
        private void OnPlayLocalGamePressed(int buttonIndex)
        {
            // Setting Local also makes the friendly and ranked windows disable their controls,
            // because their checks block this game type.
            gameNetworkManager.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.Local;
            gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode = false;

            // An index outside 0..3 leaves arena and mode as set by the last selection, and
            // character selection is still raised.
            switch (buttonIndex)
            {
                // arena 1 goes with Divine and 2 with Volcano, and singleMode is true only for the
                // 1v1 formats.
                case 0:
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
                // For example, button 3 gives arena 2, TwoVsTwo players, singleMode false, the
                // Volcano arena and the TwoVsTwo game mode.
                case 3:
                    gameNetworkManager.CurrentGlobalSelection.arena = 2;
                    gameNetworkManager.CurrentGlobalSelection.numberOfPlayers = global::Settings.GameNetwork.PlayerNumber.TwoVsTwo;
                    gameNetworkManager.GameSettings.GameNetworkSettings.singleMode = false;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentArena = Match.Settings.ArenaType.Volcano;
                    gameNetworkManager.GameSettings.MatchSettings.CurrentGameMode = Match.Settings.GameMode.TwoVsTwo;

                    break;
            }

            // Raised only after every setting is written, so listeners see the chosen mode.
            UnityEventHelper.InvokeIfNotNull<object>(GameAction.onStartCharacterSelection, 0.0f);
        }
    }
}

/*
 * Runs the main menu window. On Show it binds press and hover handlers for the navigation buttons,
 * news, tutorial and social panels and the exit button. It then refocuses the last used navigation
 * button, draws a tutorial overlay driven by the PlayerPrefs key "TutorialPhase", and sets the
 * breadcrumbs and the rare chest count. A panel press goes through OpenURLChecks, which stores the
 * request in fields and waits for WoRTools to report; on success a localized URL opens, and on
 * failure the tutorial jumps to phase 4. Phases 1 to 3 lock everything except the current tutorial
 * panel, phase 4 unlocks and moves on to 5, and later phases show no overlay.
 */
namespace PixelCustomMenuSystem.SpecificImplementation
{
    using System;
    using I2.Loc;
    using PlayFab;
    using PlayFab.Json;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using Sirenix.OdinInspector;

    /// <summary>
    /// This class implementes the HomeWindow in which we show all the possible interactions and the main part
    /// </summary>
    public class HomeWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [Space(10)]
        [SerializeField]
        private VisualElementController[] newsPanels;

        [Space(10)]
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private VisualElementController[] tutorialsPanels;

        [Space(10)]
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private VisualElementController[] socialNetworks;

        [Space(10)]
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private VisualElementController[] buttons;

        /// <summary>
        /// Paired by index with buttons: buttons[i] opens windows[i], so this array needs at least
        /// as many entries as buttons.
        /// </summary>
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private WindowController[] windows;

        [Space(10)]
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private VisualElementController exitButton;

        [SerializeField]
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private GameObject chestNumbersElement;

        [SerializeField]
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private TextMeshProUGUI chestNumbers;

        [SerializeField]
        [Header("Tutorials GOs")]
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private GameObject tutorialCommon;

        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        private GameObject tutorial1;
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        private GameObject tutorial2;
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        private GameObject tutorial3;

        /// <summary>
        /// Last navigation button pressed; Show makes it current again so that coming back to this
        /// window refocuses it. It is null until the first press.
        /// </summary>
        private VisualElementController savedLeftPanelButton;
        /// <summary>
        /// savedIndex and savedType hold the pending URL request between OpenURLChecks and the
        /// WoRTools callback; a second press before the callback overwrites them.
        /// </summary>
        private int savedIndex;
        private URLTypes savedType;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            for (int i = 0; i < buttons.Length; i++)
            {
                // Copy of i for the lambda; the loop variable itself is shared, so every handler
                // would see buttons.Length and index out of range.
                int index = i;
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, () => { this.ShowAnotherWindow(this.windows[index], buttons[index]); }, buttons[index].onPressEvent);
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, this.RestoreMusic, buttons[index].onHoverEvent);
            }

            for (int i = 0; i < newsPanels.Length; i++)
            {
                int index = i;
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, () => { this.OpenURLChecks(index, URLTypes.News); }, newsPanels[index].onPressEvent);
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, this.RestoreMusic, newsPanels[index].onHoverEvent);
            }
            for (int i = 0; i < tutorialsPanels.Length; i++)
            {
                int index = i;
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, () => { this.OpenURLChecks(index, URLTypes.Tutorials); }, tutorialsPanels[index].onPressEvent);
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, this.RestoreMusic, tutorialsPanels[index].onHoverEvent);
            }
            for (int i = 0; i < socialNetworks.Length; i++)
            {
                int index = i;
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, () => { this.OpenURLChecks(index, URLTypes.Social); }, socialNetworks[index].onPressEvent);
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, this.RestoreMusic, socialNetworks[index].onHoverEvent);
            }

            EventActionListHelper.AddAndBindToAction(this.subscribedEvents, ExitPopup, this.exitButton.onPressEvent);

            if (this.savedLeftPanelButton != null)
            {
                this.AssignNewCurrentElement(this.savedLeftPanelButton);
            }

            // On first run the tutorial starts at phase 1.
            if (!PlayerPrefs.HasKey("TutorialPhase"))
            {
                PlayerPrefs.SetInt("TutorialPhase", 1);
                PlayerPrefs.Save();
            }

            this.ShowTutorialOverlay();
            this.ShowChestInfo();

            // Breadcrumbs are cleared and then set again from the unvisited catalog items, at
            // fixed positions 2, 4 and 5, so buttons needs at least six entries.
            this.buttons[2].ChangeBreadcrumbState(false);
            this.buttons[4].ChangeBreadcrumbState(false);
            this.buttons[5].ChangeBreadcrumbState(false);

            if (SaveDataManager.Data.HasThisCatalogItemsToVisit("Skin"))
                this.buttons[2].ChangeBreadcrumbState(true);

            if (SaveDataManager.Data.HasThisCatalogItemsToVisit("Avatar") ||
                SaveDataManager.Data.HasThisCatalogItemsToVisit("Frame"))
                this.buttons[4].ChangeBreadcrumbState(true);

            if (SaveDataManager.Data.HasThisCatalogItemsToVisit("Chat"))
                this.buttons[5].ChangeBreadcrumbState(true);
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);

            RestoreMusic();
        }

        /// <summary>
        /// Hides every overlay and un-equips the first three tutorial panels, then rebuilds the
        /// view for the stored phase; it is also called by name through Invoke, so renaming it
        /// breaks those delayed calls.
        /// </summary>
        private void ShowTutorialOverlay()
        {
            tutorialCommon.SetActive(false);
            tutorial1.SetActive(false);
            tutorial2.SetActive(false);
            tutorial3.SetActive(false);

            tutorialsPanels[0].ChangeEquippedState(false);
            tutorialsPanels[1].ChangeEquippedState(false);
            tutorialsPanels[2].ChangeEquippedState(false);

            var phase = PlayerPrefs.GetInt("TutorialPhase");
            // Any phase outside 1 to 4, such as 5 after the tutorial is done, matches no case:
            // overlays stay hidden and button states are left as they are.
            switch (phase)
            {
                case 1:
                    tutorialCommon.SetActive(true);
                    tutorial1.SetActive(true);

                    // Earlier tutorial panels are set back to Normal so finished tutorials stay
                    // pressable. DisableButtons spares panels below the phase, so in phase 2
                    // panels 0 and 1 remain usable.
                    tutorialsPanels[0].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[0].ChangeEquippedState(true);
                    AssignNewCurrentElement(tutorialsPanels[0]);

                    DisableButtons();
                    break;
                case 2:
                    tutorialCommon.SetActive(true);
                    tutorial2.SetActive(true);

                    tutorialsPanels[0].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[1].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[1].ChangeEquippedState(true);
                    AssignNewCurrentElement(tutorialsPanels[1]);

                    DisableButtons();
                    break;
                case 3:
                    tutorialCommon.SetActive(true);
                    tutorial3.SetActive(true);

                    tutorialsPanels[0].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[1].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[2].ChangeState(VisualElementController.States.Normal);
                    tutorialsPanels[2].ChangeEquippedState(true);
                    AssignNewCurrentElement(tutorialsPanels[2]);

                    DisableButtons();
                    break;
                // Phase 4 unlocks the menu, focuses buttons[0] and stores phase 5, so later calls
                // match no case. EnableButtons leaves tutorialsPanels states untouched.
                case 4:
                    EnableButtons();
                    AssignNewCurrentElement(buttons[0]);

                    var newPhase = PlayerPrefs.GetInt("TutorialPhase");
                    PlayerPrefs.SetInt("TutorialPhase", newPhase + 1);
                    PlayerPrefs.Save();
                    break;
            }
        }

        private void ShowChestInfo()
        {
            // Only entry 3 is read as the rare chest count, so the array needs at least four
            // entries; the badge is hidden when the count is zero or less.
            int[] numChestArray = SaveDataManager.Data.GetNumberChest();

            int rareChests = 0;
            rareChests = numChestArray[3];

            if (rareChests > 0)
            {
                this.chestNumbersElement.SetActive(true);
                this.chestNumbers.text = rareChests.ToString();
            }
            else
            {
                this.chestNumbersElement.SetActive(false);
            }
        }

        #region HIDDEN METHODS

        private void DisableButtons()
        {
            for (int i = 0; i < newsPanels.Length; i++)
            {
                newsPanels[i].ChangeState(VisualElementController.States.Disabled);
            }
            for (int i = 0; i < tutorialsPanels.Length; i++)
            {
                // Panels whose index is below the phase stay enabled: phase 3 disables index 3 and
                // up.
                if (i >= PlayerPrefs.GetInt("TutorialPhase"))
                {
                    tutorialsPanels[i].ChangeState(VisualElementController.States.Disabled);
                }
            }
            for (int i = 0; i < socialNetworks.Length; i++)
            {
                socialNetworks[i].ChangeState(VisualElementController.States.Disabled);
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].ChangeState(VisualElementController.States.Disabled);
            }
            this.exitButton.ChangeState(VisualElementController.States.Disabled);
        }

        private void EnableButtons()
        {
            for (int i = 0; i < newsPanels.Length; i++)
            {
                newsPanels[i].ChangeState(VisualElementController.States.Normal);
            }
            for (int i = 0; i < socialNetworks.Length; i++)
            {
                socialNetworks[i].ChangeState(VisualElementController.States.Normal);
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].ChangeState(VisualElementController.States.Normal);
            }
            this.exitButton.ChangeState(VisualElementController.States.Normal);
        }

        /// <summary>
        /// Remembers the pressed button before opening its window so that Show can restore focus to
        /// it later.
        /// </summary>
        private void ShowAnotherWindow(WindowController window, VisualElementController button)
        {
            savedLeftPanelButton = button;
            this.uiManager.Show(window);
        }

        private enum URLTypes
        {
            News,
            Tutorials,
            Social
        }
        /// <summary>
        /// Handlers are added on every press, and both ChecksOpenURLOk and ChecksOpenURLError
        /// remove both, so each request gets one outcome.
        /// </summary>
        private void OpenURLChecks(int index, URLTypes type)
        {
            this.savedIndex = index;
            this.savedType = type;
            WoRTools.allChecksOk += ChecksOpenURLOk;
            WoRTools.chechFail += ChecksOpenURLError;
            bool[] checks = new bool[] { true, true, false, false, false };
            WoRTools.AllChecks(checks, false);
        }
        private void OpenURL()
        {
            string url = null;
            // savedIndex starts at 0, num at 1: tutorial panel 1 gives num 2, key
            // "Important/Tutorial2URL", and it advances only when the phase is 2.
            int num = savedIndex + 1;
            switch (savedType)
            {
                case URLTypes.News:
                    url = ScriptLocalization.Get($"Important/News{num}URL");
                    break;
                case URLTypes.Tutorials:
                    // Mutes now and again 0.6 s later through Invoke by method name, so renaming
                    // MuteMusic breaks the delayed call.
                    MuteMusic();
                    Invoke("MuteMusic", 0.6f);
                    int phase = PlayerPrefs.GetInt("TutorialPhase");
                    // Only opening the tutorial that matches the current phase advances it;
                    // reopening an earlier one changes nothing. The overlay is redrawn 0.4 s
                    // later.
                    if (num == phase)
                    {
                        PlayerPrefs.SetInt("TutorialPhase", phase + 1);
                        PlayerPrefs.Save();
                        Invoke("ShowTutorialOverlay", 0.4f);
                    }
                    url = ScriptLocalization.Get($"Important/Tutorial{num}URL");
                    break;
                case URLTypes.Social:
                    url = ScriptLocalization.Get($"Important/Social{num}URL");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", savedType, null);
            }

            if (url != null)
                Application.OpenURL(url);
        }

        private void MuteMusic()
        {
            SoundManager.Instance.ChangeMusicVolume(0);
        }
        private void RestoreMusic()
        {
            // Uses the stored MusicVolume; when that key is absent, Unity's GetFloat returns 0 and
            // the music stays silent.
            SoundManager.Instance.ChangeMusicVolume(PlayerPrefs.GetFloat("MusicVolume"));
        }
        private void ChecksOpenURLOk()
        {
            WoRTools.allChecksOk -= ChecksOpenURLOk;
            WoRTools.chechFail -= ChecksOpenURLError;
            OpenURL();
        }
        /// <summary>
        /// When the checks fail, the tutorial is forced to phase 4, so the redraw unlocks the menu
        /// and the next one ends the overlay for good.
        /// </summary>
        private void ChecksOpenURLError(int error)
        {
            WoRTools.allChecksOk -= ChecksOpenURLOk;
            WoRTools.chechFail -= ChecksOpenURLError;

            int phase = PlayerPrefs.GetInt("TutorialPhase");
            if (phase != 4)
            {
                PlayerPrefs.SetInt("TutorialPhase", 4);
                PlayerPrefs.Save();
                Invoke("ShowTutorialOverlay", 0.4f);
            }
        }

        /// <summary>
        /// Blocks window input and opens a quit confirmation popup; Accept quits the application
        /// and Cancel unblocks the window.
        /// </summary>
        private static void ExitPopup()
        {
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, true);
            UnityEventHelper.InvokeIfNotNull(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(ScriptLocalization.Popups.LeaveCharacterSelection, ScriptLocalization.UIButtons.GeneralAccept, ScriptLocalization.UIButtons.GeneralCancel, ReturnAccept, ReturnCancel));
        }

        private static void ReturnAccept()
        {
            Application.Quit();
        }

        private static void ReturnCancel()
        {
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, false);
        }

        #endregion
    }
}

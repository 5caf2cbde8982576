/*
 * Drives the hero selection panel by switching the highlighted tab, sliding a carousel and
 * publishing the chosen hero index in a static field that the other hero windows read through
 * GetCurrentHeroIndex. ChangePanelWindow updates the pointer, stores it statically, raises
 * onChangeHeroAtHeroWindow, then refreshes the name, localized texts and level bar from save data.
 * PanelHide hides every tab, re-seats the carousel around the last pointer and sets pointer to -1,
 * so the next change skips the carousel animation.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    public class HeroPanelWindowController : PanelWindowController
    {
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] [Space(10)]private TMPro.TextMeshProUGUI heroName;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] private TMPro.TextMeshProUGUI heroSubtitle;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] private TMPro.TextMeshProUGUI heroPantheon;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] private UnityEngine.UI.Image heroBar;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] private TMPro.TextMeshProUGUI heroLevel;
        
        private CarrouselPanelView carrouselView;
        private RectTransform[] tabsRectTransform;
        /// <summary>
        /// Static, so it outlives PanelHide (which only resets pointer) and is shared with every
        /// window that calls GetCurrentHeroIndex.
        /// </summary>
        private static int currentSelectedHeroIndex;
        
        protected override bool Init() {
            // When base.Init returns true, the component lookup and tab caching are skipped and
            // true is passed on.
            if (base.Init()) return true;

            carrouselView = GetComponent<CarrouselPanelView>();

            // Caches each tab's transform once so later carousel calls can pass the array
            // directly.
            tabsRectTransform = new RectTransform[tabs.Length];
            for (int i = 0; i < tabs.Length; i++) {
                tabsRectTransform[i] = (RectTransform)tabs[i].transform;
            }
            
            return false;
        }

        protected override void ChangePanelWindow(int newPointer) {
            if (pointer >= 0) {
                tabs[pointer].ChangeState(VisualElementController.States.Normal);
            }

            // A pointer of -1 means no tab was active (set by PanelHide), so there is nothing to
            // slide from.
            if (carrouselView != null && pointer != -1) {
                // Moving one step forward passes the tab before the old pointer and the one after
                // the new pointer; any other move passes the mirrored neighbours. Example: pointer
                // 2, newPointer 3 gives ChangeTab(CV(1), 2, 3, CV(4)), where CV is
                // ConvertToValidValue.
                if (ConvertToValidValue(pointer + 1) == newPointer) {
                    carrouselView.ChangeTab(ConvertToValidValue(pointer - 1), pointer, newPointer,
                        ConvertToValidValue(newPointer + 1), tabsRectTransform);
                }
                else {
                    carrouselView.ChangeTab(ConvertToValidValue(pointer + 1), pointer, newPointer,
                        ConvertToValidValue(newPointer - 1), tabsRectTransform);
                }
            }

            
            pointer = newPointer;
            // Stored before the event fires, so listeners that call GetCurrentHeroIndex already
            // see the new hero.
            currentSelectedHeroIndex = pointer;

            UnityEventHelper.InvokeIfNotNull(WindowAction.onChangeHeroAtHeroWindow);

            RefresHeroSubPanel();
        }

        private void RefresHeroSubPanel()
        {
            string name = HeroNames.GetHeroByIndex(currentSelectedHeroIndex).ToString();
            heroName.text = name;
            heroSubtitle.text = I2.Loc.ScriptLocalization.Get("HeroDescription/" + name + "Description");
            heroPantheon.text = I2.Loc.ScriptLocalization.Get("HeroDescription/" + name + "DescriptionPantheon");

            SaveData sd = SaveDataManager.Data;
            int heroExperience = 0;
            int heroLevelInt = 0;

            // Reads the first player's save entry, keyed by the hero's enum name.
            heroExperience = sd.Players[0][name].Experience;
            heroLevelInt = SaveDataManager.GetLevel(heroExperience);
            int nextLevelExperience = SaveDataManager.GetExperienceToNextLevel(heroExperience);
            float currentLevelPercent = SaveDataManager.GetPercentageCurrentLevel(heroExperience, nextLevelExperience);
            // Resetting to zero first makes the bar refill from empty, over 2 seconds after a 0.5
            // second delay, on every hero switch.
            heroBar.fillAmount = 0f;
            heroBar.DOFillAmount(currentLevelPercent, 2f).SetDelay(0.5f);
            heroLevel.text = heroLevelInt.ToString();
            
        }

        protected override void PanelHide()
        {
            for (int i = 0; i < tabs.Length; i++) {
                tabs[i].ChangeState(VisualElementController.States.Hide);
            }

            if (carrouselView != null) {
                carrouselView.Init(ConvertToValidValue(pointer - 1), pointer, ConvertToValidValue(pointer + 1), tabsRectTransform);
            }
            // Marks that no tab is active for the next ChangePanelWindow.
            pointer = -1;
            
            UnityEventHelper.InvokeIfNotNull(GameAction.onDisableHeroWindowModel);

        }

        public static int GetCurrentHeroIndex()
        {
            return currentSelectedHeroIndex;
        }

    }
}

/*
 * Shows the selected hero's level number and animates a bar to the fraction of the current level
 * earned, recomputed from save data on Show and on every hero change.
 */
using DG.Tweening;
using UnityEngine.UI;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroRewardsWindow : GenericWindowController
    {
        [UnityEngine.SerializeField]private TMPro.TextMeshProUGUI levelText;
        [UnityEngine.SerializeField]private UnityEngine.UI.Image levelBar;

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);
            
            EventActionListHelper.AddAndBindToAction(subscribedEvents, InitializeRewardWindow, WindowAction.onChangeHeroAtHeroWindow);
            InitializeRewardWindow();
        }

        private void InitializeRewardWindow()
        {
            int index = HeroPanelWindowController.GetCurrentHeroIndex();
            string name = HeroNames.GetHeroByIndex(index).ToString();
            
            SaveData sd = SaveDataManager.Data;
            // Experience comes from the first player's save entry, keyed by hero name.
            int heroExperience = sd.Players[0][name].Experience;
            int heroLevelInt = SaveDataManager.GetLevel(heroExperience);
            int nextLevelExperience = SaveDataManager.GetExperienceToNextLevel(heroExperience);
            float currentLevelPercent = SaveDataManager.GetPercentageCurrentLevel(heroExperience, nextLevelExperience);

            // Resetting the bar to zero restarts the 2 second fill, after a 0.5 second delay, each
            // time the hero changes.
            levelBar.fillAmount = 0f;
            levelBar.DOFillAmount(currentLevelPercent, 2f).SetDelay(0.5f);
            levelText.text = heroLevelInt.ToString();
        }

    }
}

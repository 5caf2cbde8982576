/*
 * Shows the player's level with an animated progress bar and a list of coin reward labels, one per
 * level. Both are refreshed on every Show.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;
using PixelCustomMenuSystem;
using I2.Loc;
using DG.Tweening;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ProfileRewardsWindow : GenericWindowController
    {
        #region InspectorParameters
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private TextMeshProUGUI level;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private Image levelBar;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private TextMeshProUGUI[] levels;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private string[] coindRewards;
        #endregion

        #region PublicMethods
        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            LoadExperience();
            LoadLevelsInfo();
        }
        #endregion

        #region PrivateMethods
        private void LoadExperience()
        {
            SaveData data = SaveDataManager.Data;
            int experience = data.PlayerExperience;
            int experienceToNewLevel = SaveDataManager.GetExperienceToNextLevel(experience);
            int newLevel = SaveDataManager.GetLevel(experience);
            float percentage = SaveDataManager.GetPercentageCurrentLevel(experience, experienceToNewLevel);
            // The bar is reset to empty and tweened to the current level's progress over 2 seconds
            // after a 0.5-second delay, so it refills each time the window opens.
            levelBar.fillAmount = 0;
            levelBar.DOFillAmount(percentage, 2).SetDelay(0.5f);
            level.text = newLevel.ToString();
        }

        private void LoadLevelsInfo()
        {
            int Index = 1;
            for (int i = 0; i < levels.Length; i++)
            {
                // Label numbers are i+1 up to index 3 and i+2 from index 4, so the fifth label
                // reads 6 and no label reads 5. coindRewards needs at least as many entries as
                // levels.
                if (i == 4)
                    Index = 2;
                levels[i].text = ScriptLocalization.Get("Profile/RewardsAllLevels") + " " + (i + Index) + " = " + coindRewards[i];
            }
        }
        #endregion
    }
}

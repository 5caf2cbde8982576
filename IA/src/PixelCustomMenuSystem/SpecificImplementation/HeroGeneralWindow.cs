/*
 * Shows the selected hero's long story text, a difficulty bar and four attribute bars. Show binds
 * InitHeroGeneralWindow to the hero-change event and calls it once. Each call reads the static
 * hero index from HeroPanelWindowController and tweens in the localized story. It then sets a
 * fixed difficulty fill and loads that hero's settings asset from Resources by name. Finally it
 * fills each attribute bar as value divided by maximumAttributeValue.
 */
using DG.Tweening;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroGeneralWindow : GenericWindowController {
        public const string localizationPrefix = "HeroDescription/";
        public const string localizationSuffix = "Description";

        #region Attributes

        [SerializeField] [Header("Info")]private TMPro.TextMeshProUGUI storyText;
        [SerializeField] private UnityEngine.UI.Image difficultyBar;
        [SerializeField] private UnityEngine.UI.Image strenghtBar;
        [SerializeField] private UnityEngine.UI.Image agilityBar;
        [SerializeField] private UnityEngine.UI.Image intellectBar;
        [SerializeField] private UnityEngine.UI.Image enduranceBar;

        /// <summary>
        /// The attribute value that fills a bar completely; for example, strength 90 gives a fill
        /// of 90 / 225 = 0.4.
        /// </summary>
        [SerializeField] private float maximumAttributeValue = 225f;

        private int currentHeroIndex;

        #endregion

        #region Callbacks

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);
            
            // Re-runs the setup whenever the selected hero changes while this window is open; the
            // binding is kept in subscribedEvents.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, InitHeroGeneralWindow, WindowAction.onChangeHeroAtHeroWindow);
            InitHeroGeneralWindow();
        }

        #endregion

        #region Private

        private void InitHeroGeneralWindow()
        {
            currentHeroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
            string heroName = HeroNames.GetHeroByIndex(currentHeroIndex).ToString();
            storyText.DOText(I2.Loc.ScriptLocalization.Get(localizationPrefix + heroName + "DescriptionLarge"), 0.3f);

            InitHeroSettings settings = null;
            // Each known name gets a hardcoded difficulty fill and loads Hero/<Name>Settings,
            // casting it to the hero's own settings type to reach initSettings.
            switch (heroName)
            {
                case "Korban":
                    difficultyBar.DOFillAmount(0.1f, 0.3f);
                    settings = ((KorbanSettings)Resources.Load("Hero/KorbanSettings", typeof(KorbanSettings))).initSettings;
                    break;

                case "Ryunosuke":
                    difficultyBar.DOFillAmount(0.25f, 0.3f);
                    settings = ((RyunosukeSettings)Resources.Load("Hero/RyunosukeSettings", typeof(RyunosukeSettings))).initSettings;
                    break;

                case "Mendelae":
                    difficultyBar.DOFillAmount(0.6f, 0.3f);
                    settings = ((MendelaeSettings)Resources.Load("Hero/MendelaeSettings", typeof(MendelaeSettings))).initSettings;
                    break;
                case "Pryckon":
                    difficultyBar.DOFillAmount(0.8f, 0.3f);
                    settings = ((PryckonSettings)Resources.Load("Hero/PryckonSettings", typeof(PryckonSettings))).initSettings;
                    break;
                case "Ylwa":
                    difficultyBar.DOFillAmount(0.4f, 0.3f);
                    settings = ((YlwaSettings)Resources.Load("Hero/YlwaSettings", typeof(YlwaSettings))).initSettings;
                    break;
                case "Zythrall":
                    difficultyBar.DOFillAmount(0.25f, 0.3f);
                    settings = ((ZythrallSettings)Resources.Load("Hero/ZythrallSettings", typeof(ZythrallSettings))).initSettings;
                    break;
                case "Darcey":
                    difficultyBar.DOFillAmount(0.5f, 0.3f);
                    settings = ((DarceySettings)Resources.Load("Hero/DarceySettings", typeof(DarceySettings))).initSettings;
                    break;
                case "Sakara":
                    difficultyBar.DOFillAmount(0.9f, 0.3f);
                    settings = ((SakaraSettings)Resources.Load("Hero/SakaraSettings", typeof(SakaraSettings))).initSettings;
                    break;
            }

            // A name with no case leaves settings null, so the attribute bars keep their previous
            // fills while the story text has already been updated.
            if (settings == null) return;
            
            float strenghtValue = settings.strength;
            // For example, strength 45 tweens the bar to 45 / 225 = 0.2 over 0.3 seconds.
            strenghtBar.DOFillAmount(strenghtValue / maximumAttributeValue, 0.3f);
            
            float agilityValue = settings.agility;
            agilityBar.DOFillAmount(agilityValue / maximumAttributeValue, 0.3f);
            
            float intellectValue = settings.intellect;
            intellectBar.DOFillAmount(intellectValue / maximumAttributeValue, 0.3f);

            float enduranceValue = settings.endurance;
            enduranceBar.DOFillAmount(enduranceValue / maximumAttributeValue, 0.3f);
        }

        #endregion
    }
}

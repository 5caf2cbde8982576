/*
 * Builds the profile summary each time the window is shown, from the ranked stats saved under
 * index 0 of Players. Every entry's Arena1 and Arena2 ranked 1vs1 and 2vs2 counts feed the overall
 * total, win, loss and abandoned labels. They also feed an overall win percentage, shown as text
 * and as an image fill. In the same pass, entries other than the None hero compete for two slots
 * that hold the heroes with the most ranked games. Each slot keeps a game count, a truncated win
 * percentage and a hero index, and each hero panel is shown only when its slot has a positive
 * count.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ProfileSummaryWindow : GenericWindowController
    {
        [Header("Hero 1")]
        [SerializeField] private GameObject hero1GameObject;
        [SerializeField] private TextMeshProUGUI totalHero1;
        [SerializeField] private TextMeshProUGUI ratioHero1;
        [SerializeField] private TextMeshProUGUI nameHero1;
        [SerializeField] private Image heroImage1;

        [Header("Hero 2")]
        [SerializeField] private GameObject hero2GameObject;
        [SerializeField] private TextMeshProUGUI totalHero2;
        [SerializeField] private TextMeshProUGUI ratioHero2;
        [SerializeField] private TextMeshProUGUI nameHero2;
        [SerializeField] private Image heroImage2;

        /// <summary>
        /// Indexed by the same hero index that is passed to HeroNames.GetHeroByIndex, so it needs
        /// an entry for every index that can reach a top slot.
        /// </summary>
        [SerializeField] private Sprite[] heroImages;

        /// <summary>
        /// State for the first and second slots: game count, win rate as a whole percent, and hero
        /// index. LoadData resets all six before scanning, so a reopened window never keeps counts
        /// from an earlier show.
        /// </summary>
        private int totalFirst = 0;
        private int winRateFirst = 0;
        private int characterIndexFirst = 0;

        private int totalSecond = 0;
        private int winRateSecond = 0;
        private int characterIndexSecond = 0;

        [Header("Total Info")]
        [SerializeField] private TextMeshProUGUI totalText;
        [SerializeField] private TextMeshProUGUI winText;
        [SerializeField] private TextMeshProUGUI loseText;
        [SerializeField] private TextMeshProUGUI abandonedText;
        [SerializeField] private TextMeshProUGUI percentageText;
        [SerializeField] private Image percentageImage;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            LoadData();
        }

        private void LoadData()
        {
            int totalGames = 0;
            int winGames = 0;
            int loseGames = 0;
            int abandonedGames = 0;

            totalFirst = 0;
            winRateFirst = 0;
            characterIndexFirst = 0;
            totalSecond = 0;
            winRateSecond = 0;
            characterIndexSecond = 0;

            // Each entry is a key/value pair. The key is compared with a hero name string, and the
            // value carries the per-arena, per-mode stats.
            var players = SaveDataManager.Data.Players[0];
            // Position of the current entry among the non-None entries, in the order they are
            // enumerated. It becomes the hero index used for the name and sprite lookups.
            var heroIndex = 0;
            foreach (var item in players) {
                var totalHeroGames = 
                    item.Value.stats.Arena1.GameMode1vs1Ranked.TotalGames +
                    item.Value.stats.Arena1.GameMode2vs2Ranked.TotalGames +
                    item.Value.stats.Arena2.GameMode1vs1Ranked.TotalGames +
                    item.Value.stats.Arena2.GameMode2vs2Ranked.TotalGames;
                var winHeroGames = 
                    item.Value.stats.Arena1.GameMode1vs1Ranked.WinGames +
                    item.Value.stats.Arena1.GameMode2vs2Ranked.WinGames +
                    item.Value.stats.Arena2.GameMode1vs1Ranked.WinGames +
                    item.Value.stats.Arena2.GameMode2vs2Ranked.WinGames;

                // The overall totals add every entry, the None entry included, while only non-None
                // entries reach the top-two ranking below.
                totalGames += item.Value.stats.Arena1.GameMode1vs1Ranked.TotalGames;
                totalGames += item.Value.stats.Arena1.GameMode2vs2Ranked.TotalGames;
                totalGames += item.Value.stats.Arena2.GameMode1vs1Ranked.TotalGames;
                totalGames += item.Value.stats.Arena2.GameMode2vs2Ranked.TotalGames;

                winGames += item.Value.stats.Arena1.GameMode1vs1Ranked.WinGames;
                winGames += item.Value.stats.Arena1.GameMode2vs2Ranked.WinGames;
                winGames += item.Value.stats.Arena2.GameMode1vs1Ranked.WinGames;
                winGames += item.Value.stats.Arena2.GameMode2vs2Ranked.WinGames;

                loseGames += item.Value.stats.Arena1.GameMode1vs1Ranked.LoseGames;
                loseGames += item.Value.stats.Arena1.GameMode2vs2Ranked.LoseGames;
                loseGames += item.Value.stats.Arena2.GameMode1vs1Ranked.LoseGames;
                loseGames += item.Value.stats.Arena2.GameMode2vs2Ranked.LoseGames;

                abandonedGames += item.Value.stats.Arena1.GameMode1vs1Ranked.AbandonedGames;
                abandonedGames += item.Value.stats.Arena1.GameMode2vs2Ranked.AbandonedGames;
                abandonedGames += item.Value.stats.Arena2.GameMode1vs1Ranked.AbandonedGames;
                abandonedGames += item.Value.stats.Arena2.GameMode2vs2Ranked.AbandonedGames;

                if (item.Key != HeroNames.Names.None.ToString()) {

                    // A new leader pushes the old first slot down to second. Example: totals 5, 8,
                    // 3 in turn give first 5; then first 8 and second 5; then 3 beats neither, so
                    // nothing changes. Entries with zero games never enter a slot.
                    if (totalHeroGames > 0 && totalHeroGames > totalFirst) {
                        totalSecond = totalFirst;
                        winRateSecond = winRateFirst;
                        characterIndexSecond = characterIndexFirst;

                        totalFirst = totalHeroGames;
                        // Float division truncated to an int percent: 2 wins of 3 games gives
                        // 66.66…, stored as 66.
                        winRateFirst = (int)(((float)winHeroGames / (float)totalHeroGames)*100);
                        characterIndexFirst = heroIndex;
                    }
                    else if (totalHeroGames > 0 && totalHeroGames > totalSecond) {
                        totalSecond = totalHeroGames;
                        winRateSecond = (int)(((float)winHeroGames / (float)totalHeroGames) * 100);
                        characterIndexSecond = heroIndex;
                    }
                    heroIndex++;
                }
            }

            totalText.text = totalGames.ToString();
            winText.text = winGames.ToString();
            loseText.text = loseGames.ToString();
            abandonedText.text = abandonedGames.ToString();

            // Guards against dividing by zero when no ranked game was recorded. fillAmount takes
            // the raw 0 to 1 ratio rather than the percent.
            if (totalGames > 0) {
                percentageText.text = ((int)(((float)winGames / (float)totalGames) * 100)).ToString() + "%";
                percentageImage.fillAmount = ((float)winGames / (float)totalGames);
            }
            else {
                percentageText.text = "0%";
                percentageImage.fillAmount = 0;
            }

            if(totalFirst > 0) {
                hero1GameObject.SetActive(true);
                totalHero1.text = totalFirst.ToString();
                ratioHero1.text = winRateFirst.ToString() + "%";
                nameHero1.text = HeroNames.GetHeroByIndex(characterIndexFirst).ToString();
                heroImage1.sprite = heroImages[characterIndexFirst];
            }
            else {
                hero1GameObject.SetActive(false);
            }

            // The second panel appears only when at least two non-None entries had ranked games.
            if(totalSecond > 0) {
                hero2GameObject.SetActive(true);
                totalHero2.text = totalSecond.ToString();
                ratioHero2.text = winRateSecond.ToString() + "%";
                nameHero2.text = HeroNames.GetHeroByIndex(characterIndexSecond).ToString();
                heroImage2.sprite = heroImages[characterIndexSecond];
            }
            else {
                hero2GameObject.SetActive(false);
            }
        }
    }
}

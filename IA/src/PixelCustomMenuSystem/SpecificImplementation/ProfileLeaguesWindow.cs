/*
 * Shows the player's ranked 1vs1 and 2vs2 statistics, a league tier shield for each mode, and a
 * leaderboard slice around the player for each mode. Show starts a server sync and asks for the
 * 1vs1 leaderboard. Each leaderboard reply runs ShowRanking, which waits for the sync to end,
 * recomputes statistics through PreloadInfo, reveals the shields and fills one panel. The
 * ranking1vs1 flag routes replies: the first fills the 1vs1 panel and then requests the 2vs2
 * board, whose reply fills the other panel. Hide drops the leaderboard subscription, so later
 * replies start nothing.
 */
using DG.Tweening;
using PixelCustomMenuSystem.SpecificImplementation;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ProfileLeaguesWindow : GenericWindowController
    {
        #region Inspector

        [SerializeField]
        [Header("League Info 2vs2")]
        private TextMeshProUGUI actualELO2vs2;
        [SerializeField]
        private TextMeshProUGUI bestELO2vs2;
        [SerializeField]
        private TextMeshProUGUI win2vs2;
        [SerializeField]
        private TextMeshProUGUI lose2vs2;
        [SerializeField]
        private TextMeshProUGUI total2vs2;
        [SerializeField]
        private TextMeshProUGUI leagueName2vs2;
        [SerializeField]
        private GameObject[] shields2vs2;

        [SerializeField]
        [Header("League Info 1vs1")]
        private TextMeshProUGUI actualELO1vs1;
        [SerializeField]
        private TextMeshProUGUI bestELO1vs1;
        [SerializeField]
        private TextMeshProUGUI win1vs1;
        [SerializeField]
        private TextMeshProUGUI lose1vs1;
        [SerializeField]
        private TextMeshProUGUI total1vs1;
        [SerializeField]
        private TextMeshProUGUI leagueName1vs1;
        [SerializeField]
        private GameObject[] shields1vs1;

        [SerializeField]
        [Header("Others")]
        private float shieldSpeed;

        /// <summary>
        /// Shield picked for each mode by AssignPromotedData and turned on later in ShowRanking.
        /// Both stay null until PreloadInfo has run.
        /// </summary>
        private GameObject savedShield1vs1;
        private GameObject savedShield2vs2;

        [SerializeField]
        [Header("Ranking Info")]
        private GameObject loadingYours2vs2;
        [SerializeField]
        private Transform panelYours2vs2;
        [SerializeField]
        private GameObject loadingYours1vs1;
        [SerializeField]
        private Transform panelYours1vs1;
        /// <summary>
        /// True while the pending leaderboard request is for 1vs1. It tells ShowRanking which panel
        /// a reply fills and whether to chain the 2vs2 request.
        /// </summary>
        bool ranking1vs1;

        [SerializeField]
        [Header("All Info")]
        TextMeshProUGUI bronzeELOText;
        [SerializeField]
        TextMeshProUGUI silverELOText;
        [SerializeField]
        TextMeshProUGUI goldELOText;
        [SerializeField]
        TextMeshProUGUI platinumELOText;
        [SerializeField]
        TextMeshProUGUI diamondELOText;
        [SerializeField]
        TextMeshProUGUI demigodELOText;
        [SerializeField]
        TextMeshProUGUI godELOText;

        /// <summary>
        /// Each mode's shield plays its Start animation at shieldSpeed only the first time it is
        /// shown. Later passes jump the animation to its end.
        /// </summary>
        bool firstOpen2vs2 = true;
        bool firstOpen1vs1 = true;
        /// <summary>
        /// Becomes true when the sync succeeds or fails, or when ForceSync reports that no sync
        /// started. ShowRanking waits on it before reading saved data.
        /// </summary>
        bool synced;
        #endregion

        public override void Show(UIManager uiManager)
        {
            SaveDataManager.Server.OnLeaderboardAroundPlayerSuccessData += OnLeaderboardAroundPlayerSuccessData;

            // Both sync outcomes count as finished, so a failed sync still lets the ranking show
            // with whatever data is saved.
            SaveDataManager.Server.OnSyncSuccessEvent += () =>
            {
                synced = true;
            };

            SaveDataManager.Server.OnSyncErrorEvent += (string error, string message) =>
            {
                synced = true;
            };


            synced = false;
            // A false result from ForceSync is treated as nothing to wait for.
            if (!SaveDataManager.Server.ForceSync())
            {
                synced = true;
            }
            base.Show(uiManager);
            // Loading indicators are shown and every leaderboard row is hidden until a reply fills
            // them, so rows from an earlier opening are not seen.
            loadingYours1vs1.SetActive(true);
            panelYours1vs1.gameObject.SetActive(false);
            foreach (Transform child in panelYours1vs1)
            {
                child.gameObject.SetActive(false);
            }
            loadingYours2vs2.SetActive(true);
            panelYours2vs2.gameObject.SetActive(false);
            foreach (Transform child in panelYours2vs2)
            {
                child.gameObject.SetActive(false);
            }

            try
            {
                // The flag is set before the request so the reply is routed to the 1vs1 panel. An
                // exception from the call is swallowed, and the loading indicator then stays up.
                ranking1vs1 = true;
                SaveDataManager.Server.GetLeaderboardAroundPlayerData("1VS1ELORanking", 12);
            }
            catch { }
        }

        public override void Hide(bool disableCanvas = true)
        {
            // Only the leaderboard handler is removed, so a reply arriving after this starts no
            // coroutine.
            SaveDataManager.Server.OnLeaderboardAroundPlayerSuccessData -= OnLeaderboardAroundPlayerSuccessData;
            base.Hide(disableCanvas);
        }

        public override void PreloadInfo()
        {
            int bestELONumber1vs1 = 0;
            int winNumber1vs1 = 0;
            int loseNumber1vs1 = 0;
            int totalNumber1vs1 = 0;
            int bestELONumber2vs2 = 0;
            int winNumber2vs2 = 0;
            int loseNumber2vs2 = 0;
            int totalNumber2vs2 = 0;

            // Statistics are gathered over every character in the first player entry and across
            // both arenas. Best ELO is the highest MaxRanking found, starting from 0. Totals and
            // wins are summed, and losses add lost and abandoned games. For example, Arena1 with 3
            // losses and 1 abandon plus Arena2 with 2 losses adds 6.
            Dictionary<string, SaveData.Character> listGrid = SaveDataManager.Data.Players[0];
            foreach (var item in listGrid)
            {
                int bestEloArena1 = Mathf.Max(item.Value.stats.Arena1.GameMode1vs1Ranked.MaxRanking, item.Value.stats.Arena2.GameMode1vs1Ranked.MaxRanking);
                if(bestEloArena1 > bestELONumber1vs1)
                {
                    bestELONumber1vs1 = bestEloArena1;
                }
                int bestEloArena2 = Mathf.Max(item.Value.stats.Arena1.GameMode2vs2Ranked.MaxRanking, item.Value.stats.Arena2.GameMode2vs2Ranked.MaxRanking);
                if (bestEloArena2 > bestELONumber2vs2)
                {
                    bestELONumber2vs2 = bestEloArena2;
                }
                totalNumber1vs1 += item.Value.stats.Arena1.GameMode1vs1Ranked.TotalGames + item.Value.stats.Arena2.GameMode1vs1Ranked.TotalGames;
                winNumber1vs1 += item.Value.stats.Arena1.GameMode1vs1Ranked.WinGames + item.Value.stats.Arena2.GameMode1vs1Ranked.WinGames;
                loseNumber1vs1 += item.Value.stats.Arena1.GameMode1vs1Ranked.LoseGames + item.Value.stats.Arena1.GameMode1vs1Ranked.AbandonedGames + item.Value.stats.Arena2.GameMode1vs1Ranked.LoseGames + item.Value.stats.Arena2.GameMode1vs1Ranked.AbandonedGames;
                totalNumber2vs2 += item.Value.stats.Arena1.GameMode2vs2Ranked.TotalGames + item.Value.stats.Arena2.GameMode2vs2Ranked.TotalGames;
                winNumber2vs2 += item.Value.stats.Arena1.GameMode2vs2Ranked.WinGames + item.Value.stats.Arena2.GameMode2vs2Ranked.WinGames;
                loseNumber2vs2 += item.Value.stats.Arena1.GameMode2vs2Ranked.LoseGames + item.Value.stats.Arena1.GameMode2vs2Ranked.AbandonedGames + item.Value.stats.Arena2.GameMode2vs2Ranked.LoseGames + item.Value.stats.Arena2.GameMode2vs2Ranked.AbandonedGames;
            }

            AssignPromotedData(bestELONumber1vs1, winNumber1vs1, loseNumber1vs1, totalNumber1vs1, bestELONumber2vs2, winNumber2vs2, loseNumber2vs2, totalNumber2vs2);
            {
                // Each tier label shows the tier's lower bound, which is the threshold below it.
                // Bronze shows "<" with the first value, silver "+" with the same value, and god
                // "+" with the sixth, so RankingELO needs at least six entries.
                int[] rankingELOValues = SaveDataManager.Data.RankingELO; //From bronze to godLike
                bronzeELOText.text = "<" + rankingELOValues[0];
                silverELOText.text = "+" + rankingELOValues[0];
                goldELOText.text = "+" + rankingELOValues[1];
                platinumELOText.text = "+" + rankingELOValues[2];
                diamondELOText.text = "+" + rankingELOValues[3];
                demigodELOText.text = "+" + rankingELOValues[4];
                godELOText.text = "+" + rankingELOValues[5];
            }
        }

        private void AssignPromotedData(int bestELONumber1vs1, int winNumber1vs1, int loseNumber1vs1, int totalNumber1vs1, int bestELONumber2vs2, int winNumber2vs2, int loseNumber2vs2, int totalNumber2vs2)
        {
            // Current ELO for each mode is read from saved data, not from the summed statistics
            // passed in.
            int[] rankingELOValues = SaveDataManager.Data.RankingELO; //From bronze to godLike

            //1vs1
            int actualELONumber1vs1 = SaveDataManager.Data.ELO.GameMode1vs1Ranked;
            actualELO1vs1.text = actualELONumber1vs1.ToString();
            bestELO1vs1.text = bestELONumber1vs1.ToString();
            win1vs1.text = winNumber1vs1.ToString();
            lose1vs1.text = loseNumber1vs1.ToString();
            total1vs1.text = totalNumber1vs1.ToString();
            leagueName1vs1.text = WoRTools.GetLeagueNameByELO(actualELONumber1vs1);

            //2vs2
            int actualELONumber2vs2 = SaveDataManager.Data.ELO.GameMode2vs2Ranked;
            actualELO2vs2.text = actualELONumber2vs2.ToString();
            bestELO2vs2.text = bestELONumber2vs2.ToString();
            win2vs2.text = winNumber2vs2.ToString();
            lose2vs2.text = loseNumber2vs2.ToString();
            total2vs2.text = totalNumber2vs2.ToString();
            leagueName2vs2.text = WoRTools.GetLeagueNameByELO(actualELONumber2vs2);

            // All shields are hidden first, so only the one chosen below is turned on later by
            // ShowRanking.
            for (int i = 0; i < shields2vs2.Length; i++)
            {
                shields2vs2[i].SetActive(false);
            }
            for (int i = 0; i < shields1vs1.Length; i++)
            {
                shields1vs1[i].SetActive(false);
            }

            // The shield index is the position of the first threshold the ELO is below, or 6 if
            // the ELO is at or above all six. With thresholds starting 1000, 1200, an ELO of 1100
            // picks shield 1 and 999 picks shield 0. Each shield array needs at least seven
            // entries.
            if (actualELONumber2vs2 < rankingELOValues[0])
            {
                savedShield2vs2 = shields2vs2[0];
            }
            else if (actualELONumber2vs2 < rankingELOValues[1])
            {
                savedShield2vs2 = shields2vs2[1];
            }
            else if(actualELONumber2vs2 < rankingELOValues[2])
            {
                savedShield2vs2 = shields2vs2[2];
            }
            else if(actualELONumber2vs2 < rankingELOValues[3])
            {
                savedShield2vs2 = shields2vs2[3];
            }
            else if (actualELONumber2vs2 < rankingELOValues[4])
            {
                savedShield2vs2 = shields2vs2[4];
            }
            else if (actualELONumber2vs2 < rankingELOValues[5])
            {
                savedShield2vs2 = shields2vs2[5];
            }
            else
            {
                savedShield2vs2 = shields2vs2[6];
            }

            // Same threshold mapping, applied to the 1vs1 ELO.
            if (actualELONumber1vs1 < rankingELOValues[0])
            {
                savedShield1vs1 = shields1vs1[0];
            }
            else if (actualELONumber1vs1 < rankingELOValues[1])
            {
                savedShield1vs1 = shields1vs1[1];
            }
            else if (actualELONumber1vs1 < rankingELOValues[2])
            {
                savedShield1vs1 = shields1vs1[2];
            }
            else if (actualELONumber1vs1 < rankingELOValues[3])
            {
                savedShield1vs1 = shields1vs1[3];
            }
            else if (actualELONumber1vs1 < rankingELOValues[4])
            {
                savedShield1vs1 = shields1vs1[4];
            }
            else if (actualELONumber1vs1 < rankingELOValues[5])
            {
                savedShield1vs1 = shields1vs1[5];
            }
            else
            {
                savedShield1vs1 = shields1vs1[6];
            }
        }

        private void OnLeaderboardAroundPlayerSuccessData(List<SaveData.LeaderboardInfo> obj)
        {
            // Each reply gets its own coroutine, so waiting for the sync does not hold up the
            // event call.
            StartCoroutine(ShowRanking(obj));
        }

        private IEnumerator ShowRanking(List<SaveData.LeaderboardInfo> obj)
        {
            // Waits for the sync begun in Show to finish. PreloadInfo then refreshes the
            // statistics and picks the shields from the updated data.
            yield return new WaitUntil(() => synced);
            PreloadInfo();
            // Shields are revealed on every reply, so when both replies arrive the second pass
            // finds firstOpen already false.
            if (savedShield2vs2 != null)
            {
                savedShield2vs2.SetActive(true);
                Animation savedShieldAnimation = savedShield2vs2.GetComponent<Animation>();
                // On first display, Start plays at shieldSpeed. Afterwards its time is set to its
                // length so it appears already finished.
                if (firstOpen2vs2)
                {
                    firstOpen2vs2 = false;
                    savedShieldAnimation["Start"].speed = shieldSpeed;
                }
                else
                {
                    savedShieldAnimation["Start"].time = savedShieldAnimation["Start"].length;
                }
                WoRTools.AllChecks(new bool[] { false, true, false, false, false }, false);
            }
            if (savedShield1vs1 != null)
            {
                savedShield1vs1.SetActive(true);
                Animation savedShieldAnimation = savedShield1vs1.GetComponent<Animation>();
                if (firstOpen1vs1)
                {
                    firstOpen1vs1 = false;
                    savedShieldAnimation["Start"].speed = shieldSpeed;
                }
                else
                {
                    savedShieldAnimation["Start"].time = savedShieldAnimation["Start"].length;
                }
            }
            // The flag chooses the panel: true fills the 1vs1 rows, false fills the 2vs2 rows.
            if (ranking1vs1)
            {
                loadingYours1vs1.SetActive(false);
                for (int i = 0; i < obj.Count; i++)
                {
                    // Row i is the panel's i-th child, so the panel needs at least as many
                    // children as the reply has entries.
                    Transform child = panelYours1vs1.GetChild(i);
                    TextMeshProUGUI positionText = child.FindChild("Position").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI nameText = child.FindChild("Name").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI ratingText = child.FindChild("Rating").GetComponent<TextMeshProUGUI>();
                    // Positions are shown one higher, so a position of 0 reads as 1.
                    positionText.text = (obj[i].position + 1).ToString();
                    nameText.text = SaveData.GetCleanUserName(obj[i].name);
                    ratingText.text = obj[i].value.ToString();
                    // The row whose raw name equals the saved user name is highlighted with its
                    // Image and black text. Every other row hides the Image and uses the fixed
                    // light tint, which also resets rows reused from an earlier reply.
                    if (obj[i].name == SaveDataManager.Data.UserName)
                    {
                        child.FindChild("Image").gameObject.SetActive(true);
                        positionText.color = Color.black;
                        nameText.color = Color.black;
                        ratingText.color = Color.black;
                    }
                    else
                    {
                        child.FindChild("Image").gameObject.SetActive(false);
                        positionText.color = new Color(0.71f, 0.922f, 1f, 1f);
                        nameText.color = new Color(0.71f, 0.922f, 1f, 1f);
                        ratingText.color = new Color(0.71f, 0.922f, 1f, 1f);
                    }
                    child.gameObject.SetActive(true);
                }
                panelYours1vs1.gameObject.SetActive(true);
            }
            else
            {
                // Same row filling, applied to the 2vs2 panel.
                loadingYours2vs2.SetActive(false);
                for (int i = 0; i < obj.Count; i++)
                {
                    Transform child = panelYours2vs2.GetChild(i);
                    TextMeshProUGUI positionText = child.FindChild("Position").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI nameText = child.FindChild("Name").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI ratingText = child.FindChild("Rating").GetComponent<TextMeshProUGUI>();
                    positionText.text = (obj[i].position + 1).ToString();
                    nameText.text = SaveData.GetCleanUserName(obj[i].name);
                    ratingText.text = obj[i].value.ToString();
                    if (obj[i].name == SaveDataManager.Data.UserName)
                    {
                        child.FindChild("Image").gameObject.SetActive(true);
                        positionText.color = Color.black;
                        nameText.color = Color.black;
                        ratingText.color = Color.black;
                    }
                    else
                    {
                        child.FindChild("Image").gameObject.SetActive(false);
                        positionText.color = new Color(0.71f, 0.922f, 1f, 1f);
                        nameText.color = new Color(0.71f, 0.922f, 1f, 1f);
                        ratingText.color = new Color(0.71f, 0.922f, 1f, 1f);
                    }
                    child.gameObject.SetActive(true);
                }
                panelYours2vs2.gameObject.SetActive(true);
            }
            // After the 1vs1 panel is filled, the flag is cleared and the 2vs2 board is requested.
            // That reply lands in the else branch above and ends the chain, since the flag is then
            // false. An exception from the request is swallowed, and the 2vs2 loading indicator
            // then stays up.
            if (ranking1vs1)
            {
                try
                {
                    ranking1vs1 = false;
                    SaveDataManager.Server.GetLeaderboardAroundPlayerData("2vs2ELORanking", 12);
                }
                catch { }
            }
        }


        private void OnLeaderboardSuccessData(List<SaveData.LeaderboardInfo> obj)
        {
        }
    }
}

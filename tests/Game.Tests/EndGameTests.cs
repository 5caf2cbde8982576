using System.Linq;
using System.Reflection;
using I2.Loc;
using PixelCustomMenuSystem.SpecificImplementation;
using PlayFab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // A ranked 1vs1 against the computer in the start's Arena1, with the start's assets, heroes and
    // title data: Ann's Korban (team 1) against the computer's Ryunosuke. A round ends (the talent
    // panels open), or the rounds end it with team 1 the winner and the end screen runs its
    // sequence to the stats.
    public class EndGameTests
    {
        [Fact]
        public void TheEndOfARankedGameShowsEndMatchsRewardsOnThePanel()
        {
            StartRankedGame();
            EndGame();
            Transform gold = GameObject.Find("EndPhaseCanvas").transform.Find("RewardsPanel/GoldRewardPanel");
            Assert.Equal("+50 for the mode", gold.Find("GoldLine0").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("+100 for the victory", gold.Find("GoldLine2").GetComponent<TextMeshProUGUI>().text);
        }

        [Fact]
        public void TheEndStatsShowEachHerosTalentsAndTheRematchPanelWhoLeft()
        {
            StartRankedGame();
            // Set before EndGame so the stats row shows this talent: slot 1 becomes KorbanB2T2 and
            // every other slot stays MissingTalent.
            Match.Instance.GetPlayer(1).talentManager.build2BasicDefensive = true;
            EndGame();
            Transform stats = Object.FindObjectOfType<EndGameStatsController>().transform;
            Assert.Equal(new[] { "MissingTalent", "KorbanB2T2", "MissingTalent", "MissingTalent", "MissingTalent" },
                new[] { 0, 1, 2, 3, 4 }.Select(i => stats.Find("Player1Talent" + i).GetComponent<Image>().sprite.name));
            Assert.StartsWith("RyunosukeB", stats.Find("Player3Talent0").GetComponent<Image>().sprite.name);   // the computer's row
            Assert.Equal("Cpu", stats.Find("RematchName2").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("NotAnswered", stats.Find("RematchStatus2").GetComponent<Image>().sprite.name);

            // Number 2 and "_PC_Cpu" match the computer's selection, so only its rematch row turns
            // to Left and player 1's row keeps its status.
            GameNetworkManager.Instance.FlowManager.OtherPlayerDisconnectedBehaviour(new PhotonPlayer(false, 2, "_PC_Cpu"));
            Assert.Equal("Left", stats.Find("RematchStatus2").GetComponent<Image>().sprite.name);
            Assert.Equal("NotAnswered", stats.Find("RematchStatus1").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TheSecondRoundsTalentPanelOpensOnItsFirstUltimateTalent()
        {
            StartRankedGame();
            RoundsManager rounds = Object.FindObjectOfType<RoundsManager>();
            // Round 1 goes to team 2, the computer, so a second round follows and its talent
            // panels open.
            rounds.AssignRoundsWinnerOffline(2);
            rounds.StartCoroutine(rounds.EndRound());
            // 3 s at 0.02 s a step is 150 frames.
            EngineLoop.RunSeconds(3f, 0.02f);
            Transform panel = GameObject.Find("TalentPanel1").transform;
            Assert.Equal("HeroTalents/KorbanOffensiveUltimateBuild1Desc", panel.Find("Description").GetComponent<TextMeshProUGUI>().text);
        }

        static void StartRankedGame()
        {
            EngineLoop.Reset();
            PlayFabBackend.Reset();
            PhotonNetwork.Disconnect();
            // These names must match SaveDataManager's private static fields. GetField gives null
            // for a wrong name, and SetValue then throws.
            typeof(SaveDataManager).GetField("data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(SaveDataManager).GetField("server", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Program.RegisterTitleData();
            FirstScene.AddResources();
            Program.AddHeroResources();
            Program.AddArenaScenes();
            LanguageSource terms = new GameObject("I2Languages").AddComponent<LanguageSource>();
            terms.AddLanguage("English");
            // Kept through the load of Arena1 below, so the English terms are still there in the
            // arena.
            Object.DontDestroyOnLoad(terms.gameObject);
            PlayerPrefs.SetString("PlayFabCustomId", "ann");
            // The custom id is stored first, so the login uses it.
            SaveDataManager.Server.Login();

            GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
            network.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.IARanked;
            network.GameSettings.GameNetworkSettings.singleMode = true;
            network.CurrentGlobalSelection = new GameNetworkManager.GlobalSelection { numberOfPlayers = 2 };
            // Every selection is in place before Arena1 loads.
            network.CurrentHeroSelections = new[]
            {
                new GameNetworkManager.HeroSelection { playerNumber = 1, team = 1, padIndex = 1, playerName = "_PC_Ann", currentElo = 1200, profileData = new ProfileData(0, 0) },
                new GameNetworkManager.HeroSelection { playerNumber = 2, team = 2, padIndex = 2, playerName = "_PC_Cpu", currentElo = 1200, numberCharacter = 1,
                    profileData = new ProfileData(0, 0), ControllingEntity = HeroController.EntityTypes.AIMedium }
            };
            SceneManager.LoadScene("Arena1");
            // 100 frames at 0.02 s.
            EngineLoop.RunSeconds(2f, 0.02f);
        }

        static void EndGame()
        {
            RoundsManager rounds = Object.FindObjectOfType<RoundsManager>();
            rounds.StartCoroutine(rounds.EndGame(0f, 1));
            // 15 s, 750 frames, for the end screen to run its sequence through to the stats.
            EngineLoop.RunSeconds(15f, 0.02f);
        }
    }
}

/*
 * Builds by hand the parts of a gameplay scene that a local 1vs1 start reads, then starts the
 * match the way the flow does. The GUI, its HUD panels and loading screen, the score board, the
 * rounds manager and an observer are created as single named objects. Their private fields are set
 * by name through ArenaFixture.Set. GameNetworkManager then gets the global and hero selections,
 * GamePlaySceneLoaded is called, and a few frames run. The asserts read the Match held by
 * ArenaFixture (player order and spawn x, the AI's controller, the ball, the goals, the game and
 * flow states), then the hp text after a shield change.
 */
using System;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // A local 1vs1 started as the flow starts it: the selections are set, the gameplay scene is
    // loaded (GamePlaySceneLoaded) and GameStarter sets up the arena ArenaFixture holds, with the
    // parts of the scene's HUD, score board and rounds it reads, and the observer.
    public class GameStarterTests
    {
        [Fact]
        public void LoadedArenaGetsBothHeroesTheBallFullGoalsAndStartsTheRounds()
        {
            // The fixture is disposed when the using block ends. Its Log is read at the end to
            // check that no exception was logged during the start.
            using (var arena = new ArenaFixture())
            {
                arena.Settings.MatchSettings.CurrentGameType = Match.Settings.GameType.Local;
                arena.Settings.RoundsSettings = new RoundsManager.RoundsSettings { numberOfRounds = 3, fadeTime = 0.5f, selectionTalentTime = 30, cameraTransitionDuration = 1 };
                // Registered under the name "GUISettings", so a resource lookup by that name finds
                // this instance.
                EngineLoop.AddResource("GUISettings", ScriptableObject.CreateInstance<GUISettings>());
                ProfileInfoScriptable profiles = ScriptableObject.CreateInstance<ProfileInfoScriptable>();
                // The same one-sprite array serves as both avatar and frame lists. Both players
                // carry ProfileData(0, 0).
                profiles.AvatarSprites = profiles.FrameSprites = new[] { new Sprite() };
                // The HUD objects must exist before GamePlaySceneLoaded runs, because the start
                // looks them up.
                Hud(profiles);
                ScoreManager scores = ArenaFixture.Scores();
                PlatformInfoScriptable platforms = ScriptableObject.CreateInstance<PlatformInfoScriptable>();
                platforms.platformSprites = new[] { new Sprite() };
                ArenaFixture.Set(scores, "_profileInfoContainer", profiles);
                ArenaFixture.Set(scores, "platformInfo", platforms);
                // Fields are addressed by their names as strings, so these strings must match
                // ScoreManager's members. Each gets a pair of objects, one per player.
                foreach (string row in new[] { "_playerUserName", "_playerExp" })
                    ArenaFixture.Set(scores, row, Two<TextMeshProUGUI>(row));
                foreach (string row in new[] { "_playerAvatars", "_playerFrames", "playerPlatforms" })
                    ArenaFixture.Set(scores, row, Two<Image>(row));
                // RoundsManager gets its fade image, two round panel backgrounds, its labels, its
                // canvases and the talents camera before the start runs.
                RoundsManager rounds = Part<RoundsManager>("Rounds");
                ArenaFixture.Set(rounds, "fadeSprite", Part<Image>("Fade"));
                ArenaFixture.Set(rounds, "roundPanelBackgrounds", Two<Image>("RoundPanel"));
                foreach (string label in new[] { "playersLabel", "onlineModeLabel", "roundNumberLabel", "timeRemaining" })
                    ArenaFixture.Set(rounds, label, Part<TextMeshProUGUI>(label));
                foreach (string part in new[] { "scoreCanvas", "pjCanvas", "topHudCanvas", "roundsGUI" })
                    ArenaFixture.Set(rounds, part, new GameObject(part));
                ArenaFixture.Set(rounds, "talentsCamera", Part<Camera>("TalentsCamera"));
                // The observer only has to exist in the scene; the test keeps no reference to it.
                new GameObject("Observer").AddComponent<MatchObserver>();

                GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
                // numberOfPlayers matches the two hero selections that follow.
                network.CurrentGlobalSelection = new GameNetworkManager.GlobalSelection { numberOfPlayers = 2, arena = 1 };
                // Only player 2 sets ControllingEntity, to AIEasy, which is checked on its hero
                // controller below.
                network.CurrentHeroSelections = new[]
                {
                    new GameNetworkManager.HeroSelection { playerNumber = 1, team = 1, padIndex = 1, playerName = "Ann", profileData = new ProfileData(0, 0) },
                    new GameNetworkManager.HeroSelection { playerNumber = 2, team = 2, padIndex = 2, playerName = "CPU", profileData = new ProfileData(0, 0),
                        ControllingEntity = HeroController.EntityTypes.AIEasy }
                };
                // Called directly, as the flow calls it once the gameplay scene has loaded.
                network.GamePlaySceneLoaded();
                // Five frames of 0.02 s advance 0.1 s. By then the match is expected to be in
                // SelectTalents.
                EngineLoop.RunFrames(5, 0.02f);

                Match match = arena.Match;
                // Players come back ordered by player number. Player 1 spawned at x = -5 and
                // player 2 at x = 5.
                Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(match.GetAllPlayers(), hero => hero.GetPlayerNumber()));
                Assert.Equal(-5f, match.GetPlayer(1).myTransform.position.x);
                Assert.Equal(5f, match.GetPlayer(2).myTransform.position.x);
                Assert.Equal(HeroController.EntityTypes.AIEasy, match.GetPlayer(2).heroController.ControllingEntity);
                Assert.NotNull(match.ball);
                // Both goals are expected to start with 100 hp.
                Assert.Equal(100f, match.goal1.hp);
                Assert.Equal(100f, match.goal2.hp);
                Assert.Equal(Match.GameState.SelectTalents, match.CurrentGameState);
                Assert.Equal(FlowManager.FlowState.Gameplay, network.FlowManager.currentFlowState);

                // Player 1's hp shows in HpText1, the first object made by Two("HpText").
                GUIControlller.Instance.RefreshHP(1, 80f, 25f);            // a shield goes down, the hp alone shows
                GUIControlller.Instance.RefreshHP(1, 80f, 0f);
                // The expected "800" for an hp of 80 shows that the text displays ten times the hp
                // value.
                Assert.Equal("800", GameObject.Find("HpText1").GetComponent<TextMeshProUGUI>().text);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        // The HUD's parts the start of a 1vs1 reads: its end phase (hidden), the players' panels,
        // the loading screen, the buttons, the goals' hp and the heroes' avatars, bars and texts.
        static void Hud(ProfileInfoScriptable profiles)
        {
            GUIControlller gui = Part<GUIControlller>("GUI");
            // A PathologicalGames SpawnPool sits on the same object as the GUI controller.
            gui.gameObject.AddComponent<PathologicalGames.SpawnPool>();
            EndGameController endGame = Part<EndGameController>("EndPhase");
            WinnerAnnounceController winner = Part<WinnerAnnounceController>("Winner");
            ArenaFixture.Set(winner, "flare", Part<Image>("Flare"));
            // The winner panel is the WinnerAnnounceController's own object. Rewards and stats are
            // separate empty objects.
            ArenaFixture.Set(endGame, "_winnerPanel", winner.gameObject);
            ArenaFixture.Set(endGame, "_rewardsPanel", new GameObject("Rewards"));
            ArenaFixture.Set(endGame, "_statsPanel", new GameObject("Stats"));
            ArenaFixture.Set(gui, "endPhaseCanvas", endGame.gameObject);
            PjCanvasController players = Part<PjCanvasController>("Players");
            // All four player slots are filled, although only two players take part.
            foreach (string slot in new[] { "pj1", "pj2", "pj3", "pj4" })
                ArenaFixture.Set(players, slot, Part<RectTransform>(slot));
            ArenaFixture.Set(players, "pj2Decoration", Part<Image>("Decoration"));
            ArenaFixture.Set(players, "playerNames", Two<TextMeshProUGUI>("Name"));
            ArenaFixture.Set(gui, "_pjCanvasController", players);
            ArenaFixture.Set(gui, "topCanvas", new GameObject("Top"));
            ArenaFixture.Set(gui, "scoreResumeCanvas", new GameObject("ScoreResume"));
            // Empty arrays are set where the match needs no elements, leaving none of these fields
            // null.
            ArenaFixture.Set(gui, "lifeBarController", new LifeBarController[0]);
            ArenaFixture.Set(gui, "resumeButton", Part<NavegableButtonVisualElementController>("Resume"));
            ArenaFixture.Set(gui, "optionButton", Part<NavegableButtonVisualElementController>("Options"));
            ArenaFixture.Set(gui, "returnMenuButtons", new VisualElementController[0]);
            ArenaFixture.Set(gui, "restartButtons", new[] { Part<NavegableButtonVisualElementController>("Restart") });
            ArenaFixture.Set(gui, "netStatsGO", Part<NetStatsController>("NetStats"));
            ArenaFixture.Set(gui, "myFPS", Part<TextMeshProUGUI>("FPS"));
            ArenaFixture.Set(gui, "streakGroup", Part<CanvasGroup>("Streak"));
            ArenaFixture.Set(gui, "specialGroup", Part<CanvasGroup>("Special"));

            LoadingController loading = Part<LoadingController>("Loading");
            // pj2 and pj4 are public fields assigned directly; the private ones go through Set.
            loading.pj2 = new GameObject("Pj2");
            loading.pj4 = new GameObject("Pj4");
            LeagueInfoScriptable leagues = ScriptableObject.CreateInstance<LeagueInfoScriptable>();
            leagues.leagueSprites = new[] { new Sprite() };   // both start Bronze
            ArenaFixture.Set(loading, "profileInfo", profiles);
            ArenaFixture.Set(loading, "leagueInfo", leagues);
            foreach (string slots in new[] { "_heroNames", "_userNames", "_playerLevel" })
                ArenaFixture.Set(loading, slots, Two<TextMeshProUGUI>(slots));
            foreach (string slots in new[] { "_frames", "_avatars", "_rangeImages" })
                ArenaFixture.Set(loading, slots, Two<Image>(slots));
            ArenaFixture.Set(gui, "loadingController", loading);

            // Each bar and text list holds two objects suffixed 1 and 2, one per player.
            ArenaFixture.Set(gui, "hpBar", Two<Image>("HpBar"));
            ArenaFixture.Set(gui, "hpShieldBar", Two<Image>("HpShieldBar"));
            ArenaFixture.Set(gui, "hpText", Two<TextMeshProUGUI>("HpText"));
            HeroInfoScriptable heroes = ScriptableObject.CreateInstance<HeroInfoScriptable>();
            heroes.HeroAvatars = new[] { new Sprite() };   // Korban's
            ArenaFixture.Set(gui, "heroInfo", heroes);
            ArenaFixture.Set(gui, "avatarsReference", Two<Image>("Avatar"));
            // One ImageVector with no images is shared by both players' stamina, energy and max
            // energy bars.
            GUIControlller.ImageVector bars = new GUIControlller.ImageVector { imageVector = new Image[0] };
            gui.staminaBars = gui.energyBars = gui.maxEnergyBars = new[] { bars, bars };
            ArenaFixture.Set(gui, "staminaText", Two<TextMeshProUGUI>("Stamina"));
            ArenaFixture.Set(gui, "energyText", Two<TextMeshProUGUI>("Energy"));
            // Two empty slots, one per player.
            gui.statePanel = new GameObject[2];
            // The same empty blessing is used for both players.
            GUIControlller.GodBlessing blessing = new GUIControlller.GodBlessing { full = new GUIControlller.ImageVector[0] };
            gui.godBlessings = new[] { blessing, blessing };
        }

        /// <summary>
        /// Two makes a pair named with the suffixes 1 and 2. For example, Two&lt;Image&gt;("HpBar")
        /// gives HpBar1 at index 0 and HpBar2 at index 1.
        /// </summary>
        static T[] Two<T>(string name) where T : Component
        {
            return new[] { Part<T>(name + 1), Part<T>(name + 2) };
        }

        /// <summary>
        /// Part makes a new object on every call, so each name appears once in the scene and
        /// GameObject.Find can reach it.
        /// </summary>
        static T Part<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }
    }
}

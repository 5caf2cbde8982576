/*
 * Plays a short two-player match into a local MetricsService and checks what it stored. The arena
 * fixture gets the service's address, a version asset and scores; the MetricsController records
 * one shot and one goal impact for player 1; and setting the state to Ended starts the upload. The
 * test then steps the engine until both players' max-damage rows arrive, and reads the stored rows
 * back by call name and column.
 */
using System.Diagnostics;
using System.Threading;
using Metrics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MetricsTests
    {
        // The match's measures reach the metrics service the settings name, game row first, then
        // one row per player and route, tied to the game's id the service answered.
        [Fact]
        public void EndedMatchStoresTheGameAndEachPlayersRowsInTheService()
        {
            using (ArenaFixture arena = new ArenaFixture())
            using (MetricsService service = new MetricsService())
            {
                arena.Settings.BackendSettings = new SaveDataServer.Settings { MetricsServiceAddress = service.Address };
                ScriptableVersionInfo version = ScriptableObject.CreateInstance<ScriptableVersionInfo>();
                version.versionMajor = 1;
                EngineLoop.AddResource(ScriptableVersionInfo.path, version);
                arena.InitializeWithScores();
                MetricsController metrics = new GameObject("Metrics").AddComponent<MetricsController>();
                metrics.InitializePlayer(1, 0, "Korban", 1, null);
                metrics.InitializePlayer(2, 1, "Ryunosuke", 2, null);
                metrics.NewShot(1, (int)HeroLaunchData.LaunchType.normal, false);
                metrics.NewGoalImpact(1, 1, false, 30f);
                // Goal 2 loses 30 of its HP while goal 1 stays full, which gives finalHP1 100,
                // finalHP2 70 and team 1 as the winner.
                arena.Match.goal2.hp = 70f;
                arena.Match.CurrentGameState = Match.GameState.Ended;

                Stopwatch clock = Stopwatch.StartNew();
                // Polls until two max-damage rows exist or 10 s have passed; on timeout the
                // asserts below fail instead of the test hanging.
                while (service.Rows("SavePlayerMaxDamageMetrics").Count < 2 && clock.ElapsedMilliseconds < 10000)
                {
                    EngineLoop.Step(0.02f);
                    Thread.Sleep(5);
                }

                Assert.Equal("100", service.Rows("SaveMetrics")[0]["finalHP1"]);
                Assert.Equal("70", service.Rows("SaveMetrics")[0]["finalHP2"]);
                Assert.Equal("1", service.Rows("SaveMetrics")[0]["winner"]);
                var shots = service.Rows("SavePlayerNormalLaunchMetrics");
                Assert.Equal(new[] { "1", "1", "30" }, new[] { shots[0]["shotMade"], shots[0]["shotScored"], shots[0]["shotDamage"] });
                // Row 1 is player 2's, and it carries game id 1 from the game row.
                Assert.Equal("1", service.Rows("SavePlayerGameMetrics")[1]["gameId"]);
                Assert.Equal(2, service.Rows("SavePlayerSkillsMetrics").Count);
            }
        }
    }
}

/*
 * Drives whole plays of a match through the game's own code and checks how they end. Each test
 * opens an ArenaFixture in a using block, so it is disposed even when an assertion throws. It
 * builds heroes with TestCreator, or a bot from the Korban resource, and acts through the hero
 * controllers, network RPC methods and match and goal calls. It then advances the loop with
 * EngineLoop.RunFrames or RunSeconds before asserting. Catch and Throw are the shared opening
 * steps of most ball tests. Every test ends by checking that the fixture's log holds no
 * "[Exception]" entry, so an exception written to the log fails it even when the checked values
 * come out right.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The match's jobs as the game joins them: Korban heroes built by TestCreator (or initialized
    // as the game does) on the match ArenaFixture sets up, driven through their controllers and
    // frames of the loop.
    public class GameplayTests
    {
        // A ball coming from the other side reaches the hero's hands.
        static void Catch(HeroCharacter hero, BallController ball)
        {
            // The ball starts 4 units along +x from the hero and moves toward him at 10 units a
            // second, so it needs 0.4 s to arrive; 30 frames of 0.02 s give 0.6 s.
            ball.myTransform.position = hero.myTransform.position + new Vector3(4f, 0f, 0f);
            ball.myRigidbody.velocity = new Vector3(-10f, 0f, 0f);
            EngineLoop.RunFrames(30, 0.02f);
        }

        // The pad aims (y is the stick's, down positive) and the normal launch button is pressed.
        static void Throw(HeroCharacter hero, float x, float y)
        {
            // Controls are switched on first, and the pad value is set before NormalLaunch so the
            // launch has this aim to use.
            hero.heroController.SetActiveHeroControls(true);
            hero.heroController.PADMovement(x, y);
            hero.heroController.NormalLaunch();
        }

        [Fact]
        public void HeroCatchesTheBallAndThrowsItWhereThePadAims()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();   // team 1 at (-5, 0, 0)
                BallController ball = arena.Match.ball;
                Catch(hero, ball);
                // Holding is checked three ways: the hero reports it, the ball's state is Hero,
                // and the ball is parented to the hero's transform.
                Assert.True(hero.HaveBall());
                Assert.Equal(ModifierData.BallState.Hero, ball.GetState());
                Assert.Equal(hero.myTransform, ball.myTransform.parent);

                Throw(hero, 1f, -1f);                                     // forward and up the field
                EngineLoop.RunFrames(10, 0.02f);
                Assert.False(hero.HaveBall());
                // Release is checked both by HaveBall and by the ball leaving the hero's
                // hierarchy.
                Assert.Null(ball.myTransform.parent);
                // Pad (1, -1), with y down positive, maps to (1, 1) on the ground plane;
                // normalized, that is (0.707, 0.707), the direction checked below.
                Vector3 velocity = ball.myRigidbody.velocity;
                Assert.Equal(20f, velocity.magnitude, 2);                 // the 1vs1 base speed at strength 100
                Assert.Equal(0.707f, velocity.normalized.x, 2);
                Assert.Equal(0.707f, velocity.normalized.z, 2);
                // The ball has moved from the hero at x = -5 toward +x and +z, the way it was
                // aimed.
                Assert.True(ball.myTransform.position.x > -4f && ball.myTransform.position.z > 1f);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void ThrowIntoTheGoalTakesItsHpAndScoresTheThrower()
        {
            using (var arena = new ArenaFixture())
            {
                // Scores are read by player number; the hero TestCreator builds by default is
                // player 1, as the checks on players 1 and 2 assume.
                ScoreManager scores = arena.InitializeWithScores();
                arena.Settings.BallSettings.maxStreakSpeed = 5;
                arena.Settings.BallSettings.goalStreakReduction = 2;
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                arena.Match.goalManager.AddModifier(GoalManager.GoalModifierData.ModifierType.Damage, 5f, 2);
                Catch(hero, arena.Match.ball);
                // The streak is set after the catch and before the throw, which raises it to 4;
                // the goal's reduction of 2 then leaves 4 - 2 = 2.
                arena.Match.ball.SetCurrentStreak(3);
                Throw(hero, 1f, 0f);                                      // streak 4
                // 50 frames of 0.02 s give the throw a full second to reach goal 2.
                EngineLoop.RunFrames(50, 0.02f);

                Assert.Equal(85f, arena.Match.goal2.hp);                  // 100 - (10 of the throw + 5 of the modifier)
                Assert.Equal(100f, arena.Match.goal1.hp);
                Assert.Equal(150, scores.GetPlayerScore(1).damageScore);  // 15 damage x 1 point x 10
                Assert.Equal(150, scores.GetPlayerScore(1).totalScore);
                Assert.Equal(0, scores.GetPlayerScore(2).totalScore);
                Assert.Equal(2, arena.Match.ball.GetCurrentStreak());      // cut by the goal's reduction
                // With hp left, the match goes back to Serve, unlike the emptied-goal case below,
                // where it stays in AfterGoal.
                Assert.Equal(Match.GameState.Serve, arena.Match.CurrentGameState);
                Assert.False(hero.HaveBall());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void StunHoldsTheHeroUntilItsDurationEnds()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                HeroStates.StateManager states = hero.heroCondition.StateManager;
                EngineLoop.RunFrames(2, 0.02f);

                // The stun lasts 0.5 s; the 5 frames after it make only 0.1 s, well inside that
                // duration.
                states.EnableStun(false, true, 0.5f);
                EngineLoop.RunFrames(5, 0.02f);
                Assert.True(states.IsActive(StateData.Type.Stun));
                Assert.True(hero.heroMovement.IsMoveBlocked());
                Assert.True(hero.heroVisual.anim.GetBool("Stun"));

                // Another 0.5 s brings the total to 0.6 s, past the duration, so the stun, the
                // move block and the animator flag must all be cleared.
                EngineLoop.RunSeconds(0.5f, 0.02f);
                Assert.False(states.IsActive(StateData.Type.Stun));
                Assert.False(hero.heroMovement.IsMoveBlocked());
                Assert.False(hero.heroVisual.anim.GetBool("Stun"));
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void BasicSkillWithoutTheBallRaisesKorbansShieldForItsDuration()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                hero.heroController.SetActiveHeroControls(true);
                // 50 minus the cost of 33 leaves the 17 checked below.
                hero.SetCurrentEnergy(50f);                               // a basic skill costs 33
                EngineLoop.RunFrames(2, 0.02f);

                hero.heroController.Basic();
                EngineLoop.RunFrames(5, 0.02f);
                // The shield is expected under the hero's visual object.
                var shield = hero.heroVisual.GetComponentInChildren<KorbanSkills.HephaestusShieldController>();
                Assert.NotNull(shield);
                Assert.True(hero.IsSkillActive(SkillData.SkillType.BasicDefensive));
                Assert.Equal(17f, hero.currentEnergy, 3);

                // With the 5 frames already run, 1 s more reaches 1.1 s, past the shield's 1 s.
                // The shield object stays but is inactive, which is why activeSelf is checked
                // rather than its existence.
                EngineLoop.RunSeconds(1f, 0.02f);                         // the shield's duration
                Assert.False(shield.gameObject.activeSelf);
                Assert.False(hero.IsSkillActive(SkillData.SkillType.BasicDefensive));
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        // Keeps what the hero's view receives for the skill-event RPC, beside the hero's own handler.
        class SkillEventBytes : MonoBehaviour
        {
            /// <summary>
            /// One entry per call, in arrival order; exactly one is expected.
            /// </summary>
            public readonly List<byte[]> Received = new List<byte[]>();

            [PunRPC]
            void Rpc034SendSkillEvent(int readStep, byte[] bytes, PhotonMessageInfo info) { Received.Add(bytes); }
        }

        [Fact]
        public void OnlineTheShieldSpawnsFromTheSkillMessageTheHeroSendsThroughItsView()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.GameNetworkSettings.onlineMode = true;
                PhotonNetwork.ConnectUsingSettings("test");
                PhotonNetwork.CreateRoom("arena", new RoomOptions(), null);
                // The hero is given arena.Settings explicitly, so it sees onlineMode set to true.
                HeroCharacter hero = TestCreator.CreateHeroCharacter(gameSettings: arena.Settings);
                // Added to the object that holds the hero's network component, beside its RPC
                // handler.
                SkillEventBytes sent = hero.heroNetwork.gameObject.AddComponent<SkillEventBytes>();
                hero.heroController.SetActiveHeroControls(true);
                hero.SetCurrentEnergy(50f);
                EngineLoop.RunFrames(2, 0.02f);

                hero.heroController.Basic();
                EngineLoop.RunFrames(5, 0.02f);

                // Assert.Single fails unless exactly one message arrived and returns it. Its bytes
                // are deserialized into the message form and wrapped in SkillData for the field
                // checks.
                SkillData message = new SkillData(WoRTools.Deserialize<MessageData.SkillData>(Assert.Single(sent.Received)));
                Assert.Equal(SkillData.SkillType.BasicDefensive, message.skillType);
                Assert.Equal(SkillData.EventType.Spawn, message.eventType);
                // Owner 1 for both player and team is what the default hero from TestCreator has.
                Assert.Equal(1, message.playerOwner);
                Assert.Equal(1, message.teamOwner);
                Assert.NotNull(hero.heroVisual.GetComponentInChildren<KorbanSkills.HephaestusShieldController>());
                // The energy is spent once online, as offline: 50 - 33 = 17.
                Assert.Equal(17f, hero.currentEnergy, 3);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void OnlineARemoteHerosDashWaitsTheDelayItsMessageGives()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.GameNetworkSettings.onlineMode = true;
                arena.Settings.HeroSettings.dashDistance = 5f;
                arena.Settings.HeroSettings.dashPrefab = FirstScene.PlayEffect();
                // Built as a remote hero (isLocalPlayer false); its dash is started only through
                // the RPC called below.
                HeroCharacter hero = TestCreator.CreateHeroCharacter(gameSettings: arena.Settings, isLocalPlayer: false);
                EngineLoop.RunFrames(2, 0.02f);
                // The message is stamped with the current network time, so the 0.2 s delay counts
                // from now: 5 frames (0.1 s) fall short of it and 10 more (0.3 s in all) pass it.
                hero.heroNetwork.Rpc013Dash(0, PhotonNetwork.timeFloat, 0.2f, 10f, Vector3.right, hero.myTransform.position);
                EngineLoop.RunFrames(5, 0.02f);
                Assert.False(hero.heroMovement.IsDashing());              // 0.2 s is ten steps
                EngineLoop.RunFrames(10, 0.02f);
                Assert.True(hero.heroMovement.IsDashing());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        // Notes the branch a bot's tree took on each tick.
        class Mark : Action
        {
            /// <summary>
            /// A list shared with the test; each tick that reaches this task appends its name.
            /// </summary>
            readonly List<string> marks;
            readonly string name;

            public Mark(List<string> marks, string name) { this.marks = marks; this.name = name; }

            /// <summary>
            /// Returning Success lets a Sequence pass, so the Selector stops at the first branch
            /// that reaches a Mark.
            /// </summary>
            public override TaskStatus OnUpdate()
            {
                marks.Add(name);
                return TaskStatus.Success;
            }
        }

        [Fact]
        public void BotLeavesTheBallToTheAllyNearerToIt()
        {
            using (var arena = new ArenaFixture())
            {
                // A fixed seed keeps any random choice in the bot's setup or tree the same on
                // every run.
                Random.InitState(1);
                arena.Settings.GameNetworkSettings.singleMode = false;
                TestCreator.CreateHeroCharacter(singleMode: false);       // human, team 1 at (-5, 0, -3)
                HeroNetwork bot = Object.Instantiate((GameObject)Resources.Load("Korban")).GetComponent<HeroNetwork>();
                bot.transform.position = new Vector3(-5f, 0f, 3f);
                bot.Initialize(arena.Settings, 2, 1, 2, arena.Match, true, HeroController.EntityTypes.AIMedium);

                var marks = new List<string>();
                // The Selector tries the Sequence first. If IsAllyNearestBall succeeds, the
                // Sequence marks "ally" and the Selector succeeds; if it fails, the Selector falls
                // through to mark "me".
                var allyGoes = new Sequence();
                allyGoes.AddChild(new IA.IsAllyNearestBall());
                allyGoes.AddChild(new Mark(marks, "ally"));
                var decide = new Selector();
                decide.AddChild(allyGoes);
                decide.AddChild(new Mark(marks, "me"));
                BehaviorTree tree = bot.heroCharacter.GetComponent<BehaviorTree>();
                // With RestartWhenComplete, the finished tree starts again, so each of the 3
                // frames adds one mark.
                tree.RestartWhenComplete = true;
                // The bot's own tree is replaced by this probe, so only the distance check decides
                // the branch.
                tree.GetBehaviorSource().RootTask = decide;

                BallController ball = arena.Match.ball;
                // Ball to human is (3, 0, 0), length 3; ball to bot is (3, 0, -6), length 6.7.
                // Even doubled, the human's 6 is below the bot's 6.7, so the ally counts as
                // nearer.
                ball.myTransform.position = new Vector3(-2f, 0f, -3f);    // 3 from the human, 6.7 from the bot
                EngineLoop.RunFrames(3, 0.02f);
                Assert.Equal(new[] { "ally", "ally", "ally" }, marks);

                marks.Clear();
                // Now the bot is 3 away and the human 6.7, doubled to 13.4, so the bot goes for
                // the ball itself.
                ball.myTransform.position = new Vector3(-2f, 0f, 3f);     // 3 from the bot: the human's distance counts double
                EngineLoop.RunFrames(3, 0.02f);
                Assert.Equal(new[] { "me", "me", "me" }, marks);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void BotAimsAtTheGoalBehindTwoEnemies()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.GameNetworkSettings.singleMode = false;
                TestCreator.CreateHeroCharacter(playerNumber: 1, singleMode: false);     // (-5, 0, -3)
                TestCreator.CreateHeroCharacter(playerNumber: 2, singleMode: false);     // (-5, 0, 3)
                HeroNetwork bot = Object.Instantiate((GameObject)Resources.Load("Korban")).GetComponent<HeroNetwork>();
                bot.transform.position = new Vector3(5f, 0f, 0f);
                // Team 2's bot at x = 5 aims at team 1's goal on the negative x side, past both
                // enemies at z = ±3.
                bot.Initialize(arena.Settings, 3, 2, 3, arena.Match, true, HeroController.EntityTypes.AIInfernal);   // no margin error
                // Only AimToGoal runs, so the direction checked comes from that task alone.
                bot.heroCharacter.GetComponent<BehaviorTree>().GetBehaviorSource().RootTask = new IA.AimToGoal();
                EngineLoop.RunFrames(2, 0.02f);
                // An x below -0.9 keeps the aim within about 26 degrees of the -x axis (cos 26° ≈
                // 0.9).
                Assert.True(bot.heroCharacter.GetLastDirection().x < -0.9f);             // toward team 1's goal
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void HeroesGainEnergyAgainInTheSecondRound()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.GameNetworkSettings.testMode = arena.Settings.GameNetworkSettings.skipTalentSelection = true;
                // Three rounds, so losing round 1 cannot end the match, and round 2 starts.
                arena.Settings.RoundsSettings = new RoundsManager.RoundsSettings { numberOfRounds = 3 };
                arena.Settings.HeroSettings.energyRecoveryBase = 10f;
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                TestCreator.CreateHeroCharacter(playerNumber: 2, team: 2, padIndex: 2);
                new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>().CurrentHeroSelections = new GameNetworkManager.HeroSelection[0];
                RoundsManager rounds = new GameObject("Rounds").AddComponent<RoundsManager>();
                // The rounds manager's UI fields are filled by name before Initialize, each with a
                // new bare component.
                ArenaFixture.Set(rounds, "fadeSprite", new GameObject().AddComponent<UnityEngine.UI.Image>());
                ArenaFixture.Set(rounds, "playersLabel", new GameObject().AddComponent<TMPro.TextMeshProUGUI>());
                ArenaFixture.Set(rounds, "onlineModeLabel", new GameObject().AddComponent<TMPro.TextMeshProUGUI>());
                ArenaFixture.Set(rounds, "roundPanelBackgrounds", new[] { new GameObject().AddComponent<UnityEngine.UI.Image>(), new GameObject().AddComponent<UnityEngine.UI.Image>() });
                rounds.Initialize(arena.Match, arena.Settings, soundManager: SoundManager.Instance);
                EngineLoop.RunSeconds(1f, 0.02f);

                // Player 2's side takes round 1, and EndRound then runs as a coroutine over the
                // next frames.
                rounds.AssignRoundsWinnerOffline(2);                     // round 1 to the computer
                rounds.StartCoroutine(rounds.EndRound());
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.Equal(2, rounds.roundsScorer.currentRound);
                // At 10 a second, a full second of round 2 would give 10; the bound of 5 leaves
                // room for the round's start taking part of that second.
                Assert.True(hero.currentEnergy > 5f);                    // 10 a second, from the round's start
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        // ---- the rules those jobs rest on

        [Fact]
        public void HeroCatchesOnlyWhileTheBallIsInPlayAndOnItsHalf()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                BallController ball = arena.Match.ball;
                // The ball is 0.5 from the hero at x = -5, within reach, so only the game state
                // can stop the catch.
                arena.Match.CurrentGameState = Match.GameState.AfterGoal;
                ball.myTransform.position = new Vector3(-4.5f, 0f, 0f);   // in the hands' reach
                EngineLoop.RunFrames(5, 0.02f);
                Assert.False(hero.HaveBall());

                arena.Match.CurrentGameState = Match.GameState.Serve;      // the wait for the referee's serve
                EngineLoop.RunFrames(5, 0.02f);
                Assert.False(hero.HaveBall());

                arena.Match.CurrentGameState = Match.GameState.Playing;
                // The hero at -0.4 and the ball at 0.4 are 0.8 apart across x = 0; the next case
                // puts the ball at -0.1, on team 1's side.
                hero.myTransform.position = new Vector3(-0.4f, 0f, 0f);
                ball.myTransform.position = new Vector3(0.4f, 0f, 0f);    // past the middle line
                EngineLoop.RunFrames(5, 0.02f);
                Assert.False(hero.HaveBall());

                ball.myTransform.position = new Vector3(-0.1f, 0f, 0f);
                EngineLoop.RunFrames(5, 0.02f);
                Assert.True(hero.HaveBall());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void GoalEmptiedEndsTheRoundWithNoServeAndTakesNoMoreHits()
        {
            using (var arena = new ArenaFixture())
            {
                // 10 hp against a throw's 10 damage, so one throw empties goal 2.
                arena.Settings.MatchSettings.initialHP = 10f;             // one throw's damage
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                BallController ball = arena.Match.ball;
                Catch(hero, ball);
                Throw(hero, 1f, 0f);
                EngineLoop.RunFrames(50, 0.02f);
                Assert.Equal(0f, arena.Match.goal2.hp);
                Assert.Equal(Match.GameState.AfterGoal, arena.Match.CurrentGameState);

                // 3 s more still in AfterGoal shows that no serve follows an emptied goal.
                EngineLoop.RunSeconds(3f, 0.02f);                         // past the serve time
                Assert.Equal(Match.GameState.AfterGoal, arena.Match.CurrentGameState);

                // The state is forced back to Playing and the ball made to hit goal 2 again;
                // neither the state nor the hp of 0 changes.
                arena.Match.CurrentGameState = Match.GameState.Playing;
                arena.Match.goal2.BallImpactChecks(ball);
                Assert.Equal(Match.GameState.Playing, arena.Match.CurrentGameState);
                Assert.Equal(0f, arena.Match.goal2.hp);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void GoalShieldAsBigAsTheThrowTakesItAllAndLeavesTheHp()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                // A shield of 10 absorbs the throw's whole 10, ending at 0 while the hp stays at
                // 100.
                arena.Match.goal2.SetShield(10f);                         // one throw's damage
                Catch(hero, arena.Match.ball);
                Throw(hero, 1f, 0f);
                EngineLoop.RunFrames(50, 0.02f);
                Assert.Equal(0f, arena.Match.goal2.shield);
                Assert.Equal(100f, arena.Match.goal2.hp);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void BlockingGoalLoweredWhileItRisesEndsOpen()
        {
            using (var arena = new ArenaFixture())
            {
                GameObject go = new GameObject("BlockingGoal1");
                go.AddComponent<BoxCollider>().enabled = false;           // down until raised
                BlockingGoal blocking = go.AddComponent<BlockingGoal>();
                ArenaFixture.Set(blocking, "walls", new FadeMaterialValue[0]);
                // Raised and lowered before any frame runs; a second later it must end open, not
                // blocking.
                blocking.Initialize(1, arena.Match);                      // a capture raises it
                blocking.ActivateBlockingGoal(false);                     // the round ends at once
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.False(blocking.isBlocking());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void EffectThrowIntoTheGoalTakesTheEffectDamage()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.HeroSettings.effectDamageBase = 6f;
                arena.Settings.HeroSettings.effectOpenSpeedBase1vs1 = 20f;
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                Catch(hero, arena.Match.ball);
                hero.heroController.SetActiveHeroControls(true);
                hero.heroController.PADMovement(1f, 0f);
                hero.heroController.EffectLaunch();
                EngineLoop.RunFrames(50, 0.02f);
                Assert.Equal(94f, arena.Match.goal2.hp);                  // the effect's 6, not a normal throw's 10
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void ParabolicThrowScalesWithIntellectNotStrength()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter.Settings settings = arena.Settings.HeroSettings;
                settings.parabolicSpeedBase1vs1 = 10f;
                settings.parabolicSpeedCoef1vs1 = 5f;
                settings.parabolicDamageBase = 2f;
                settings.ParabolicDamageCoef = 3f;
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                // Going by the comment, the first and third arguments change strength and
                // intellect from 100 to 50 and 200.
                hero.ChangeAttributes(-50, 0, 100, 0);                    // strength 50, intellect 200
                Catch(hero, arena.Match.ball);
                hero.heroController.SetActiveHeroControls(true);
                hero.heroController.PADMovement(1f, 0f);
                hero.heroController.ParabolicLaunch();
                EngineLoop.RunFrames(10, 0.02f);
                // The factor 2 is intellect 200 over 100. With strength, 50 over 100 would give 10
                // + 0.5 x 5 = 12.5 for speed and 2 + 0.5 x 3 = 3.5 for damage.
                Assert.Equal(20f, arena.Match.ball.ballBaseParameters.speed, 2);   // 10 + 2 x 5
                Assert.Equal(8f, arena.Match.ball.ballControllerParameters.damageBase, 2);   // 2 + 2 x 3
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void TeamChainsNoMorePassesThanTheMatchAllows()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.GameNetworkSettings.singleMode = false;
                // One pass in a row is allowed: the first goes through, the second is refused.
                arena.Settings.MatchSettings.maxPasses = 1;
                HeroCharacter passer = TestCreator.CreateHeroCharacter(playerNumber: 1, singleMode: false);     // (-5, 0, -3)
                HeroCharacter receiver = TestCreator.CreateHeroCharacter(playerNumber: 2, singleMode: false);   // (-5, 0, 3)
                Catch(passer, arena.Match.ball);
                passer.heroController.SetActiveHeroControls(true);
                // Aimed along +z, from the passer at z = -3 toward the receiver at z = 3.
                passer.heroController.Pass(new Vector2(0f, 1f));
                EngineLoop.RunFrames(40, 0.02f);
                Assert.False(passer.HaveBall());
                Assert.True(receiver.HaveBall());
                // The counter reads 1 after the single pass, which is the maxPasses just set.
                Assert.Equal(1, arena.Match.currentCountPass);

                receiver.heroController.SetActiveHeroControls(true);
                receiver.heroController.Pass(new Vector2(0f, -1f));       // a second pass in a row
                EngineLoop.RunFrames(20, 0.02f);
                Assert.True(receiver.HaveBall());

                Throw(receiver, 1f, 0f);                                  // a shot is still allowed
                EngineLoop.RunFrames(10, 0.02f);
                Assert.False(receiver.HaveBall());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void BallHeldFromTheServeIntoTheHoldersGoalIsAnOwnGoal()
        {
            using (var arena = new ArenaFixture())
            {
                ScoreManager scores = arena.InitializeWithScores();
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                BallController ball = arena.Match.ball;
                Match.Settings serve = arena.Settings.MatchSettings;
                // Speed and damage are 10 and both angle limits 45°, so the serve's path is fixed.
                serve.serveSpeed = serve.serveDamage = 10f;
                serve.serveMinAngle = serve.serveMaxAngle = 45f;
                serve.serveDistance = 7.07f;                                // from (0, 1, 5) into his hands at (-5, 0, 0)
                // The horizontal distance from (0, 1, 5) to (-5, 0, 0) is √(25 + 25) ≈ 7.07, the
                // serveDistance set above, so the serve lands in the hero's hands.
                arena.Match.SendServe(new ServeData { goal = 1 });
                EngineLoop.RunSeconds(4f, 0.02f);
                Assert.True(hero.HaveBall());

                arena.Match.goal1.BallImpactChecks(ball);                    // carried into his own goal
                Assert.True(arena.Match.goal1.hp < 100f);
                // Player 1's damage score goes below 0, so the own goal is subtracted from him.
                Assert.True(scores.GetPlayerScore(1).damage < 0);             // taken off, not credited
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void DecoyReachingTheHeroAndTheGoalInOneStepEndsOnce()
        {
            using (var arena = new ArenaFixture())
            {
                // In the stub's layer table, Player is layer 13 and Goal layer 17, so the mask is
                // 8192 | 131072 = 139264.
                arena.Settings.HeroSettings.whatCollidesWithFake = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Goal"));
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                hero.myTransform.position = new Vector3(-9f, 0f, 0f);        // in front of his goal
                BallController decoy = arena.Match.ball;
                // The match ball itself is turned into a decoy, then given to team 2.
                arena.Match.manageBall.ChangeParametersRealToFake(decoy.ballCondition, SkillData.SkillType.UltimateOffensive, false);
                decoy.ballCondition.skillNatureParameters.team = 2;
                // At 0.6 from the hero at x = -9, the decoy meets both the hero and the goal in
                // the same step.
                decoy.myTransform.position = new Vector3(-9.6f, 0f, 0f);     // in his hands and the goal
                EngineLoop.RunFrames(5, 0.02f);

                // A count of exactly 0 shows that the decoy ended once.
                Assert.Equal(0, arena.Match.manageBall.BallReferenceCount());
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void RoundEndingOverMendelaesTrapsLetsTheirHeroGoAndEndsTheirZurgs()
        {
            using (var arena = new ArenaFixture())
            {
                // The hero resources are added so that Mendelae and her settings file can be
                // loaded.
                Program.AddHeroResources();
                ((MendelaeSettings)Resources.Load(MendelaeSettings.gameSettingsFile)).doradusPrisonSettings.zurgSpawnChance = 1f;
                HeroCharacter korban = TestCreator.CreateHeroCharacter();
                HeroCharacter mendelae = TestCreator.CreateHeroCharacter(HeroNames.Names.Mendelae, playerNumber: 2, team: 2, padIndex: 2);
                mendelae.talentManager.build2BasicOffensive = true;       // a trap that catches nobody raises a zurg
                mendelae.SetCurrentEnergy(100f);
                // The ball reaches Mendelae as in Catch, 4 units away at 10 units a second, but
                // from her -x side.
                arena.Match.ball.myTransform.position = mendelae.myTransform.position + new Vector3(-4f, 0f, 0f);
                arena.Match.ball.myRigidbody.velocity = new Vector3(10f, 0f, 0f);
                EngineLoop.RunFrames(30, 0.02f);
                mendelae.heroController.SetActiveHeroControls(true);
                mendelae.heroController.Basic();                          // with the ball: three traps on Korban's side
                EngineLoop.RunFrames(20, 0.02f);
                // Korban is put on the first trap found; the other two catch nobody.
                korban.myTransform.position = Object.FindObjectOfType<MendelaeSkills.DoradussPrisonController>().transform.position;
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.True(korban.heroCondition.StateManager.IsActive(StateData.Type.Root));

                arena.Match.CustomEndRound();                             // the traps end, the other two's zurgs come and go
                EngineLoop.RunSeconds(1f, 0.02f);                         // past the zurgs' dig
                Assert.False(korban.heroCondition.StateManager.IsActive(StateData.Type.Root));
                MendelaeSkills.ZurgController[] zurgs = Object.FindObjectsOfType<MendelaeSkills.ZurgController>();
                // Only the two traps that caught nobody leave zurgs, and each is at rest after the
                // round ends.
                Assert.Equal(2, zurgs.Length);
                Assert.All(zurgs, zurg => Assert.Equal(Vector3.zero, zurg.myRigidbody.velocity));
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void MendelaesEnragedRegenerationEndsWithEachRound()
        {
            using (var arena = new ArenaFixture())
            {
                Program.AddHeroResources();
                HeroCharacter mendelae = TestCreator.CreateHeroCharacter(HeroNames.Names.Mendelae);
                mendelae.talentManager.build1Special = true;
                // Two rounds check that InitSpecialTalents raises the regeneration state again
                // each time, and that each round's end ends it.
                for (int round = 0; round < 2; round++)
                {
                    mendelae.InitSpecialTalents();
                    EngineLoop.RunFrames(2, 0.02f);
                    Assert.True(mendelae.heroCondition.StateManager.IsActive(StateData.Type.EnergyRegMod));
                    arena.Match.CustomEndRound();
                    EngineLoop.RunFrames(2, 0.02f);
                    Assert.False(mendelae.heroCondition.StateManager.IsActive(StateData.Type.EnergyRegMod));
                }
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }
    }
}

/*
 * Each test drives the game's own components inside EngineLoop, moving time forward with RunFrames
 * or RunSeconds at a fixed 0.02 s step and then checking the resulting state. Most tests open an
 * ArenaFixture in a using block, so the match is torn down even when an assert fails, and end by
 * checking that arena.Log holds no "[Exception]". Hero tests follow a fixed order: build settings,
 * make the prefab with Program.HeroPrefab, register the settings with EngineLoop.AddResource, and
 * only then create the hero with TestCreator. The ready-signal test skips the fixture and builds
 * its own Photon room, undoing it in finally.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Skills, the found match's start, the debug overlay and the engine's GUI, each run
    // through the game's own code on the ArenaFixture match.
    public class SkillAndSceneTests
    {
        /// <summary>
        /// All four base stats are 100 for every hero built here, so the two hero tests start from
        /// the same numbers.
        /// </summary>
        static InitHeroSettings Init()
        {
            return new InitHeroSettings { strength = 100, agility = 100, intellect = 100, endurance = 100 };
        }

        [Fact]
        public void SakarasDragonianShotsLeaveHerMouthHitTheGoalAndReleaseHer()
        {
            using (var arena = new ArenaFixture())
            {
                // One-bit layer mask: 1 shifted left by the Goal layer's index, so the Goal layer
                // is the only one in it.
                arena.Settings.HeroSettings.whatCollidesWithFake = 1 << LayerMask.NameToLayer("Goal");
                arena.Settings.HeroSettings.recoilStopCoef = 1000f;         // the catch's recoil ends at once
                SakaraSettings settings = ScriptableObject.CreateInstance<SakaraSettings>();
                settings.initSettings = Init();
                // The shot settings are edited in place on the object the Sakara settings already
                // hold, so they travel with it into the resource.
                DragonianShotsSettings shots = settings.dragonianShotsSettings;
                shots.controllerPrefab = EngineLoop.CreatePrefab("Shots");
                shots.controllerPrefab.AddComponent<DragonianShotsController>();
                shots.ballTrail = EngineLoop.CreatePrefab("Trail");
                shots.ballTrail.AddComponent<DragonianShootBallEffect>();
                // Each increment array holds one entry per launch, so both arrays have length 2.
                // The second shot gets 0.5 more damage and no extra speed, which matches the
                // 10-then-15 goal damage asserted further down.
                shots.launchsNumber = 2;
                shots.damageIncrementPerShot = new[] { 0f, 0.5f };
                shots.speedIncrementPerShot = new[] { 0f, 0f };
                Sakara prefab = Program.HeroPrefab<SakaraController, Sakara>("Sakara", null);
                // Registered before CreateHeroCharacter below, so the hero's setup can load these
                // settings under the settings class's file name.
                EngineLoop.AddResource(SakaraSettings.gameSettingsFile, settings);
                prefab.mouthReference = ArenaFixture.Child(prefab.gameObject, "Mouth").transform;
                // Her mouth sits 0.5 above the hero's root, which is the height the first shot is
                // expected to start from.
                prefab.mouthReference.localPosition = new Vector3(0f, 0.5f, 0f);

                HeroCharacter sakara = TestCreator.CreateHeroCharacter(HeroNames.Names.Sakara);
                // Controls are switched on and energy is set to full so the Basic and Ultimate
                // calls below are not ignored.
                sakara.heroController.SetActiveHeroControls(true);
                sakara.SetCurrentEnergy(100f);
                // The ball starts 4 units ahead and rolls back at 4 units/s, so it reaches her in
                // about 1 s. The 60 frames × 0.02 s = 1.2 s run leaves room for the catch.
                arena.Match.ball.myTransform.position = sakara.myTransform.position + new Vector3(4f, 0f, 0f);
                arena.Match.ball.myRigidbody.velocity = new Vector3(-4f, 0f, 0f);
                EngineLoop.RunFrames(60, 0.02f);
                Assert.True(sakara.HaveBall());

                sakara.heroController.PADMovement(1f, 0f);                 // aims at goal 2
                sakara.heroController.Ultimate();
                // Two frames let the ultimate spawn its controller. While the cast runs, her
                // movement must be blocked.
                EngineLoop.RunFrames(2, 0.02f);
                var shooter = Object.FindObjectOfType<DragonianShotsController>();
                Assert.NotNull(shooter);
                Assert.True(sakara.heroMovement.IsMoveBlocked());
                // Waiting castTime plus 0.1 s puts the run just past the first launch.
                EngineLoop.RunSeconds(shots.castTime + 0.1f, 0.02f);
                // The ball manager's current ball is the launched shot, not the one she holds.
                BallController first = arena.Match.manageBall.GetBallController(arena.Match.manageBall.GetCurrentIDBall());
                Assert.True(first.ballCondition.skillNatureParameters.fake);
                Assert.Equal(0.5f, first.myTransform.position.y, 3);                         // out of her mouth
                Assert.True(first.myTransform.position.x > sakara.myTransform.position.x);   // forward

                // Two more seconds let both shots reach goal 2 and let the skill finish.
                EngineLoop.RunSeconds(2f, 0.02f);
                Assert.Equal(75f, arena.Match.goal2.hp);                     // 10 + 15 from the two shots
                Assert.False(sakara.IsSkilling());
                Assert.False(sakara.heroMovement.IsMoveBlocked());
                Assert.True(sakara.HaveBall());                              // her ball stays hers
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        /// <summary>
        /// The meteor comes from the match's spawn pool, and a trigger with an object on the Floor
        /// layer counts as landing. The 1 s run is longer than its 0.5 s rainDestroyTime.
        /// </summary>
        [Fact]
        public void AStellarMeteorThatLandsGoesBackToThePool()
        {
            using (var arena = new ArenaFixture())
            {
                GameObject prefab = EngineLoop.CreatePrefab("Metheor");
                prefab.AddComponent<StellarMetheorController>();
                Transform metheor = arena.Match.spawnPool.Spawn(prefab.transform);
                StellarRainSettings settings = new StellarRainSettings { fallSpeed = 5f, rainDestroyTime = 0.5f };
                metheor.GetComponent<StellarMetheorController>().Initialize(settings, arena.Settings, null, arena.Match.spawnPool, null, arena.Match, null);
                // The collider is added to a plain object on the Floor layer and passed straight
                // to OnTriggerEnter, so no physics contact is needed.
                GameObject floor = new GameObject("Floor") { layer = LayerMask.NameToLayer("Floor") };
                metheor.GetComponent<StellarMetheorController>().OnTriggerEnter(floor.AddComponent<BoxCollider>());
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.False(arena.Match.spawnPool.IsSpawned(metheor));
            }
        }

        [Fact]
        public void MeteorsStillFallingWhenTheRainEndsGoBackToThePoolWithIt()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter caster = TestCreator.CreateHeroCharacter();
                GameObject rainPrefab = EngineLoop.CreatePrefab("Rain");
                rainPrefab.AddComponent<StellarRainController>();
                GameObject metheorPrefab = EngineLoop.CreatePrefab("Metheor");
                metheorPrefab.AddComponent<StellarMetheorController>();
                // A fall speed of 0.1 keeps meteors in the air, while a 0.5 s duration ends the
                // rain long before any can land.
                StellarRainSettings settings = new StellarRainSettings
                {
                    castEffect = FirstScene.PlayEffect(), metheorPrefab = metheorPrefab, duration = 0.5f, frequency = 4f, fallSpeed = 0.1f
                };
                Transform rain = arena.Match.spawnPool.Spawn(rainPrefab.transform);
                // The rain is tied to the caster's talent manager and network script and gets an
                // UltimateDefensive StartSkill event.
                rain.GetComponent<StellarRainController>().Initialize(settings, caster.talentManager, new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.StartSkill),
                    arena.Settings, true, caster.heroNetwork, arena.Match.spawnPool, arena.Match, null);
                // After 1 s the rain has spawned at least one meteor that is still falling.
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.NotEmpty(arena.Match.spawnPool.prefabPools["Metheor"].spawned);
                // That makes 3.5 s in total, by which point the rain and every meteor it spawned
                // must be back in the pool.
                EngineLoop.RunSeconds(2.5f, 0.02f);                         // the rain's 2 s after its end
                Assert.False(arena.Match.spawnPool.IsSpawned(rain));
                Assert.Empty(arena.Match.spawnPool.prefabPools["Metheor"].spawned);
            }
        }

        [Fact]
        public void ShunpoWithTalentOneCatchesTheBallAndBringsRyunosukeBack()
        {
            using (var arena = new ArenaFixture())
            {
                RyunosukeSettings settings = ScriptableObject.CreateInstance<RyunosukeSettings>();
                settings.initSettings = Init();
                settings.shunpoSettings.fadeInParticle = settings.shunpoSettings.fadeOutParticle = EngineLoop.CreatePrefab("Fade");
                Ryunosuke prefab = Program.HeroPrefab<RyunosukeController, Ryunosuke>("Ryunosuke", null);
                EngineLoop.AddResource(RyunosukeSettings.gameSettingsFile, settings);
                prefab.skinContainer = ArenaFixture.Child(prefab.gameObject, "Skin");

                HeroCharacter ryu = TestCreator.CreateHeroCharacter(HeroNames.Names.Ryunosuke);
                // Talent one of the basic defensive build is what lets Shunpo catch the ball.
                ryu.talentManager.build1BasicDefensive = true;
                ryu.heroController.SetActiveHeroControls(true);
                ryu.SetCurrentEnergy(100f);
                EngineLoop.RunFrames(2, 0.02f);
                BallController ball = arena.Match.ball;
                // The ball is marked as last launched by player 2 of team 2, then set moving
                // slowly along -x near the hero.
                ball.SetLastLaunchPlayerAndTeam(2, 2);
                ball.myTransform.position = new Vector3(-2f, 1f, 2f);
                ball.myRigidbody.velocity = new Vector3(-1f, 0f, 0f);
                Vector3 start = ryu.myTransform.position;

                // Within 0.5 s of Basic, he must hold the ball, the ball must be parented under
                // his transform, and his x must be back at the start to one decimal place.
                ryu.heroController.Basic();
                EngineLoop.RunSeconds(0.5f, 0.02f);
                Assert.True(ryu.HaveBall());
                Assert.Equal(ryu.myTransform, ball.myTransform.parent);
                Assert.Equal(start.x, ryu.myTransform.position.x, 1);       // back where he was
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void TheSecondPlayersReadySignalStartsTheHeroSelection()
        {
            // This test uses no ArenaFixture, so it resets the loop and sets up a two-player room
            // by hand.
            EngineLoop.Reset();
            PhotonNetwork.ConnectUsingSettings("test");
            PhotonNetwork.CreateRoom("match", new RoomOptions(), null);
            GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
            network.CurrentGlobalSelection.numberOfPlayers = 2;
            MenuNetwork menu = network.MenuNetwork;
            // An empty ready list means earlier signals cannot count toward this match.
            menu.PlayerReadyMatchFoundList = new List<int>();
            // MatchNetwork needs a PhotonView on the same object, so the view is added first.
            new GameObject("MatchNetwork").AddComponent<PhotonView>().gameObject.AddComponent<MatchNetwork>();
            List<object> started = new List<object>();
            // Every argument passed to the character-selection event is collected, so the event's
            // timing and payload can both be checked.
            PixelCustomMenuSystem.GameAction.onStartCharacterSelection.AddListener(started.Add);
            try
            {
                // Player 1's own ready signal. After 3 s, selection still has not started with
                // only one of two ready.
                menu.SendMatchFoundSignal(1);
                EngineLoop.RunSeconds(3f, 0.02f);
                Assert.Empty(started);                                       // one of two is ready

                // Sent by name to all targets with argument 2, so the local peer handles it as
                // player 2's ready signal.
                menu.photonView.RPC("Rpc008SendReadyMatchFoundSignal", PhotonTargets.All, 2);  // as from player 2
                EngineLoop.RunSeconds(1f, 0.02f);
                Assert.Empty(started);
                // Selection starts between 1 s and 2.1 s after the second signal, with a single
                // 30f argument.
                EngineLoop.RunSeconds(1.1f, 0.02f);
                Assert.Equal(new object[] { 30f }, started);
            }
            finally
            {
                // The event is reached through a static path, so the listener is removed here;
                // otherwise it would keep collecting in later tests.
                PixelCustomMenuSystem.GameAction.onStartCharacterSelection.RemoveListener(started.Add);
                PhotonNetwork.Disconnect();
                EngineLoop.Reset();
            }
        }

        [Fact]
        public void TheOverlayShowsAFrostedHerosData()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.HeroSettings.slowCurseParticle = EngineLoop.CreatePrefab("Slow");
                // The slow curse particle needs a ParticleSystem on it for frost to be enabled
                // without errors.
                arena.Settings.HeroSettings.slowCurseParticle.AddComponent<ParticleSystem>();
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                GameObject element = EngineLoop.CreatePrefab("Element");
                // The overlay clones this element per hero and writes into the Text on its "Text"
                // child.
                ArenaFixture.Child(element, "Text").AddComponent<Text>();
                DebugOnScreen overlay = new GameObject("Overlay").AddComponent<DebugOnScreen>();
                overlay.elementPrefab = element;
                overlay.charactersData = null;                              // the engine keeps no array of the unserialized Pair
                // The overlay works on a match in the Playing state.
                arena.Match.CurrentGameState = Match.GameState.Playing;
                EngineLoop.RunFrames(2, 0.02f);
                Assert.False(hero.heroCondition.StateManager.IsActive(StateData.Type.Frost));

                // After this call, the overlay's first entry must read one of three frost stacks
                // and sit 4 units above the hero.
                hero.heroCondition.StateManager.EnableFrost(1f, 1f, 0.3f, 1, 3);
                EngineLoop.RunFrames(2, 0.02f);
                Assert.True(hero.heroCondition.StateManager.IsActive(StateData.Type.Frost));
                Assert.Contains("Frost Stacks:  </color>1/3", overlay.charactersData[0].textComponent.text);
                Assert.Equal(hero.myTransform.position + Vector3.up * 4, overlay.charactersData[0].transform.position);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        [Fact]
        public void TheTestAnimationScenesButtonDropsTheBallInAndParksIt()
        {
            using (var arena = new ArenaFixture())
            {
                HeroCharacter hero = TestCreator.CreateHeroCharacter();
                GameObject go = new GameObject("GUI");
                // The object stays inactive while its references are assigned, so the component's
                // Awake and OnEnable only run once they are all set.
                go.SetActive(false);
                var gui = go.AddComponent<TestAnimationScene.GUITestAnimationController>();
                // One camera serves all four views.
                gui.topCamera = gui.frontCamera = gui.leftCamera = gui.rightCamera = new GameObject("Cam").AddComponent<Camera>();
                gui.pjRef = new GameObject("PJ").transform;
                hero.myTransform.SetParent(gui.pjRef);
                gui.ball = arena.Match.ball.myTransform;
                // The ball starts at -6.55, the same height "Hide Ball" must return it to.
                gui.ball.position = new Vector3(0f, -6.55f, 0f);
                go.SetActive(true);
                EngineLoop.RunFrames(2, 0.02f);

                // "Show Ball" must bring the ball up to about 2.0035 and mark player 3 as its last
                // player.
                GUI.Press("Show Ball");
                EngineLoop.RunFrames(1, 0.02f);
                Assert.Equal(2.003517f, gui.ball.position.y, 3);
                Assert.Equal(3, gui.ball.GetComponent<BallController>().GetLastPlayer());

                GUI.Press("Hide Ball");
                EngineLoop.RunFrames(1, 0.02f);
                Assert.Equal(-6.55f, gui.ball.position.y, 3);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }
    }
}

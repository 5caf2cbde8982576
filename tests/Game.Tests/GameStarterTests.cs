using System;
using System.Reflection;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A local 1vs1 started as the flow starts it: the selections are set, the gameplay scene is
    // loaded (GamePlaySceneLoaded) and GameStarter sets up the arena ArenaFixture holds, with the
    // scene's HUD, score board, rounds and observer.
    public class GameStarterTests
    {
        [Fact]
        public void LoadedArenaGetsBothHeroesTheBallFullGoalsAndStartsTheRounds()
        {
            using (var arena = new ArenaFixture())
            {
                arena.Settings.MatchSettings.CurrentGameType = Match.Settings.GameType.Local;
                arena.Settings.RoundsSettings = new RoundsManager.RoundsSettings { numberOfRounds = 3, fadeTime = 0.5f, selectionTalentTime = 30, cameraTransitionDuration = 1 };
                EngineLoop.AddResource("GUISettings", ScriptableObject.CreateInstance<GUISettings>());
                GUIControlller gui = Scene<GUIControlller>();
                gui.gameObject.AddComponent<PathologicalGames.SpawnPool>();
                GameObject endPhase = (GameObject)Field(gui, "endPhaseCanvas").GetValue(gui);
                EndGameController endGame = Fill(endPhase.AddComponent<EndGameController>(), 1);
                Fill(((GameObject)Field(endGame, "_winnerPanel").GetValue(endGame)).AddComponent<WinnerAnnounceController>(), 1);
                Scene<ScoreManager>();
                Scene<RoundsManager>();
                new GameObject("Observer").AddComponent<MatchObserver>();

                GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
                network.CurrentGlobalSelection = new GameNetworkManager.GlobalSelection { numberOfPlayers = 2, arena = 1 };
                network.CurrentHeroSelections = new[]
                {
                    new GameNetworkManager.HeroSelection { playerNumber = 1, team = 1, padIndex = 1, playerName = "Ann", profileData = new ProfileData(0, 0) },
                    new GameNetworkManager.HeroSelection { playerNumber = 2, team = 2, padIndex = 2, playerName = "CPU", profileData = new ProfileData(0, 0),
                        ControllingEntity = HeroController.EntityTypes.AIEasy }
                };
                network.GamePlaySceneLoaded();
                EngineLoop.RunFrames(5, 0.02f);

                Match match = arena.Match;
                Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(match.GetAllPlayers(), hero => hero.GetPlayerNumber()));
                Assert.Equal(-5f, match.GetPlayer(1).myTransform.position.x);
                Assert.Equal(5f, match.GetPlayer(2).myTransform.position.x);
                Assert.Equal(HeroController.EntityTypes.AIEasy, match.GetPlayer(2).heroController.ControllingEntity);
                Assert.NotNull(match.ball);
                Assert.Equal(100f, match.goal1.hp);
                Assert.Equal(100f, match.goal2.hp);
                Assert.Equal(Match.GameState.SelectTalents, match.CurrentGameState);
                Assert.Equal(FlowManager.FlowState.Gameplay, network.FlowManager.currentFlowState);
                Assert.DoesNotContain("[Exception]", arena.Log);
            }
        }

        static T Scene<T>() where T : Component
        {
            return Fill(new GameObject(typeof(T).Name).AddComponent<T>(), 2);
        }

        static FieldInfo Field(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        // The scene file's part: every serialized object, component, asset or sprite field left
        // empty gets a blank one (arrays get 7), and what is made is filled in turn, depth levels down.
        static T Fill<T>(T target, int depth)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    object value = f.GetValue(target);
                    if (!f.FieldType.IsArray && value != null && type.IsClass && type.IsSerializable && type.DeclaringType == typeof(GUIControlller))
                        Fill(value, depth);
                    if (!Makeable(type) || (f.FieldType.IsArray ? value != null && ((Array)value).Length > 0 : value as UnityEngine.Object != null)) continue;
                    if (!f.FieldType.IsArray) { f.SetValue(target, Make(type, depth)); continue; }
                    Array array = Array.CreateInstance(type, 7);
                    for (int i = 0; i < array.Length; i++) array.SetValue(Make(type, depth), i);
                    f.SetValue(target, array);
                }
            return target;
        }

        static bool Makeable(Type type)
        {
            return !type.IsAbstract && (type == typeof(GameObject) || type == typeof(Sprite) || typeof(Component).IsAssignableFrom(type)
                || typeof(ScriptableObject).IsAssignableFrom(type) || (type.IsSerializable && type.DeclaringType == typeof(GUIControlller)));
        }

        static object Make(Type type, int depth)
        {
            object made = type == typeof(GameObject) ? new GameObject() : type == typeof(Sprite) ? new Sprite()
                : type == typeof(Transform) ? new GameObject().transform : typeof(Component).IsAssignableFrom(type) ? new GameObject(type.Name).AddComponent(type)
                : typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
            return depth > 0 && !(made is GameObject) && !(made is Sprite) ? Fill(made, depth - 1) : made;
        }
    }
}

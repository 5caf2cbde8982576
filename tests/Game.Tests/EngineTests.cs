/*
 * Runs three of the game's small scripts through the static EngineLoop frame driver and checks
 * what each leaves in the scene. Each test first registers scenes or builds a prefab, then
 * advances time with RunFrames, RunSeconds or Step, then reads the loaded scene, positions or
 * rotations. The engine state is static, so the constructor clears it before every test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests that run frames must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The game's own small scripts, run by the frame loop as the engine would run them.
    public class EngineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every one of them.
        /// </summary>
        public EngineTests() { EngineLoop.Reset(); }

        [Fact]
        public void TransitionScreenLoadsTheSceneNamedInPlayerPrefs()
        {
            // Each scene is registered with a callback that builds its root object, so loading
            // "TransitionScene" creates the TransitionScreen.
            EngineLoop.AddScene("TransitionScene", () => new GameObject("Transition").AddComponent<TransitionScreen>());
            EngineLoop.AddScene("Arena", () => new GameObject("ArenaRoot"));
            // The transition screen is expected to read this key to pick the scene that follows
            // it.
            PlayerPrefs.SetString("SceneGameplayToLoad", "Arena");
            string loaded = null;
            // The handler keeps the name of the latest loaded scene, so it shows which load has
            // happened so far.
            SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;

            SceneManager.LoadScene("TransitionScene");
            // Three frames of 0.02 s make 0.06 s, short of the 0.1 s delay, so only the transition
            // scene has loaded by the asserts below.
            EngineLoop.RunFrames(3, 0.02f);   // its Invoke waits 0.1 s
            Assert.Equal("TransitionScene", loaded);
            Assert.NotNull(Object.FindObjectOfType<TransitionScreen>());

            // Five more frames bring the total to 0.16 s, past the delay. The TransitionScreen
            // being gone shows that Arena replaced the transition scene rather than being added
            // beside it.
            EngineLoop.RunFrames(5, 0.02f);
            Assert.Equal("Arena", SceneManager.GetActiveScene().name);
            Assert.Null(Object.FindObjectOfType<TransitionScreen>());
            Assert.NotNull(GameObject.Find("ArenaRoot"));
        }

        [Fact]
        public void ObjectRotatorTurnsItsChildrenAtItsRate()
        {
            // The prefab is only a template; only the copy made from it runs in the frame loop,
            // which the last assert checks.
            GameObject prefab = EngineLoop.CreatePrefab("Spinner");
            ObjectRotator rotator = prefab.AddComponent<ObjectRotator>();
            rotator.Axis = Vector3.up;
            rotator.AnglePerSecond = 90f;
            GameObject tip = new GameObject("Tip");
            tip.transform.SetParent(prefab.transform);
            tip.transform.localPosition = new Vector3(0f, 0f, 2f);

            // Instantiating the component returns the same component on the copy, and the copy
            // carries the Tip child with it.
            ObjectRotator spinner = Object.Instantiate(rotator, new Vector3(10f, 0f, 0f), Quaternion.identity);
            EngineLoop.RunSeconds(1f, 0.02f);

            // 90° per second about up for one second turns the tip's local offset (0, 0, 2) into
            // (2, 0, 0). Added to the spinner at x = 10, that gives x = 12 and z = 0. The
            // two-decimal tolerance absorbs rounding over the 50 steps.
            Vector3 tipPosition = spinner.transform.Find("Tip").position;
            Assert.Equal(12f, tipPosition.x, 2);
            Assert.Equal(0f, tipPosition.z, 2);
            Assert.Equal(0f, prefab.transform.rotation.eulerAngles.y, 3);   // the prefab itself never ran
        }

        [Fact]
        public void SetOrientationTurnsOnlyWhatIsUnderWallDown()
        {
            GameObject prefab = EngineLoop.CreatePrefab("Wall");
            prefab.AddComponent<SetOrientation>();
            prefab.transform.localRotation = Quaternion.Euler(0f, 45f, 0f);
            // One copy is parented under an object named WallDown and one is left at the root, so
            // the script's effect can be compared.
            Transform wallDown = new GameObject("WallDown").transform;

            GameObject under = Object.Instantiate(prefab, wallDown);
            GameObject free = Object.Instantiate(prefab);
            EngineLoop.Step(0.02f);

            // Both copies start from the prefab's 45° yaw. After one step, the parented copy reads
            // 180 and the free one reads 0.
            Assert.Equal(180f, under.transform.localEulerAngles.y, 2);
            Assert.Equal(0f, free.transform.localEulerAngles.y, 2);
        }
    }
}

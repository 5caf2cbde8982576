/*
 * Builds the profile's avatar picker and the hero poses window from bare objects, setting their
 * private fields by name, then drives them as a player would. The avatar test presses a locked
 * tile and an owned one, then checks which choice was saved. The poses test shows and hides a
 * window copied from its prefab and counts the active pose objects. The constructor resets the
 * engine loop and clears SaveDataManager's static cache, so each test starts from a fresh save.
 * Window attaches a window with its canvas and camera, and Child adds a RectTransform child.
 */
using System.Linq;
using System.Reflection;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The profile's avatar picker and the hero poses window, built as their scene holds them.
    public class HeroProfileMenuTests
    {
        public HeroProfileMenuTests()
        {
            EngineLoop.Reset();
            // Setting the private static field to null drops the cached save data. The avatar test
            // repeats this step to read back what was saved.
            typeof(SaveDataManager).GetField("data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        [Fact]
        public void AnOwnedAvatarIsChosenAndSavedAndALockedOneIsNot()
        {
            // Only avatar002 is owned. Of the three sprites, the one at index 2 should be
            // selectable and the others locked.
            SaveDataManager.Data.Inventory = new[] { new ItemInstance { CatalogVersion = "Avatar", ItemId = "avatar002" } };
            ProfileInfoScriptable profile = ScriptableObject.CreateInstance<ProfileInfoScriptable>();
            profile.AvatarSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
            // The prefab is the template tile for every avatar. Its image and its lock and
            // selected children are set on the prefab so that every copy has them.
            GameObject tile = EngineLoop.CreatePrefab("Avatar");
            ArenaFixture.Set(tile.AddComponent<NavegableButtonVisualElementController>(), "cachedRectTransform", tile.AddComponent<RectTransform>());
            ElementLoader loader = tile.AddComponent<ElementLoader>();
            ArenaFixture.Set(loader, "image", tile.AddComponent<Image>());
            ArenaFixture.Set(loader, "lockGameObject", Child("Lock", tile));
            ArenaFixture.Set(loader, "selectedGameObject", Child("Selected", tile));

            ProfileAvatarWindow window = Window<ProfileAvatarWindow>();
            ArenaFixture.Set(window, "avatarElement", tile);
            ArenaFixture.Set(window, "elementsParent", Child("Grid", window.gameObject).transform);
            ArenaFixture.Set(window, "profileAssetsContainer", profile);
            ArenaFixture.Set(window, "scroll", Child("Scroll", window.gameObject).AddComponent<Scrollbar>());
            // Three per row with three sprites fills exactly one row.
            ArenaFixture.Set(window, "elementsPerRow", 3);
            // PreloadInfo runs before Show, matching the order in which the window is used.
            window.PreloadInfo();
            window.Show(null);

            VisualElementController[] tiles = window.GetComponentsInChildren<VisualElementController>();
            // Pressing the locked tile leaves the saved choice at its default of 0.
            tiles[1].onPressEvent.Invoke();
            Assert.Equal(0, SaveDataManager.Data.ProfileInfo.AvatarSelected);
            tiles[2].onPressEvent.Invoke();
            typeof(SaveDataManager).GetField("data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Assert.Equal(2, SaveDataManager.Data.ProfileInfo.AvatarSelected);   // read back from the save
        }

        [Fact]
        public void APosesWindowMadeFromItsPrefabShowsAndHidesTheHerosPoses()
        {
            HeroPosesScriptable poses = ScriptableObject.CreateInstance<HeroPosesScriptable>();
            // Eight heroes with 1, 2, 3, 1, 2, 3, 1, 2 clips, from i % 3 + 1.
            poses.Heroes = Enumerable.Range(0, 8).Select(i => new HeroPosesScriptable.Character { Animations = new AnimationClip[i % 3 + 1] }).ToArray();
            GameObject prefab = EngineLoop.CreatePrefab("Poses");
            prefab.SetActive(false);
            HeroPosesWindow original = Window<HeroPosesWindow>(prefab);
            ArenaFixture.Set(original, "heroPoses", poses);
            ArenaFixture.Set(original, "elementSpawner", prefab.AddComponent<ElementSpawner>());
            ArenaFixture.Set(original, "elementPrefab", EngineLoop.CreatePrefab("Pose"));
            ArenaFixture.Set(original, "parentPanel", Child("Panel", prefab).transform);

            // Unity remaps references that point inside the copied hierarchy, so the copy's
            // parentPanel is its own Panel child, which the Find below returns.
            HeroPosesWindow window = Object.Instantiate(original);
            window.Show(null);
            Transform panel = window.transform.Find("Panel");
            // The sum counts 13 pose objects from the first seven heroes' clips.
            Assert.Equal(1 + 2 + 3 + 1 + 2 + 3 + 1, panel.childCount);   // seven heroes' poses
            Assert.Single(panel.Cast<Transform>(), p => p.gameObject.activeSelf);   // the first hero's one pose
            window.Hide();
            Assert.DoesNotContain(panel.Cast<Transform>(), p => p.gameObject.activeSelf);
        }

        /// <summary>
        /// A canvas with its own camera is made for each window. A new window object is made unless
        /// one is passed in.
        /// </summary>
        static T Window<T>(GameObject go = null) where T : WindowController
        {
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            go = go ?? new GameObject("Window", typeof(RectTransform));
            T window = go.AddComponent<T>();
            ArenaFixture.Set(window, "canvasRectTransform", canvas.transform);
            ArenaFixture.Set(window, "canvasCamera", canvas.AddComponent<Camera>());
            return window;
        }

        static GameObject Child(string name, GameObject parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            // The false argument keeps the child's local values instead of preserving its world
            // placement.
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}

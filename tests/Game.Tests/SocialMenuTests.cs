/*
 * Logs in as Ann against PlayFabBackend, builds the friend list window with its manager, counter
 * and row prefab by hand, then adds friends first with the window shown and then with it hidden.
 * Befriend makes a friendship through the backend's AddFriend cloud script and the accept call,
 * and returns the matching row from the manager's list. Hovered sends that row a mouse enter and
 * checks its state.
 */
using System.Reflection;
using Newtonsoft.Json.Linq;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using PlayFab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The friend list's rows that come from the backend while the list is open, and while it is
    // closed, can be hovered (and so pressed) in the open list.
    public class SocialMenuTests
    {
        [Fact]
        public void FriendRowsArrivingWhileTheListIsOpenOrClosedCanBeHovered()
        {
            EngineLoop.Reset();
            PlayFabBackend.Reset();
            // SaveDataManager's static data and server are cleared, so nothing from an earlier
            // login carries in.
            typeof(SaveDataManager).GetField("data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(SaveDataManager).GetField("server", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();
            settings.BackendSettings = new SaveDataServer.Settings { TitleId = "T" };
            EngineLoop.AddResource(GameSettings.gameSettingsFile, settings);
            foreach (string name in new[] { "Ann", "Bob", "Cid" })
                PlayFabBackend.Accounts.Add(new PlayFabBackend.Account { CustomId = name, PlayFabId = name, DisplayName = "_PC_" + name });
            PlayerPrefs.SetString("PlayFabCustomId", "Ann");
            SaveDataManager.Server.Login();

            GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            GameObject go = new GameObject("FriendList", typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(canvas.transform, false);
            SocialFriendListWindow window = go.AddComponent<SocialFriendListWindow>();
            FriendListManager list = go.AddComponent<FriendListManager>();
            FriendsCounter counter = go.AddComponent<FriendsCounter>();
            GameObject row = EngineLoop.CreatePrefab("FriendRow");
            // The hover check reads this controller, so it needs the row's RectTransform in its
            // cached field.
            ArenaFixture.Set(row.AddComponent<NavegableButtonVisualElementController>(), "cachedRectTransform", row.AddComponent<RectTransform>());
            Friend friend = row.AddComponent<Friend>();
            ArenaFixture.Set(friend, "friendName", new GameObject("Name").AddComponent<TextMeshProUGUI>());
            ArenaFixture.Set(friend, "stateIcon", new GameObject("State").AddComponent<Image>());
            ArenaFixture.Set(list, "friendPrefab", row);
            ArenaFixture.Set(list, "friendsContent", go.transform);
            ArenaFixture.Set(counter, "friendList", list);
            ArenaFixture.Set(counter, "counterText", new GameObject("Counter").AddComponent<TextMeshProUGUI>());
            ArenaFixture.Set(window, "acceptedConnectedFriendsCounter", counter);
            ArenaFixture.Set(window, "canvasRectTransform", canvas.transform);
            ArenaFixture.Set(window, "canvasCamera", new GameObject("Camera").AddComponent<Camera>());

            // Friend data is preloaded before the first Show, while Ann still has no friends.
            window.PreloadInfo();
            window.Show(null);
            Hovered(Befriend("Bob", list));
            // Cid is befriended while the window is hidden, so the second Show must make a row
            // that arrived in the meantime hoverable too.
            window.Hide();
            Friend cid = Befriend("Cid", list);
            window.Show(null);
            Hovered(cid);
        }

        static void Hovered(Friend friend)
        {
            // Raises the mouse enter directly, with no pointer or raycast involved.
            InputAction.mouseEnter.Invoke(friend.visualElementController);
            Assert.Equal(VisualElementController.States.Hover, friend.visualElementController.GetCurrentState());
        }

        // The player sends Ann a request and Ann accepts it; the sync after it brings the new friend.
        static Friend Befriend(string name, FriendListManager list)
        {
            // For "Bob", the account Bob runs AddFriend naming "_PC_Ann", and Ann then accepts
            // "_PC_Bob".
            PlayFabBackend.CloudScript["AddFriend"](PlayFabBackend.Accounts.Find(a => a.CustomId == name), new JObject { { "FriendName", "_PC_Ann" } });
            SaveDataManager.Server.AcceptFriend("_PC_" + name, null);
            // Returns null if no row with that name reached the list, which Hovered then fails on.
            return list.friends.Find(f => f.FriendNameWithTag == "_PC_" + name);
        }
    }
}

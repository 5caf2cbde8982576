/*
 * Drives the play-mode windows and the party manager with a live GameNetworkManager, checking
 * button states and party bookkeeping as party events fire. Each window sits inactive under a
 * canvas. Its buttons serve as its mode buttons, all elements and navigable elements, and its
 * private fields are set by name. Changing party state and then invoking
 * GameAction.onPartySizeChanged makes a shown window re-check its buttons. Each test resets
 * EngineLoop at its start and again in finally. Tests that connect PhotonNetwork with "test"
 * settings disconnect it in finally.
 */
using System.Collections.Generic;
using System.Reflection;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A party of two forming while the friendly tab is open lets its leader pick a 1v1 mode: the
    // first one is hovered, the other 1v1 one is enabled.
    public class MenuTests
    {
        [Fact]
        public void APartyFormingWhileTheFriendlyTabIsOpenEnablesThe1v1Modes()
        {
            EngineLoop.Reset();
            GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();
            // The settings are registered under GameSettings.gameSettingsFile so that lookups by
            // that name find this instance.
            settings.SyncClockSettings.MaxPingToStartMatchmaking = 0.3f;
            EngineLoop.AddResource(GameSettings.gameSettingsFile, settings);
            // Photon is connected before GameNetworkManager is created.
            PhotonNetwork.ConnectUsingSettings("test");
            try
            {
                GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
                GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
                GameObject go = new GameObject("Friendly", typeof(RectTransform));
                // The window object is kept inactive while its component is added and its fields
                // are set.
                go.SetActive(false);
                go.transform.SetParent(canvas.transform, false);
                PlayFriendlyModesWindow window = go.AddComponent<PlayFriendlyModesWindow>();
                // Four mode buttons; the same array serves all three of the window's element
                // lists.
                VisualElementController[] buttons = new VisualElementController[4];
                for (int i = 0; i < 4; i++)
                {
                    GameObject button = new GameObject("Mode" + i, typeof(RectTransform));
                    button.transform.SetParent(go.transform, false);
                    buttons[i] = button.AddComponent<NavegableButtonVisualElementController>();
                    // Each button's cached RectTransform is its own transform.
                    ArenaFixture.Set(buttons[i], "cachedRectTransform", button.transform);
                }
                ArenaFixture.Set(window, "modeButtons", buttons);
                ArenaFixture.Set(window, "canvasRectTransform", canvas.transform);
                ArenaFixture.Set(window, "canvasCamera", new GameObject("Camera").AddComponent<Camera>());
                ArenaFixture.Set(window, "allEllements", buttons);
                ArenaFixture.Set(window, "navigableElements", buttons);

                window.Show(null);
                Assert.Equal(VisualElementController.States.Disabled, buttons[0].GetCurrentState());   // no party yet

                // A party of two with this player as leader; the event below makes the shown
                // window re-check its buttons.
                network.PartyManager.IAmInParty = true;
                network.PartyManager.IAmTheLeader = true;
                network.PartyManager.PartyMemberInfo.Add(new PartyManager.PlayerPartyInfo());
                network.PartyManager.PartyMemberInfo.Add(new PartyManager.PlayerPartyInfo());
                GameAction.onPartySizeChanged.Invoke();

                // After the event, button 0 is hovered, button 2 is normal and button 1 stays
                // disabled.
                Assert.Equal(VisualElementController.States.Hover, buttons[0].GetCurrentState());
                Assert.Equal(VisualElementController.States.Normal, buttons[2].GetCurrentState());
                Assert.Equal(VisualElementController.States.Disabled, buttons[1].GetCurrentState());
            }
            finally
            {
                PhotonNetwork.Disconnect();
                EngineLoop.Reset();
            }
        }

        // The leader leaving a party of three disbands it; a friend's accept that comes while the
        // inviter is out of the main menu is refused, with no "accepted" alert, and can be sent again.
        [Fact]
        public void ALeaderLeavingDisbandsThePartyAndARefusedAcceptCanBeInvitedAgain()
        {
            EngineLoop.Reset();
            PhotonNetwork.ConnectUsingSettings("test");
            List<PopupManager.AlertInfo> alerts = new List<PopupManager.AlertInfo>();
            try
            {
                GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
                PartyManager party = network.PartyManager;
                party.IAmInParty = true;
                // Three members, with Bob first in the list.
                foreach (string name in new[] { "Bob", "Ann", "Eve" })
                    party.PartyMemberInfo.Add(new PartyManager.PlayerPartyInfo(name, 0, 0));
                // After Bob leaves, the manager reports that this player is no longer in a party.
                party.MemberLeft("Bob");
                Assert.False(party.IAmInParty);

                // Alerts are collected from the static event, and the listener is removed in
                // finally.
                GameAction.onEnableAlertPopup.AddListener(alerts.Add);
                // A pending request to Bob is recorded; his accept then arrives with no main menu
                // set up.
                party.PartyRequestSent.Add("Bob");
                network.MenuNetwork.PartyTargetConfirmInvite("Bob", 0);
                Assert.Empty(alerts);
                // The refused accept is dropped from the sent list, so Bob can be invited again.
                Assert.DoesNotContain("Bob", party.PartyRequestSent);
            }
            finally
            {
                GameAction.onEnableAlertPopup.RemoveListener(alerts.Add);
                PhotonNetwork.Disconnect();
                EngineLoop.Reset();
            }
        }

        // The local modes, disabled while the player is in a party, are usable again once the party
        // is gone.
        [Fact]
        public void TheLocalModesOpenAgainWhenThePartyIsGone()
        {
            EngineLoop.Reset();
            // The default settings are registered, and no Photon connection is made in this test.
            EngineLoop.AddResource(GameSettings.gameSettingsFile, ScriptableObject.CreateInstance<GameSettings>());
            try
            {
                GameNetworkManager network = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
                GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
                GameObject go = new GameObject("Local", typeof(RectTransform));
                go.SetActive(false);
                go.transform.SetParent(canvas.transform, false);
                PlayLocalModesWindow window = go.AddComponent<PlayLocalModesWindow>();
                GameObject button = new GameObject("Mode0", typeof(RectTransform));
                button.transform.SetParent(go.transform, false);
                VisualElementController[] buttons = { button.AddComponent<NavegableButtonVisualElementController>() };
                ArenaFixture.Set(buttons[0], "cachedRectTransform", button.transform);
                ArenaFixture.Set(window, "modeButtons", buttons);
                ArenaFixture.Set(window, "canvasRectTransform", canvas.transform);
                ArenaFixture.Set(window, "canvasCamera", new GameObject("Camera").AddComponent<Camera>());
                ArenaFixture.Set(window, "allEllements", buttons);
                ArenaFixture.Set(window, "navigableElements", buttons);

                // The party is set before Show, so the single mode starts disabled.
                network.PartyManager.IAmInParty = true;
                window.Show(null);
                Assert.Equal(VisualElementController.States.Disabled, buttons[0].GetCurrentState());

                // Clearing the party and firing the event returns the mode to Normal.
                network.PartyManager.IAmInParty = false;
                GameAction.onPartySizeChanged.Invoke();
                Assert.Equal(VisualElementController.States.Normal, buttons[0].GetCurrentState());
            }
            finally
            {
                EngineLoop.Reset();
            }
        }

        // The menu's chest controller listens to the static chest events; once its scene is gone
        // they no longer reach it.
        [Fact]
        public void AChestControllerOfAnUnloadedMenuNoLongerHearsTheChestEvents()
        {
            EngineLoop.Reset();
            // The controller is made and its object destroyed at once. Unity finishes a Destroy at
            // the end of the frame, so the Step completes it.
            Object.Destroy(new GameObject("Menu3DChests").AddComponent<Menu3DChestController>().gameObject);
            EngineLoop.Step(0.02f);

            // With no assertion, the test passes as long as this invoke completes without
            // throwing.
            GameAction.onChangeChest.Invoke(1);
        }
    }
}

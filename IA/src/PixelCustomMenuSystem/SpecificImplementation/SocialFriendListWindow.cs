/*
 * Shows the accepted friends list and keeps each friend's online state current. PreloadInfo has to
 * run before Show, because it is the only place acceptedFriends is set and Show reads it at once.
 * Show adds rows for accepted friends in save data that have none yet, searches elements, runs the
 * base Show, and starts a loop. Every 2 seconds that loop starts a Photon friend lookup that
 * writes InGame, Connected or Disconnected into the FriendListManager. Pressing a row sends a
 * party invite only if that friend is Connected, and the row shows Pressed for half a second.
 */
using System.Collections;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem.SpecificImplementation {

    using System.Collections.Generic;
    using Sirenix.OdinInspector;

    public class SocialFriendListWindow : GenericWindowController {

        [SerializeField]
        private FriendsCounter acceptedConnectedFriendsCounter;

        private FriendListManager acceptedFriends;

        UnityAction<object> onNewAcceptedFriend;
        [Range(0, 60)]
        float autoSyncFriendsTime = 20;

        public override void Show(UIManager uiManager) {

            // A saved friend gets a row only when no existing row has a FriendNameWithTag equal to
            // its TitleDisplayName, so opening the window again does not duplicate rows.
            foreach (var m_friend in SaveDataManager.Data.GetFriends(SaveData.FriendTag.ACCEPTED)) {
                bool exist = false;
                foreach (var acceptedFriend in acceptedFriends.friends) {
                    if (acceptedFriend.FriendNameWithTag == m_friend.TitleDisplayName)
                    {
                        exist = true;
                    }
                }
                if (!exist)
                {
                    acceptedFriends.SpawnMissingFriend(m_friend.TitleDisplayName);
                }
            }

            // Elements are searched again before base.Show, so the rows spawned here or while the
            // window was closed are included and shown.
            SearchElements();
            base.Show(uiManager);

            // The counter is refreshed at once from the current states, before the first
            // background lookup has finished.
            acceptedConnectedFriendsCounter.RefreshFriendCounter();
            StartCoroutine(UpdateFriendList());

            // Rows that exist now are bound here. Rows that arrive later through
            // onNewAcceptedFriend are bound in OnNewAcceptedFriend.
            foreach (Friend friend in acceptedFriends.friends) {
                subscribedEvents.AddAndBindToAction(OnInviteFriendPressed, friend.visualElementController.onPressEvent);
            }
            onNewAcceptedFriend = new UnityAction<object>(OnNewAcceptedFriend);
            subscribedEventsWithParameter.AddAndBindToAction(new[] { onNewAcceptedFriend }, new[] { GameAction.onNewAcceptedFriend });
        }

        public override void PreloadInfo() {
            acceptedFriends = GetComponent<FriendListManager>();
            acceptedFriends.PreloadFriendList();
            SearchElements();
        }

  
        void OnNewAcceptedFriend(object data)
        {
            // The event payload is an object and is converted to a Friend before the typed
            // overload handles it.
            OnNewAcceptedFriend(data.TransformToType<Friend>());
        }

        void OnNewAcceptedFriend(Friend friend)
        {
            // The new row is searched so it becomes selectable, then set to Normal and bound to
            // the invite handler, like the rows bound in Show.
            SearchElements();
            friend.visualElementController.ChangeState(VisualElementController.States.Normal);
            subscribedEvents.AddAndBindToAction(OnInviteFriendPressed, friend.visualElementController.onPressEvent);
        }

        /// <summary>
        /// The loop never ends by itself. Each pass starts a separate RefreshFriendList without
        /// waiting for it, so one lookup can still be running when the next begins.
        /// </summary>
        IEnumerator UpdateFriendList() {
            while (true) {
    
                StartCoroutine(RefreshFriendList());
                yield return new WaitForSeconds(2.0f);
            }
        }

        IEnumerator RefreshFriendList()
        {
            // Outside a Photon lobby the method stops here, and the counter refresh at the end is
            // skipped too.
            if (!PhotonNetwork.insideLobby)
            {
                yield break;
            }

            if (acceptedFriends.friends.Count > 0)
            {
                if (PhotonNetwork.Friends != null)
                {
                    // Old results are cleared so that a friend from an earlier lookup is not
                    // counted again.
                    PhotonNetwork.Friends.Clear();
                }
                
                // Null rows are skipped. The names sent are the FriendNameWithTag values, and
                // UpdateFriendStatus later matches rows by the returned friendInfo.Name.
                var friendNicknames = acceptedFriends.friends.Where(friend => friend != null).Select(friend => friend.FriendNameWithTag).ToArray();

                // If FindFriends returns false, nothing is awaited and no status changes, but the
                // counter is still refreshed.
                if (PhotonNetwork.FindFriends(friendNicknames))
                {
                    yield return new WaitForFindFriends();

                    if (PhotonNetwork.Friends != null)
                    {
                        for (int i = 0; i < PhotonNetwork.Friends.Count; i++)
                        {
                            FriendInfo friendInfo = PhotonNetwork.Friends[i];
                            // Online and in a room gives InGame, online but not in a room gives
                            // Connected, and offline gives Disconnected.
                            if (friendInfo.IsOnline)
                            {
                                acceptedFriends.UpdateFriendStatus(friendInfo.Name, friendInfo.IsInRoom ? Friend.State.InGame : Friend.State.Connected);
                            }
                            else
                            {
                                acceptedFriends.UpdateFriendStatus(friendInfo.Name, Friend.State.Disconnected);
                            }
                        }
                    }
                }
            }

            acceptedConnectedFriendsCounter.RefreshFriendCounter();
        }

  
        void OnInviteFriendPressed() {
            // currentElement is the row that raised the press, and its Friend component decides
            // whether an invite is allowed.
            Friend friend = currentElement.GetComponent<Friend>();
            if (friend.CurrentState != Friend.State.Connected) {
                return;
            }
            currentElement.ChangeState(VisualElementController.States.Pressed);
            StartCoroutine(DisablePress(currentElement));
            GameNetworkManager.Instance.MenuNetwork.PartyInviteRequest(friend.FriendNameWithTag, currentElement);
        }

        /// <summary>
        /// After 0.5 s the element returns to Hover if it is still current, otherwise to Normal.
        /// </summary>
        System.Collections.IEnumerator DisablePress(VisualElementController pressedElement) {
            yield return new WaitForSeconds(0.5f);
            // After 0.5 s the element returns to Hover if it is still current, otherwise
            // to Normal.
            pressedElement.ChangeState(currentElement == pressedElement ? VisualElementController.States.Hover : VisualElementController.States.Normal);
        }

    }
}

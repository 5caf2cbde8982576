/*
 * Lists received friend requests and lets the player send new ones. PreloadInfo must run first,
 * since it alone sets friendRequests. Show adds rows for RECEIVED friends in save data that have
 * none yet, searches elements, runs the base Show, and binds the add button, the new-request event
 * and each row. Adding a friend joins the dropdown's platform tag to the typed name, stops if that
 * name is already an accepted friend, and otherwise asks the server. Pressing a request row blocks
 * the window and opens an accept/decline popup. The chosen row is kept in lastFriend for the popup
 * actions, which unblock the window, delete the row and report the server result in an alert.
 */
using System.Collections;
using System.Linq;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using I2.Loc;

namespace PixelCustomMenuSystem.SpecificImplementation {

    using System.Collections.Generic;

    public class SocialRequestsWindow : GenericWindowController {
        [SerializeField]
        private TMP_Dropdown platformDropdown;
        [SerializeField]
        private TMP_InputField friendName;

        [SerializeField]
        private VisualElementController addFriendBtn;

        FriendListManager friendRequests;

        UnityAction<object> onNewFriendRequest;
        /// <summary>
        /// The request row whose popup is open. It is overwritten on every row press and read by
        /// AcceptFriend and DeclineFriend.
        /// </summary>
        Friend lastFriend;
        public override void Show(UIManager uiManager)
        {
            var friends = SaveDataManager.Data.GetFriends(SaveData.FriendTag.RECEIVED);
            
            for (int i = 0; i < friends.Length; i++)
            {
                var m_friend = friends[i];
                bool exist = false;
                // Duplicate check as in the friend list: a row with a matching FriendNameWithTag
                // blocks a new spawn.
                foreach (var request in friendRequests.friends)
                {
                    if (request.FriendNameWithTag == m_friend.TitleDisplayName)
                    {
                        exist = true;
                    }
                }
                if (!exist)
                {
                    friendRequests.SpawnMissingFriend(m_friend.TitleDisplayName);
                }
            }

            // Elements are searched again before base.Show so that freshly spawned rows take part.
            SearchElements();
            base.Show(uiManager);

            subscribedEvents.AddAndBindToAction(OnAddFriendButtonPressed, addFriendBtn.onPressEvent);

            onNewFriendRequest = new UnityAction<object>(OnNewFriendRequest);
            subscribedEventsWithParameter.AddAndBindToAction(new[]{onNewFriendRequest}, new[]{GameAction.onNewFriendRequest});
            
            foreach (Friend friend in friendRequests.friends) {
                subscribedEvents.AddAndBindToAction(OnRequestFriendButtonPressed, friend.visualElementController.onPressEvent);
            }
        }

        /// <summary>
        /// Unlike the friend list window, SearchElements is not called here; Show does it after
        /// spawning rows.
        /// </summary>
        public override void PreloadInfo() {
            friendRequests = GetComponent<FriendListManager>();
            friendRequests.PreloadFriendList();
        }
        
        void OnNewFriendRequest(object data)
        {
            var friend = data.TransformToType<Friend>();
            OnNewFriendRequest(friend);
        }

        void OnNewFriendRequest(Friend friend)
        {
            SearchElements();
            friend.visualElementController.ChangeState(VisualElementController.States.Normal);
            subscribedEvents.AddAndBindToAction(OnRequestFriendButtonPressed, friend.visualElementController.onPressEvent);
        }

        private void OnAddFriendButtonPressed()
        {
            // The dropdown value is an index into the platform tags. For example, tag T and typed
            // name abc give the name Tabc, which is then checked and sent.
            var platformTag = SaveDataManager.Data.GetPlatformTagByIndex(platformDropdown.value);
            var friendNameWithTag = platformTag + friendName.text;

            // Only an entry tagged _FRIENDS_ACCEPTED stops the request. Entries with null tags or
            // other tags still send it, and the null check keeps Contains from running on null.
            if (SaveDataManager.Data.Friends.Any(friend => friend.TitleDisplayName == friendNameWithTag && friend.Tags != null && friend.Tags.Contains("_FRIENDS_ACCEPTED")))
            {
                GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo((ScriptLocalization.Popups.FriendAlready).Replace("[name]", SaveData.GetCleanUserName(friendNameWithTag)), 5f));
                return;
            }

            // The result arrives in AddFriendCallback, which also shows the alert.
            SaveDataManager.Server.AddFriend(friendNameWithTag, AddFriendCallback);
        }

        void AddFriendCallback(PlayFabCallback<AddFriendCallbackData> result)
        {
            if (result.isSuccess)
            {
                // A success with an empty FriendName is still reported as an error, and the typed
                // name is kept.
                if (string.IsNullOrEmpty(result.success.FriendName)) {
                    EditorTools.EditorDebug.Log("Add friend callback error");
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.UnknowError, 5f));
                    
                }
                else {
                    // The input field is cleared only when the server returns a friend name.
                    friendName.text = string.Empty;
                    EditorTools.EditorDebug.Log("Add friend callback ok");
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo((ScriptLocalization.Popups.FriendAdded).Replace("[name]",SaveData.GetCleanUserName(result.success.FriendName)), 5f));
                }
            }
            else
            {
                EditorTools.EditorDebug.Log("Add friend callback error");
                // On failure the server's error value is shown as the alert text.
                GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(result.error.Error.ToString(), 5f));
            }
        }

        void OnRequestFriendButtonPressed() {
            Friend friend = currentElement.GetComponent<Friend>();

            currentElement.ChangeState(VisualElementController.States.Pressed);
            StartCoroutine(DisablePress(currentElement));
            // The window stays blocked until AcceptFriend or DeclineFriend, the popup's two
            // actions, unblocks it.
            WindowAction.onBlockWindow.InvokeIfNotNull(true);
            GameAction.onEnableDisplayPopup.InvokeIfNotNull(new PopupManager.DisplayInfo((ScriptLocalization.Popups.FriendRequestQuestion).Replace("[name]",SaveData.GetCleanUserName(friend.FriendNameWithTag)), ScriptLocalization.UIButtons.GeneralAccept, ScriptLocalization.UIButtons.GeneralCancel, AcceptFriend, DeclineFriend));
            // lastFriend is set right after the popup opens and is read later when one of its
            // actions runs.
            lastFriend = friend;
        }

        /// <summary>
        /// Restores Hover if the element is still current after 0.5 s, otherwise Normal.
        /// </summary>
        System.Collections.IEnumerator DisablePress(VisualElementController pressedElement) {
            yield return new WaitForSeconds(0.5f);
            pressedElement.ChangeState(currentElement == pressedElement ? VisualElementController.States.Hover : VisualElementController.States.Normal);
        }

        void AcceptFriend() {
            SaveDataManager.Server.AcceptFriend(lastFriend.FriendNameWithTag, AcceptFriendCallback);
            WindowAction.onBlockWindow.InvokeIfNotNull(false);
            // The row is removed and the window unblocked at once, without waiting for the server
            // callback.
            friendRequests.DeleteRequest(lastFriend);
        }

        void DeclineFriend() {
            SaveDataManager.Server.DeclineFriend(lastFriend.FriendNameWithTag, DeclineFriendCallback);
            WindowAction.onBlockWindow.InvokeIfNotNull(false);
            friendRequests.DeleteRequest(lastFriend);
    }

        /// <summary>
        /// On any success SearchElements runs again so navigation no longer includes the deleted
        /// row. An empty FriendName still shows the unknown-error alert.
        /// </summary>
        void AcceptFriendCallback(PlayFabCallback<AcceptFriendCallbackData> result) {
            if (result.isSuccess) {
                if (string.IsNullOrEmpty(result.success.FriendName)) {
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.UnknowError, 5f));
                    
                }
                else {
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo((ScriptLocalization.Popups.FriendAccepted).Replace("[name]",SaveData.GetCleanUserName(result.success.FriendName)), 5f));
                }
                SearchElements();

            }
            else {
                GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(result.error.Error.ToString(), 5f));
            }
        }

        /// <summary>
        /// Mirrors AcceptFriendCallback with the declined message.
        /// </summary>
        void DeclineFriendCallback(PlayFabCallback<DeclineFriendCallbackData> result) {
            if (result.isSuccess) {

                if (string.IsNullOrEmpty(result.success.FriendName)) {
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(ScriptLocalization.Popups.UnknowError, 5f));
                    
                }
                else {
                    GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo((ScriptLocalization.Popups.FriendDeclined).Replace("[name]",SaveData.GetCleanUserName(result.success.FriendName)), 5f));
                }
                SearchElements();

            }
            else {
                GameAction.onEnableAlertPopup.InvokeIfNotNull(new PopupManager.AlertInfo(result.error.Error.ToString(), 5f));
            }
        }
    }
}

/*
 * Fills a fixed set of party member slots from PartyManager.PartyMemberInfo and shows a
 * leave-party button while the local player is in a party. Awake caches each slot's PartyMember
 * component and the leave button's VisualElementController, and both Show and RefreshPartyStatus
 * rely on these. Show hides everything, then fills one slot per member. Disband and leave events
 * hide the panel again, and a party size change rebuilds it through RefreshPartyStatus.
 * PartyMemberInfo.Count must not exceed partyMembersGameObjects.Length, because slot i is indexed
 * straight from member i.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem.SpecificImplementation {
    public class SocialPartyWindow : GenericWindowController {

        [SerializeField]
        private GameObject[] partyMembersGameObjects;
        [SerializeField]
        private ProfileInfoScriptable profileInfo;
        [SerializeField]
        private PlatformInfoScriptable platformInfo;
        [SerializeField]
        private GameObject leavePartyGameObject;

        [SerializeField]
        private Sprite genericFrame;

        private PartyMember[] partyMemberFriendRef;
        private VisualElementController leavePartyBtn;

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);
            PanelInitialize();
            if (GameNetworkManager.Instance.PartyManager.IAmInParty) {
                // Member i goes into slot i. Its Avatar value is an index into
                // profileInfo.AvatarSprites. Unlike RefreshPartyStatus, this path does not set the
                // platform icon.
                for (int i = 0; i < GameNetworkManager.Instance.PartyManager.PartyMemberInfo.Count; i++) {
                    partyMemberFriendRef[i].FriendName.text = SaveData.GetCleanUserName(GameNetworkManager.Instance.PartyManager.PartyMemberInfo[i].Name);
                    partyMemberFriendRef[i].FriendAvatar.sprite = profileInfo.AvatarSprites[GameNetworkManager.Instance.PartyManager.PartyMemberInfo[i].Avatar];
                    partyMemberFriendRef[i].FriendFrame.sprite = genericFrame;
                    partyMembersGameObjects[i].SetActive(true);
                }
                leavePartyGameObject.SetActive(true);
            }
            // Both the disband and leave events just hide every slot and the leave button.
            subscribedEvents.AddAndBindToAction(PanelInitialize, GameAction.onPartyDisband);
            subscribedEvents.AddAndBindToAction(PanelInitialize, GameAction.onLeaveParty);
            subscribedEvents.AddAndBindToAction(OnLeavePartyBtnPressed, leavePartyBtn.onPressEvent);
            subscribedEvents.AddAndBindToAction(RefreshPartyStatus, GameAction.onPartySizeChanged);
        }

        void OnLeavePartyBtnPressed() {
            // The button only raises onLeaveParty, and the PanelInitialize binding on that same
            // event in Show hides the panel.
            GameAction.onLeaveParty.InvokeIfNotNull();
        }

        void PanelInitialize() {
            for (int i = 0; i < partyMembersGameObjects.Length; i++) {
                partyMembersGameObjects[i].SetActive(false);
            }
            leavePartyGameObject.SetActive(false);
        }

        /// <summary>
        /// Unlike Show, this fills slots even when IAmInParty is false and also sets each platform
        /// icon. The icon is looked up by the member's name through GetPlatformIndex.
        /// </summary>
        void RefreshPartyStatus() {
            for (int i = 0; i < partyMembersGameObjects.Length; i++) {
                partyMembersGameObjects[i].SetActive(false);
            }

            for (int i = 0; i < GameNetworkManager.Instance.PartyManager.PartyMemberInfo.Count; i++) {
                partyMemberFriendRef[i].FriendName.text = SaveData.GetCleanUserName(GameNetworkManager.Instance.PartyManager.PartyMemberInfo[i].Name);
                partyMemberFriendRef[i].FriendAvatar.sprite = profileInfo.AvatarSprites[GameNetworkManager.Instance.PartyManager.PartyMemberInfo[i].Avatar];
                partyMemberFriendRef[i].FriendFrame.sprite = genericFrame;
                partyMemberFriendRef[i].Platform.sprite = platformInfo.platformSprites[SaveDataManager.Data.GetPlatformIndex(GameNetworkManager.Instance.PartyManager.PartyMemberInfo[i].Name)];
                partyMembersGameObjects[i].SetActive(true);
            }
            if (GameNetworkManager.Instance.PartyManager.IAmInParty) {
                leavePartyGameObject.SetActive(true);
            }
        }

        void Awake() {
            // The cache arrays match partyMembersGameObjects index for index, so slot i and
            // partyMemberFriendRef[i] are the same member view.
            this.partyMemberFriendRef = new PartyMember[partyMembersGameObjects.Length];
            this.leavePartyBtn = leavePartyGameObject.GetComponent<VisualElementController>();

            for (int i = 0; i < partyMembersGameObjects.Length; i++) {
                partyMemberFriendRef[i] = partyMembersGameObjects[i].GetComponent<PartyMember>();
            }
        }

    }
}

/*
 * Redeems a voucher code typed by the player. A press of the redeem button blocks the window,
 * shows a loading state and runs WoRTools.AllChecks. If the checks pass, the input text goes to
 * the server, and its reply shows a success or error message in the info panel. Every path ends in
 * EndRedeem, which unblocks the window and resets the button, except the retry choice after error
 * 1, which reloads the InitReduced scene.
 */
using PixelCustomMenuSystem;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine;
using Sirenix.OdinInspector;
using PlayFab.ClientModels;
using PlayFab;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class VoucherCodesWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private VisualElementController redeemButton = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableInput input = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private GameObject infoPanel = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private TextMeshProUGUI infoText = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private Color errorColor = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private Color successColor = default;

        /// <summary>
        /// Set while a redeem is in progress, so extra presses are ignored until EndRedeem clears
        /// it.
        /// </summary>
        private bool redeemConcurrentCheck = false;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            infoPanel.SetActive(false);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, RedeemChecks, redeemButton.onPressEvent);
        }

        private void RedeemChecks() {
            if(redeemConcurrentCheck) {
                return;
            }
            
            infoPanel.SetActive(false);
            redeemConcurrentCheck = true;
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, true);
            redeemButton.ChangeState(VisualElementController.States.Loading);

            // Subscribed per attempt. Each handler removes both, so only one outcome is handled
            // and the next attempt starts with a single subscription.
            WoRTools.allChecksOk += ChecksOpenOk;
            WoRTools.chechFail += ChecksOpenError;
            
            WoRTools.AllChecks(new bool[] { true, true, true, true,false}, false);
        }

        private void ChecksOpenError(int error) {
            WoRTools.allChecksOk -= ChecksOpenOk;
            WoRTools.chechFail -= ChecksOpenError;

            // Error 1 offers a popup: accept reloads the InitReduced scene, and cancel ends the
            // redeem.
            if(error == 1) {//oldVersion
                GameAction.onEnableDisplayPopup.InvokeIfNotNull( new PopupManager.DisplayInfo( I2.Loc.ScriptLocalization.Popups.TryReconect, I2.Loc.ScriptLocalization.UIButtons.GeneralAccept,I2.Loc.ScriptLocalization.UIButtons.GeneralCancel, ReiniciarInit, EndRedeem));
            }
            else {
                EndRedeem();
            }
        }

        private static void ReiniciarInit() {
            SceneManager.LoadScene("InitReduced");
        }

        private void EndRedeem() {
            // Removes every listener on the shared ChestController.onOpenEvent, not only any added
            // here.
            ChestController.onOpenEvent.RemoveAllListeners();
            UnityEventHelper.InvokeIfNotNull(WindowAction.onBlockWindow, false);
            redeemConcurrentCheck = false;
            redeemButton.ChangeState(VisualElementController.States.Hover);
        }

        private void ChecksOpenOk() {
            WoRTools.allChecksOk -= ChecksOpenOk;
            WoRTools.chechFail -= ChecksOpenError;

            RedeemNow();
        }

        private void RedeemNow() {
            // Sends the input text as typed; RedeemReturn runs when the server replies.
            SaveDataManager.Server.RedeemCode(input.GetText(),RedeemReturn);
        }

        /// <summary>
        /// Both outcomes show the info panel with a localized message and its own color, then end
        /// the redeem.
        /// </summary>
        private void RedeemReturn(PlayFabCallback<RedeemCodeCallbackData> obj)
        {
            if (obj.isSuccess)
            {
                infoText.text = I2.Loc.ScriptLocalization.Get("Profile/VoucherSuccess");
                infoText.color = successColor;
                infoPanel.SetActive(true);
            }
            else
            {
                infoText.text = I2.Loc.ScriptLocalization.Get("Profile/VoucherError");
                infoText.color = errorColor;
                infoPanel.SetActive(true);
            }

            EndRedeem();
        }
    }
}

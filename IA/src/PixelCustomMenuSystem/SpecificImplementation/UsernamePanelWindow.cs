/*
 * Collects a nickname and sends it through SaveDataManager.Server.ChangeNickName. On success it
 * asks StartGame to move on to server selection, and on failure it shows a localized error. While
 * the request is pending, the window is blocked and the create button shows Loading, and Callback
 * undoes both. The showing flag makes Hide do nothing unless Show ran since the last Hide, so
 * repeated Hide calls reach base.Hide only once.
 */
namespace PixelCustomMenuSystem.SpecificImplementation
{
    using TMPro;
    using UnityEngine;
    using Sirenix.OdinInspector;

    /// <summary>
    /// This class shows a window to introduce the username of the user
    /// </summary>
    public class UsernamePanelWindow : GenericWindowController
    {
        [Space(10)]
        [SerializeField]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private VisualElementController createButton;

        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        private NavegableInput input;

        [SerializeField]
        [Space(10)]
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        private GameObject errorBox;

        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        [Space(10)]
        private TextMeshProUGUI txtError;

        private bool showing;

        public override void Show(UIManager uiManager)
        {
            this.showing = true;
            base.Show(uiManager);

            EventActionListHelper.AddAndBindToAction(this.subscribedEvents, this.CheckUser, this.createButton.onPressEvent);
        }

        public override void Hide(bool disableCanvas = true)
        {
            if (!this.showing)
                return;

            this.showing = false;
            base.Hide(disableCanvas);
        }

        #region HIDDEN METHODS

        private void CheckUser()
        {
            // Clears any earlier error before a new attempt.
            this.HideError();

            this.blockedWindow = true;
            this.createButton.ChangeState(VisualElementController.States.Loading);

            SaveDataManager.Server.ChangeNickName(input.GetText(), Callback);
        }

        private void Callback(PlayFabCallback<ChangeNickNameCallbackData> callback)
        {
            this.blockedWindow = false;
            // The button goes back to Hover, not Normal, whatever the result.
            this.createButton.ChangeState(VisualElementController.States.Hover);

            if (callback.isSuccess)
            {
                ((StartGame)uiManager).SelectServer();
            }
            else
            {
                // InvalidParams gets its own message; NameNotAvailable and every other error code
                // share the UserNotAvailable text.
                switch (callback.error.Error)
                {
                    case PlayFab.PlayFabErrorCode.InvalidParams:
                        this.ShowError(I2.Loc.ScriptLocalization.Init.UserInvalidParams);
                        break;
                    case PlayFab.PlayFabErrorCode.NameNotAvailable:
                        this.ShowError(I2.Loc.ScriptLocalization.Init.UserNotAvailable);
                        break;
                    default:
                        this.ShowError(I2.Loc.ScriptLocalization.Init.UserNotAvailable);
                        break;
                }
            }
        }

        private void ShowError(string newText)
        {
            // Sets the text before showing the box so the previous message never appears.
            this.txtError.text = newText;
            this.errorBox.SetActive(true);
        }

        private void HideError()
        {
            this.txtError.text = string.Empty;
            this.errorBox.SetActive(false);
        }
        #endregion
    }
}

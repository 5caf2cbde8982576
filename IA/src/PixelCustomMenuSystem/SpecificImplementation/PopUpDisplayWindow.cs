/*
 * Shows a popup with a message and two buttons. UpdateInfoBeforeShow sets the message, the button
 * labels and the two callbacks, and Show unblocks the buttons and binds them. Accept and Cancel
 * hide the popup first, then run and clear their callback. The onCloseDisplay action hides it
 * without running either callback.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using PixelCustomMenuSystem;
using TMPro;

namespace PixelCustomMenuSystem.SpecificImplementation 
{
    public class PopupDisplayWindow : GenericWindowController
    {
        [Space(10), BoxGroup("Class Parameters"), SerializeField] private VisualElementController acceptButton;
        [Space(10), BoxGroup("Class Parameters"), SerializeField] private TMPro.TextMeshProUGUI acceptText;

        [Space(10), BoxGroup("Class Parameters"), SerializeField] private VisualElementController cancelButton;
        [Space(10), BoxGroup("Class Parameters"), SerializeField] private TMPro.TextMeshProUGUI cancelText;

        [Space(10), BoxGroup("Class Parameters"), SerializeField] private TMPro.TextMeshProUGUI textDisplay;

        UnityAction acceptAction;
        UnityAction cancelAction;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            // Clears any block left from a previous use so the buttons respond again.
            blockedWindow = false;
            acceptButton.ChangeBlockState(false);
            cancelButton.ChangeBlockState(false);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, Accept, acceptButton.onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, Cancel, cancelButton.onPressEvent);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, Close, GameAction.onCloseDisplay);
        }

        public void UpdateInfoBeforeShow(PopupManager.DisplayInfo info)
        {
            textDisplay.text = info.textToShow;
            acceptAction = info.acceptEvent;
            cancelAction = info.cancelEvent;

            acceptText.text = info.acceptText;
            cancelText.text = info.cancelText;
        }

        private void Close()
        {
            Hide(false);
            acceptAction = null;
        }

        private void Accept()
        {
            Hide(false);

            // The callback runs after Hide and is then cleared, so one press runs it at most once.
            acceptAction?.Invoke();

            acceptAction = null;
        }

        private void Cancel()
        {
            Hide(false);

            cancelAction?.Invoke();

            // Clearing it means a later Cancel without a fresh UpdateInfoBeforeShow only hides the
            // popup.
            cancelAction = null;
        }
    }
}

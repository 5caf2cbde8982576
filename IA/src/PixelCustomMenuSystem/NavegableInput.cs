/*
 * A text field that navigation can edit. Each valid press toggles typing. Entering typing marks
 * the view as equipped and activates the input field. Leaving it refreshes the label, deactivates
 * the field and clears the EventSystem selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using UnityEngine.EventSystems;

namespace PixelCustomMenuSystem
{

    public class NavegableInput : NavegableButtonVisualElementController
    {

        [SerializeField] private TMP_InputField input;

        private bool writting;

        protected override void Init()
        {
            base.Init();
        }

        public override void Press()
        {
            if (!IsValidPress())
            {
                return;
            }

            base.Press();

            if (!writting)
            {
                writting = true;
                visualElementView.ChangeEquippedState(true);
                input.ActivateInputField();
            }
            else
            {
                Desactivate();
            }


        }

        private void Desactivate()
        {
            writting = false;
            visualElementView.ChangeEquippedState(false);
            input.ForceLabelUpdate();
            input.DeactivateInputField();

            EventSystem.current.SetSelectedGameObject(null);
        }

        public string GetText()
        {
            return input.text;
        }

        /// <summary>
        /// Entering Normal always ends typing, even when typing was not active, so moving off the
        /// element closes any edit in progress.
        /// </summary>
        protected override void Normal_Enter()
        {
            Desactivate();
            base.Normal_Enter();
        }
    }
}

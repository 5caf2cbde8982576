/*
 * Wraps a TextMeshPro dropdown so that menu navigation can open it. A valid press blocks the
 * window and opens the list. In the next LateUpdate, it finds the DropdownWindowController that
 * the list created, reparents it beside this element and hooks its close event to Cancel. Cancel
 * hides the list, unblocks the window and allows another press. Until Cancel runs, the open flag
 * makes any further press return early.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace PixelCustomMenuSystem
{
    public class NavegableDropdown : NavegableButtonVisualElementController
    {
        [SerializeField] private TMP_Dropdown dropdown;

        [HideInInspector]
        public UnityEvent onValueChanged = new UnityEvent();

        private bool exitRecalculate;
        private DropdownWindowController controller;

        private bool open;
        protected override void Init()
        {
            base.Init();
            dropdown.value = 0;
        }

        protected override void Show_Exit()
        {
            base.Show_Exit();

            DropdownWindowController dropDownController = dropdown.GetComponentInChildren<DropdownWindowController>();

            if (dropDownController != null)
                Destroy(dropDownController.gameObject);
        }

        public override void Press()
        {
            if (!IsValidPress())
            {
                return;
            }

            if(open)
            {
                return;
            }
            open = true;

            base.Press();
            WindowAction.onBlockWindow?.InvokeIfNotNull<object>(true);

            dropdown.interactable = true;
            dropdown.Show();

            // The list window is not looked up here right after dropdown.Show, but later in
            // LateUpdate.
            exitRecalculate = true;
        }

        private void LateUpdate()
        {
            if (!exitRecalculate)
            {
                return;
            }

            exitRecalculate = false;

            controller = dropdown.GetComponentInChildren<DropdownWindowController>();
            controller.onWindowClose.AddListener(Cancel);
            controller.navegableDropdown = this;
            // Reparents the list window to this element's parent and shows it. The dropdown then
            // stays non-interactable until the next press switches it back on.
            controller.transform.parent = transform.parent;

            controller.Show(null);
            dropdown.interactable = false;
        }

        /// <summary>
        /// Runs when the list window closes and undoes Press: it clears the open flag, drops the
        /// close listeners and unblocks the window that Press blocked.
        /// </summary>
        private void Cancel()
        {
            open = false;
            controller.onWindowClose.RemoveAllListeners();
            controller = null;
            dropdown.Hide();
            WindowAction.onBlockWindow?.InvokeIfNotNull<object>(false);
        }

        public TMP_Dropdown GetDropdown()
        {
            return dropdown;
        }

        public int GetIndex()
        {
            return dropdown.value;
        }

        /// <summary>
        /// Sets the selection, closes the list and raises onValueChanged. ChangeToValueIfExist, by
        /// contrast, sets the value without raising the event.
        /// </summary>
        public void ChangeIndex(int newIndex)
        {
            dropdown.value = newIndex;

            dropdown.Hide();

            onValueChanged?.InvokeIfNotNull();
        }

        public string GetValue()
        {
            return dropdown.options[dropdown.value].text;
        }

        /// <summary>
        /// Matches the option text exactly. If nothing matches, the selection stays as it was.
        /// </summary>
        public void ChangeToValueIfExist(string newValue)
        {
            int indexToChange = dropdown.options.FindIndex(o => o.text == newValue);

            if(indexToChange != -1)
            {
                dropdown.value = indexToChange;
            }
        }

        public void ClearOptions()
        {
            dropdown.ClearOptions();
        }

        public void AddOptions(List<string> options)
        {
            dropdown.AddOptions(options);
        }
    }
}

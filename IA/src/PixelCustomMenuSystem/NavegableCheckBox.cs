/*
 * A checkbox built on the navigable button: a valid press flips its on value, which shows or hides
 * the mark and raises both the value-changed event and the press event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace PixelCustomMenuSystem
{
    public class NavegableCheckBox : NavegableButtonVisualElementController
    {
        [SerializeField] private GameObject checkboxMark;

        private bool _isOn;

        [HideInInspector]
        public UnityEvent onValueChanged = new UnityEvent();

        public bool isOn
        {
            get { return _isOn; }
            // Setting the value raises both events even when the new value equals the old one.
            set
            {
                _isOn = value;

                checkboxMark.SetActive(isOn);

                onValueChanged?.InvokeIfNotNull();
                onPressEvent?.InvokeIfNotNull();
            }
        }

        public override void Press()
        {
            if (!IsValidPress())
            {
                return;
            }

            isOn = !isOn;
        }
    }
}

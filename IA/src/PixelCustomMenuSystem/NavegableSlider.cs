/*
 * A selector that steps through a list of values shown in a text field. It is driven either by a
 * real UI Slider or, in false-slider mode, by separate increment and decrement buttons. Init
 * builds the list from a numeric range or from the serialized strings, wires the chosen controls
 * and selects the first entry. Every change goes through SetNewPointer, which updates the text,
 * keeps the slider in step and raises onValueChanged when the entry reads as an int.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using UnityScript.Lang;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem
{
    public class NavegableSlider : NavegableButtonVisualElementController
    {
        [SerializeField] private TextMeshProUGUI text;

        [SerializeField] private bool falseSlider;

        [HideIf("IsFalseSlider")]
        [SerializeField] private Slider slider;

        [ShowIf("IsFalseSlider")]
        [SerializeField] private VisualElementController incrementButton;

        [ShowIf("IsFalseSlider")]
        [SerializeField] private VisualElementController decrementButton;

        [SerializeField] private bool numeric;

        [HideIf("Numeric")]
        [SerializeField] string[] values;

        [ShowIf("Numeric")]
        [SerializeField] int minValue;

        [ShowIf("Numeric")]
        [SerializeField] int maxValue;

        [ShowIf("Numeric")]
        [SerializeField] int increment;

        private int pointer;
        private Array privateArray;

        [HideInInspector]
        public UnityEventInt onValueChanged = new UnityEventInt();

        /// <summary>
        /// IsFalseSlider and Numeric are named in the Odin ShowIf and HideIf attributes, which
        /// decide which fields the inspector shows.
        /// </summary>
        private bool IsFalseSlider()
        {
            return falseSlider;
        }

        private bool Numeric()
        {
            return numeric;
        }

        protected override void Init()
        {
            base.Init();

            privateArray = new Array();

            if (numeric)
            {
                // Example: min 0, max 10, increment 5 gives 0, 5, 10. Max 9 gives 0, 5. An
                // increment of 0 or less gives only minValue.
                for (int i = minValue; i <= maxValue; i += increment)
                {
                    privateArray.Add(i);

                    if (increment <= 0)
                        break;
                }
            }
            else
            {
                privateArray = values;
            }

            if (falseSlider)
            {
                incrementButton.onPressEvent.AddListener(Increment);
                decrementButton.onPressEvent.AddListener(Decrement);
            }
            else
            {
                // Slider positions are list indexes. With 3 entries the slider runs from 0 to 2,
                // and its value is passed straight to SetNewPointer as the new index.
                slider.maxValue = privateArray.length - 1;
                slider.minValue = 0;

                slider.onValueChanged.AddListener(SetNewPointer);
            }

            SetNewPointer(0);
        }

        private void OnDestroy()
        {
            if (falseSlider)
            {
                incrementButton.onPressEvent.RemoveAllListeners();
                decrementButton.onPressEvent.RemoveAllListeners();

                if(slider != null)
                    slider.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Increment and Decrement move one entry and clamp at the list ends. With 3 entries,
        /// stepping past index 2 or below 0 leaves the pointer at that end.
        /// </summary>
        public void Increment()
        {
            pointer++;

            if (pointer >= privateArray.length)
            {
                pointer = privateArray.length - 1;
            }

            SetNewPointer(pointer);
        }

        public void Decrement()
        {
            pointer--;

            if (pointer < 0)
            {
                pointer = 0;
            }

            SetNewPointer(pointer);
        }

        public void SetNewPointer(float newPointer)
        {
            // The cast truncates the slider's float to an index, so 1.9 selects entry 1.
            pointer = (int)newPointer;
            text.text = privateArray[pointer].ToString();

            if (!falseSlider)
            {
                // Setting the slider to the whole index fires its listener again only when that
                // changes the value. For example, 1.9 becomes 1 and calls back once more, and the
                // second pass finds no change.
                slider.value = pointer;
            }

            // The event is raised only for entries that parse as an int.
            int parsedValue;
            if (int.TryParse(privateArray[pointer].ToString(), out parsedValue))
                onValueChanged?.InvokeIfNotNull(parsedValue);
        }

        /// <summary>
        /// Selects the first entry whose text equals newValue. If nothing matches, nothing changes
        /// and no event is raised.
        /// </summary>
        public void SetValue(string newValue)
        {
            for (int i = 0; i < privateArray.Count; i++)
            {
                if(privateArray[i].ToString() == newValue)
                {
                    SetNewPointer(i);
                    break;
                }
            }
        }

        public string GetValue()
        {
            return privateArray[pointer].ToString();
        }
    }
}

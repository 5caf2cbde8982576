// Stand-in for TextMesh Pro's input field: holds the text; ForceLabelUpdate copies it to
// the label. No keyboard here, so activating the field only starts and ends nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [SerializeField] TMP_Text m_TextComponent;

        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

        public string text { get; set; } = "";

        // Typed text goes to the focused field.
        public bool isFocused { get; private set; }

        public void ActivateInputField() { isFocused = true; }

        public void DeactivateInputField() { isFocused = false; }

        public void ForceLabelUpdate()
        {
            if (m_TextComponent != null) m_TextComponent.text = text;
        }
    }
}

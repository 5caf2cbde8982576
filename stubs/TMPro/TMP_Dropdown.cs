// Stand-in for TextMesh Pro's dropdown: a list of options and the chosen index (kept inside
// the options, as the real one). Show copies the template as the open list with one copy of
// the template's item (the object with its first Toggle) per option, labelled with the
// option's text; Hide destroys the list; the caption shows the chosen option's text. Nothing
// draws.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }

            public string text { get; set; }
        }

        [SerializeField] RectTransform m_Template;
        [SerializeField] TMP_Text m_CaptionText;
        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;
        GameObject m_Dropdown;

        public RectTransform template { get { return m_Template; } set { m_Template = value; } }
        public TMP_Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; } }
        public List<OptionData> options { get { return m_Options; } }

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                RefreshShownValue();
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string text in options) m_Options.Add(new OptionData(text));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null) m_CaptionText.text = m_Options.Count > 0 ? m_Options[m_Value].text : "";
        }

        public void Show()
        {
            if (!IsActive() || !interactable || m_Dropdown != null || m_Template == null) return;

            // The template is switched on while copied, so the copy starts active (as in the engine).
            GameObject templateGo = m_Template.gameObject;
            templateGo.SetActive(true);
            m_Dropdown = Instantiate(templateGo, transform, false);
            m_Dropdown.name = "Dropdown List";

            Toggle itemTemplate = m_Dropdown.GetComponentInChildren<Toggle>(true);
            if (itemTemplate != null)
            {
                GameObject itemGo = itemTemplate.gameObject;
                for (int i = 0; i < m_Options.Count; i++)
                {
                    GameObject item = Instantiate(itemGo, itemGo.transform.parent, false);
                    item.name = "Item " + i + ": " + m_Options[i].text;
                    TMP_Text label = item.GetComponentInChildren<TMP_Text>(true);
                    if (label != null) label.text = m_Options[i].text;
                }
                itemGo.SetActive(false);
            }
            templateGo.SetActive(false);
        }

        public void Hide()
        {
            if (m_Dropdown != null) Destroy(m_Dropdown);
            m_Dropdown = null;
        }
    }
}

// Stand-in for TextMesh Pro's text components: they hold the text and style the game sets
// and draw nothing.
using UnityEngine.UI;

namespace TMPro
{
    public enum FontStyles { Normal = 0 }

    public abstract class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public FontStyles fontStyle { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}

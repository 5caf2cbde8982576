/*
 * Extends the base show and hide of a window by turning its canvasPanel GameObject on when shown
 * and off when hidden.
 */
namespace PixelCustomMenuSystem.SpecificImplementation
{
    using UnityEngine;

    public class PauseWindowController : GenericWindowController
    {
        [SerializeField]
        private GameObject canvasPanel;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            this.canvasPanel.SetActive(true);
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);

            this.canvasPanel.SetActive(false);
        }
    }
}

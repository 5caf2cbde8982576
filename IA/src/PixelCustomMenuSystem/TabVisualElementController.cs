/*
 * Reports itself as a tab and as permanently pressed, and otherwise behaves as
 * VisualElementController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace PixelCustomMenuSystem
{
    public class TabVisualElementController : VisualElementController
    {
        public override bool IsTab { get { return true; } }
        public override bool PermanentPressed { get { return true; } }
    }
}

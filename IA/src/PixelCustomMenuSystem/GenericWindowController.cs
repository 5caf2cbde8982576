/*
 * Window controller whose Show passes the inspector-set actionConfig array to the base Show
 * overload that takes action configs.
 */
using PixelCustomMenuSystem;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    public class GenericWindowController : WindowController
    {
        [BoxGroup("Common properties")]
        [SerializeField, Space(10)]
        private ActionConfig[] actionConfig;

        public override void Show(UIManager uiManager)
        {
            this.Show(uiManager, actionConfig);
        }
    }
}

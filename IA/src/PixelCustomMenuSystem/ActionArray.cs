/*
 * Holds two serializable arrays of input action types and trigger action types, shown side by side
 * in the Odin inspector, with an error box displayed while neither array defines any entry.
 */
using Sirenix.OdinInspector;
using System;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class ActionArray
    {

        [DetailedInfoBox("Define algún evento", null, InfoMessageType.Error, "InstanceShowFunction")]
        [HorizontalGroup("g2", 0.5f, PaddingRight = 5)]
        [Space(6)]
        public InputAction.InputActionTypes[] inputAction;

        [Space(6)]
        [HorizontalGroup("g2", 0.5f, PaddingLeft = 5)]
        public TriggerAction.TriggerActionTypes[] triggerAction;

        bool InstanceShowFunction()
        {
            // A null array counts as undefined, so the error box still shows when the other array
            // has entries.
            if (inputAction == null || triggerAction == null)
                return true;
            else
            {
                return inputAction.Length == 0 && triggerAction.Length == 0;
            }
        }

    }
}

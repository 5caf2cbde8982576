using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
    /// <summary>
    /// onStart is static; each TriggerAction's Start raises it for the listeners added so far, then clears them.
    /// </summary>
    public class TriggerAction : MonoBehaviour
    {
        public enum TriggerActionTypes
        {
            OnStart
        }

        private void Start()
        {
            UnityEventHelper.InvokeIfNotNull(onStart);
            onStart.RemoveAllListeners();
        }

        public static UnityEvent onStart = new UnityEvent();
    }
}

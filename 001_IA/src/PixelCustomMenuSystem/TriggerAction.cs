using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
    /// <summary>
    /// onStart is static, so every TriggerAction's Start raises it for all listeners.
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
        }

        public static UnityEvent onStart = new UnityEvent();
    }
}

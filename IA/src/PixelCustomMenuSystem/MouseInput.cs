/*
 * Turns the VisualElementController's static pointer enter and exit events into
 * InputAction.mouseEnter and mouseExit, passing the hovered object along. It forwards an event
 * only when the mouse moved this frame, so a gamepad that moves the selection under a still cursor
 * does not count as a hover. It adds its listeners in Awake and removes them in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
    public class MouseInput : MonoBehaviour
    {
        UnityAction<object> onPointerEnter;
        UnityAction<object> onPointerExit;

        private void Awake()
        {
            // Kept in fields so OnDestroy removes the same delegates that Awake added.
            onPointerEnter = OnPointerEnter;
            onPointerExit = OnPointerExit;
            VisualElementController.onPointerEnterStatic.AddListener(onPointerEnter);
            VisualElementController.onPointerExitStatic.AddListener(onPointerExit);
        }

        private void OnDestroy()
        {
            VisualElementController.onPointerEnterStatic.RemoveListener(onPointerEnter);
            VisualElementController.onPointerExitStatic.RemoveListener(onPointerExit);
        }

        static void OnPointerEnter(object obj)
        {
            if (MouseIsMoving())
            {
                UnityEventHelper.InvokeIfNotNull(InputAction.mouseEnter, obj);
            }
        }
        static void OnPointerExit(object obj)
        {
            if (MouseIsMoving())
            {
                UnityEventHelper.InvokeIfNotNull(InputAction.mouseExit, obj);
            }
        }

        /// <summary>
        /// True when either mouse axis changed by more than 0.00001 this frame; InputAction also
        /// uses this to switch to PC.
        /// </summary>
        public static bool MouseIsMoving()
        {
            return Mathf.Abs(Input.GetAxis("mouse x")) > 0.00001f || Mathf.Abs(Input.GetAxis("mouse y")) > 0.00001f;
        }
    }
}

/*
 * Drives a navigable dropdown list window. On enable, every non-template instance removes its
 * first element and sets a flag. The next LateUpdate then collects the elements once, binds hover
 * to scrolling and press to changing the dropdown index, and marks the checkbox matching
 * navegableDropdown's current index. The controller-1 back action destroys the window. OnDisable
 * raises onWindowClose, hides the elements and clears every subscription.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Events;
using System.Collections;
using PixelCustomMenuSystem;
using UnityEngine.UI;

namespace PixelCustomMenuSystem
{
    public class DropdownWindowController : GenericWindowController
    {
        [HideInInspector]
        public UnityEvent onWindowClose = new UnityEvent();
        [SerializeField] private Scrollbar scroll;
        private const int           scrollFixedRange = 2;
        private Coroutine           scrollCoroutine;
        private bool                exitRecalculate;
        [HideInInspector]
        public NavegableDropdown navegableDropdown;

        private void OnEnable()
        {
            // The object named "Template" is skipped here and in OnDisable, so only its live
            // copies run this setup.
            if (this.gameObject.name == "Template") return;
            Destroy(allEllements[0]);
            // Binding is deferred to LateUpdate through this flag and runs once per enable.
            exitRecalculate = true;
            blockedWindow = false;
        }

        private void LateUpdate()
        {
            if (!exitRecalculate)
            {
                return;
            }

            exitRecalculate = false;

            SearchElements();

            for (int j = 0; j < navigableElements.Length; j++)
            {
                // Copies the loop index so each lambda captures its own value rather than the
                // shared counter.
                int i = j;

                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => SetScroll(i), navigableElements[i].onHoverEvent);

                var checkbox = navigableElements[i].GetComponent<NavegableCheckBox>();
                checkbox.enabled = true;
                // Each checkbox is moved to Show and then Normal so it starts visible in its
                // resting state.
                checkbox.ChangeState(VisualElementController.States.Show);
                checkbox.ChangeState(VisualElementController.States.Normal);

                // Only the checkbox matching the dropdown's current index is on and made current.
                // If none matches, firstElement becomes current below.
                if (i == navegableDropdown.GetIndex())
                {
                    AssignNewCurrentElement(checkbox);
                    checkbox.isOn = true;
                }
                else
                {
                    checkbox.isOn = false;
                }

                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => ChangeValue(i), navigableElements[i].onPressEvent);
            }

            if (null == currentElement && null != firstElement)
            {
                AssignNewCurrentElement(firstElement);
            }

            EventActionListHelper.AddAndBindToAction(subscribedEvents, SelfDestroy, InputAction.onController1Back);
        }

        private void ChangeValue(int i)
        {
            navegableDropdown.ChangeIndex(i);
        }

        private void SelfDestroy()
        {
            Destroy(this.gameObject);
        }

        private void OnDisable()
        {
            if (this.gameObject.name == "Template") return;
            UnityEventHelper.InvokeIfNotNull(onWindowClose);
            for (int i = 0; i < allEllements.Length; i++)
            {
                if (allEllements[i] != null)
                {
                    allEllements[i].ChangeState(VisualElementController.States.Hide);
                }
            }

            currentElement = null;
            if (null != subscribedEvents)
            {
                EventActionListHelper.UnsuscribeAndClear(subscribedEvents);
            }
            if (null != subscribedEventsWithParameter)
            {
                EventActionListHelper.UnsuscribeAndClear(subscribedEventsWithParameter);
            }
        }

        private void SetScroll(int param)
        {
            // Does nothing without an active scrollbar or while the mouse is moving, so only
            // non-mouse navigation scrolls the list.
            if (null == scroll || !scroll.gameObject.activeSelf || MouseInput.MouseIsMoving()) return;

            float totalElements = navigableElements.Length;
            float relativePos = param - scrollFixedRange;
            float scrollAssignedValue;

            // Keeps the hovered item about two rows from the edge. With 10 elements, items 0–1
            // give 1, item 4 gives 1 − 2/6 ≈ 0.67, and items 6–9 give 0.001.
            if (relativePos < 0)
            {
                scrollAssignedValue = 1;
            }
            else if (relativePos < totalElements - 2 * scrollFixedRange)
            {
                scrollAssignedValue = relativePos / (totalElements - 2 * scrollFixedRange);
                scrollAssignedValue = 1 - scrollAssignedValue;
            }
            else
            {
                scrollAssignedValue = 0.001f;
            }

            // A running scroll is stopped so two tweens don't fight over the scrollbar.
            if (null != scrollCoroutine)
            {
                StopCoroutine(scrollCoroutine);
            }

            scrollCoroutine = StartCoroutine(SmoothScroll(scrollAssignedValue, 0.3f, scroll));
        }

        static IEnumerator SmoothScroll(float aValue, float aTime, Scrollbar scroll)
        {
            float scrollPos = scroll.value;

            // t advances by deltaTime / aTime, so the lerp lasts about aTime seconds. The final
            // assignment lands exactly on the target.
            for (float t = 0f; t < 1; t += Time.deltaTime / aTime)
            {
                float newPos = Mathf.Lerp(scrollPos, aValue, t);
                scroll.value = newPos;
                yield return null;
            }

            scroll.value = aValue;
        }
    }
}

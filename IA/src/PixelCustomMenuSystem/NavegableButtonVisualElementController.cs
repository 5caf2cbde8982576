/*
 * Defines a navigable button's visual states as a fixed set of allowed moves between states, and
 * accepts a press only while the button is hovered. Disabled can be reached from Show, Normal,
 * Hover and Pressed. Hide can be reached from every other state but Show. Show can be reached only
 * from Hide, while Pressed and Loading can be entered only from Hover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace PixelCustomMenuSystem
{
    public class NavegableButtonVisualElementController : VisualElementController
    {
        public override bool Navegable { get { return true; } }

        protected override TransitionGroup<States> TransitionsGroup
        {
            // A new group is built on every read. Pressed has pairs only to Hover, Disabled and
            // Hide, so it has no direct pair back to Normal.
            get
            {
                return new TransitionGroup<States>
                (
                    new TransitionPair<States>(States.Show, States.Disabled),
                    new TransitionPair<States>(States.Normal, States.Disabled),
                    new TransitionPair<States>(States.Hover, States.Disabled),
                    new TransitionPair<States>(States.Pressed, States.Disabled),

                    new TransitionPair<States>(States.Show, States.Normal),
                    new TransitionPair<States>(States.Disabled, States.Normal),
                    new TransitionPair<States>(States.Normal, States.Hover),
                    new TransitionPair<States>(States.Hover, States.Normal),
                    new TransitionPair<States>(States.Pressed, States.Hover),
                    new TransitionPair<States>(States.Loading, States.Hover),
                    new TransitionPair<States>(States.Hover, States.Loading),
                    new TransitionPair<States>(States.Hover, States.Pressed),

                    new TransitionPair<States>(States.Disabled, States.Hide),
                    new TransitionPair<States>(States.Normal, States.Hide),
                    new TransitionPair<States>(States.Hover, States.Hide),
                    new TransitionPair<States>(States.Pressed, States.Hide),
                    new TransitionPair<States>(States.Loading, States.Hide),
                    new TransitionPair<States>(States.Hide, States.Show)
                );
            }
        }

        /// <summary>
        /// A press counts only when the current state is Hover, so a button in Normal, Pressed,
        /// Loading or Disabled ignores it.
        /// </summary>
        protected override bool IsValidPress()
        {
            return GetCurrentState() == States.Hover && !(GetCurrentState() == States.Disabled);
        }
    }
}

/*
 * Fear state with priority 3 that lets the ball be released. On enable it computes a flat unit
 * direction from the fear source toward the hero, that is, away from the source, and exposes it
 * through GetFearDirection. Recovery shortens its duration.
 */
using UnityEngine;

namespace HeroStates
{
    public class FearController : IPriorityState, IEnableState, IStopSkillState, IRecoveryState, IInmunity, IState
    {
        private HeroMovement heroMovement;
        private HeroCharacter heroCharacter;
        private Vector2 fearDirection;

        public FearController(HeroMovement heroMovement, HeroCharacter heroCharacter)
        {
            this.heroMovement = heroMovement;
            this.heroCharacter = heroCharacter;
        }

        public int Priority()
        {
            return 3;
        }

        public void SpecificEnable(StateData stateData)
        {
            CalculateFearDirection(stateData.sourcePosition);
        }

        /// <summary>
        /// Height is dropped before normalizing. Example: a source at (0,0,0) and the hero at
        /// (3,0,4) give (3,4), which normalizes to (0.6,0.8).
        /// </summary>
        private void CalculateFearDirection(Vector3 position)
        {
            Vector3 _directionDesired = (position - heroCharacter.myTransform.position);
            _directionDesired *= -1;
            fearDirection = new Vector2(_directionDesired.x, _directionDesired.z).normalized;

            // If the hero stands on the source in the ground plane, the normalized vector is zero,
            // so a fixed direction by team is used: team 1 goes left and any other team goes
            // right.
            if(fearDirection == Vector2.zero)
            {
                if(heroCharacter.GetTeam() == 1)
                {
                    fearDirection = Vector2.left;
                }
                else
                {
                    fearDirection = Vector2.right;
                }
            }
        }

        public bool HaveReleaseBall()
        {
            return true;
        }

        /// <summary>
        /// Removes a share of the remaining duration: 2 with a coefficient of 0.25 leaves 1.5.
        /// </summary>
        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.duration -= stateData.duration * recoveryCoef;
        }

        public Vector2 GetFearDirection()
        {
            return fearDirection;
        }
    }
}

/*
 * Knocked-down state with priority 1 that lets the ball be released. Enabling it blocks movement
 * and, on the local player, writes into the state data the angles of the hit relative to the
 * hero's facing. The visual side chooses the fall animation from those angles and plays a finish
 * clip when removed. Finishing unblocks movement, and recovery shortens the duration.
 */
using UnityEngine;


namespace HeroStates
{
    public class FelledController : IPriorityState, IEnableState, IStopSkillState, IVisualState, IFinishState, IFixedPositionState, IRecoveryState, IInmunity, IState
    {
        private HeroCharacter heroCharacter;
        private HeroNetwork heroNetwork;
        private HeroVisual heroVisual;
        private HeroMovement heroMovement;

        public FelledController(HeroVisual heroVisual, HeroMovement heroMovement, HeroCharacter heroCharacter, HeroNetwork heroNetwork)
        {
            this.heroCharacter = heroCharacter;
            this.heroNetwork = heroNetwork;
            this.heroVisual = heroVisual;
            this.heroMovement = heroMovement;
        }

        public int Priority()
        {
            return 1;
        }

        /// <summary>
        /// Only the local player's instance computes the angles, but every instance calls
        /// BlockMove.
        /// </summary>
        public void SpecificEnable(StateData stateData)
        {
            if (heroNetwork.isLocalPlayer)
            {
                CalculateFelledDirection(stateData);
            }
            heroMovement.BlockMove(false, true);
        }

        public bool HaveReleaseBall()
        {
            return true;
        }
            
        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.duration -= stateData.duration * recoveryCoef;
        }
            
        public void ActivateVisual(StateData stateData)
        {
            // The Felled flag keeps a repeated activation from restarting the animation.
            if (!heroVisual.anim.GetBool("Felled"))
            {
                heroVisual.FinishDashEffect();
                // An angle under 90 means the hit's velocity points roughly along the hero's
                // facing, which gives FelledDirection 1. A hit moving straight against the facing
                // measures 180 and gives 0.
                if (stateData.angleObjectDirection < 90)
                {
                    heroVisual.anim.SetFloat("FelledDirection", 1);
                }
                else
                {
                    heroVisual.anim.SetFloat("FelledDirection", 0);
                }
                heroVisual.anim.SetBool("Felled", true);
                heroVisual.anim.Play("Felled");
            }
        }

        public void DeactivateVisual(StateData stateData)
        {
            // The finish clip plays only if the hero was actually felled.
            if (heroVisual.anim.GetBool("Felled"))
            {
                heroVisual.anim.Play("FelledFinish");
            }
            heroVisual.anim.SetBool("Felled", false);
        }

        public void FinishState(StateData stateData)
        {
            heroMovement.UnblockMove();
        }

        /// <summary>
        /// Both vectors are flattened onto the ground plane before measuring. angleImpact is
        /// measured from the facing to the vector running from the source to the hero.
        /// </summary>
        private void CalculateFelledDirection(StateData stateData)
        {
            Vector3 _direction = new Vector3(stateData.velocity.x, 0, stateData.velocity.z).normalized;
            stateData.angleObjectDirection = Vector3.Angle(_direction, heroCharacter.myTransform.forward.normalized);
            Vector3 _directionObject = heroCharacter.myTransform.position - stateData.sourcePosition;
            _directionObject.y = 0; 
            stateData.angleImpact = Vector3.Angle(heroCharacter.myTransform.forward.normalized, _directionObject);
        }
    }
}

/*
 * Root state with priority 4 that keeps the ball. Enabling it calls BlockMove(true, true), where
 * the stun and felled states pass false first. Finishing unblocks movement, and recovery shortens
 * the remaining duration.
 */
using UnityEngine;

namespace HeroStates
{
    public class RootController : IPriorityState, IEnableState, IStopSkillState, IFinishState, IRecoveryState, IFixedPositionState, IInmunity, IState
    {
        private HeroMovement heroMovement;

        public RootController(HeroMovement heroMovement)
        {
            this.heroMovement = heroMovement;
        }

        public int Priority()
        {
            return 4;
        }

        public void SpecificEnable(StateData stateData)
        {
            heroMovement.BlockMove(true, true);
        }

        public bool HaveReleaseBall()
        {
            return false;
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.duration -= stateData.duration * recoveryCoef;
        }

        public void FinishState(StateData stateData)
        {
            heroMovement.UnblockMove();
        }
    }
}

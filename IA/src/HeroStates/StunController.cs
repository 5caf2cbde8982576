/*
 * Stun state with priority 2. Enabling it blocks movement, the ball is released, recovery shortens
 * the duration and finishing unblocks movement.
 */
using UnityEngine;

namespace HeroStates
{
    public class StunController : IPriorityState, IEnableState, IStopSkillState, IVisualState, IFinishState, IRecoveryState, IFixedPositionState, IInmunity, IState
    {
        private HeroVisual heroVisual;
        private HeroMovement heroMovement;

        private SoundManager soundManager;

        public StunController(HeroVisual heroVisual, HeroMovement heroMovement, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.heroMovement = heroMovement;
            this.soundManager = soundManager;
        }

        public int Priority()
        {
            return 2;
        }

        public void SpecificEnable(StateData stateData)
        {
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

        /// <summary>
        /// When a sound manager is present, the impact sound plays on every activation. The
        /// animation starts only if the hero is not already stunned, and it ends any dash effect
        /// first.
        /// </summary>
        public void ActivateVisual(StateData stateData)
        {
			if (soundManager != null)
				soundManager.PlayOneShotSound(SoundManager.SoundType.BallImpact, heroVisual.myTransform.position, heroVisual.heroCharacter.GetCharacterName());

            if (!heroVisual.anim.GetBool("Stun"))
            {
                heroVisual.FinishDashEffect();
                heroVisual.anim.SetBool("Stun", true);
                heroVisual.anim.Play("Stun");
            }
        }

        /// <summary>
        /// Only clears the flag; no finish clip plays, unlike the felled state.
        /// </summary>
        public void DeactivateVisual(StateData stateData)
        {
            heroVisual.anim.SetBool("Stun", false);
        }

        public void FinishState(StateData stateData)
        {
            heroMovement.UnblockMove();
        }
    }
}

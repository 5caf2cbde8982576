/*
 * Stamina-regeneration modifier marked as local-only. Enabling, disabling and finishing each make
 * the hero recompute its stamina regeneration.
 */
using UnityEngine;

namespace HeroStates
{
    public class StaminaRegModController : IEnableState, IJustLocalState, IDisableState, IFinishState, IState
    {
        private HeroCharacter heroCharacter;

        public StaminaRegModController(HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void SpecificEnable(StateData stateData)
        {
            heroCharacter.CalculateStaminaRegeneration();
        }

        public void SpecificDisable(StateData stateData)
        {
            heroCharacter.CalculateStaminaRegeneration();
        }

        public void FinishState(StateData stateData)
        {
            heroCharacter.CalculateStaminaRegeneration();
        }
    }
}

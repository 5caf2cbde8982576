/*
 * Applies a one-off change to the hero's vitality when the state is enabled, adding the state's
 * coef to energy and coef2 to stamina.
 */
using UnityEngine;

namespace HeroStates
{
    public class DrainController : IEnableState, INonCreateState, IJustLocalState
    {
        HeroCharacter heroCharacter;

        public DrainController( HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void SpecificEnable(StateData stateData)
        {
            ChangeCurrentVitality(stateData.coef, stateData.coef2);
        }

        public void ChangeCurrentVitality(float energyChangeValue, float staminaChangeValue)
        {
            var energy = heroCharacter.GetCurrentEnergy() + energyChangeValue;
            // Clamping keeps each value within 0 to 100: 90 plus 20 gives 100, and 10 minus 30
            // gives 0.
            var nextEnergyValue = Mathf.Clamp(energy, 0.0f, 100.0f);
            heroCharacter.SetCurrentEnergy(nextEnergyValue);

            var stamina = heroCharacter.GetCurrentStamina() + staminaChangeValue;
            var nextStaminaValue = Mathf.Clamp(stamina, 0.0f, 100.0f);
            heroCharacter.SetCurrentStamina(nextStaminaValue);
        }
    }
}

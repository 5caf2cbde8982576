/*
 * Recomputes the hero's energy regeneration when this state is enabled, disabled or finished, so
 * the rate is refreshed at each change; none of the three hooks reads the state data passed in.
 */
namespace HeroStates
{
    public class EnergyRegModController : IEnableState, IJustLocalState, IDisableState, IFinishState
    {
        HeroCharacter heroCharacter;

        public EnergyRegModController(HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void SpecificEnable(StateData stateData)
        {
            heroCharacter.CalculateEnergyRegeneration();
        }

        public void SpecificDisable(StateData stateData)
        {
            heroCharacter.CalculateEnergyRegeneration();
        }

        public void FinishState(StateData stateData)
        {
            heroCharacter.CalculateEnergyRegeneration();
        }
    }
}

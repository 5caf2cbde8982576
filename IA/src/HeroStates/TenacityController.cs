/*
 * Tenacity state marked as local-only. Enabling, disabling and finishing each make the hero re-run
 * InitParameters.
 */
using UnityEngine;

namespace HeroStates
{
    public class TenacityController : IEnableState, IDisableState, IFinishState, IJustLocalState, IState
    {
        private HeroCharacter heroCharacter;
        private StateController stateController;

        public TenacityController(HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void AssignController(StateController stateController)
        {
            this.stateController = stateController;
        }

        public void SpecificEnable(StateData stateData)
        {
            heroCharacter.InitParameters();
        }

        public void SpecificDisable(StateData stateData)
        {
            heroCharacter.InitParameters();
        }

        public void FinishState(StateData stateData)
        {
            heroCharacter.InitParameters();
        }
    }
}

/*
 * Attribute-modifier state. On enable, disable or finish it rebuilds the hero's attack, speed,
 * jump and stamina changes from scratch by summing four coefficients over every state in its
 * controller. AssignController must run first.
 */
using UnityEngine;

namespace HeroStates
{
    public class ModifiedController : IEnableState, IDisableState, IFinishState, IState
    {
        private HeroCharacter heroCharacter;
        private StateController stateController;

        public ModifiedController(HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void AssignController(StateController stateController)
        {
            this.stateController = stateController;
        }

        public void SpecificEnable(StateData stateData)
        {
            RecalculateAttributes();
        }

        public void SpecificDisable(StateData stateData)
        {
            RecalculateAttributes();
        }

        public void FinishState(StateData stateData)
        {
            RecalculateAttributes();
        }

        /// <summary>
        /// Each coefficient is rounded before it is added, so 1.4 and 1.4 give 1 + 1 = 2, where
        /// rounding the 2.8 sum would give 3. RoundToInt sends halves to the even number, so 2.5
        /// becomes 2. With no states, zero is passed for all four.
        /// </summary>
        public void RecalculateAttributes()
        {
            int attack = 0;
            int speed = 0;
            int jump = 0;
            int stamina = 0;

            for (int i = 0; i < stateController.States.Count; i++)
            {
                attack += Mathf.RoundToInt(stateController.States[i].coef);
                speed += Mathf.RoundToInt(stateController.States[i].coef2);
                jump += Mathf.RoundToInt(stateController.States[i].coef3);
                stamina += Mathf.RoundToInt(stateController.States[i].coef4);
            }

            heroCharacter.ChangeAttributes(attack, speed, jump, stamina);
        }
    }
}

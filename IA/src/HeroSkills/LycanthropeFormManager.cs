/*
 * Raises the local player's hero's recovery from the Felled and Stun states while the action is
 * active. CustomConfirmAction turns on both recoveries using bonuses from the talent settings.
 * CustomEndRound turns both off again. Non-local copies do nothing in either step, and the send
 * step is empty.
 */
using System;
using UnityEngine;

namespace HeroSkills
{
    public class LycanthropeFormManager : IAction, IEndRound, ISkill
    {
        private HeroCharacter heroCharacter;
        private YlwaSpecialTalentSettings settings;

        public LycanthropeFormManager(YlwaSpecialTalentSettings settings, HeroCharacter heroCharacter)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
        }

        public void CustomSendAction(SkillData skillData)
        {

        }

        public void CustomConfirmAction(SkillData skillData)
        {
            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                heroCharacter.heroCondition.StateManager.ActivateRecovery(StateData.Type.Felled, settings.fallRecoveryBonus);
                heroCharacter.heroCondition.StateManager.ActivateRecovery(StateData.Type.Stun, settings.stunRecoveryBonus);
            }
        }
        public void CustomEndRound()
        {
            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                // Deactivation takes only the state type, so it clears whatever recovery is set
                // for Felled and Stun, not just the values set in confirm.
                heroCharacter.heroCondition.StateManager.DeactivateRecovery(StateData.Type.Felled);
                heroCharacter.heroCondition.StateManager.DeactivateRecovery(StateData.Type.Stun);
            }
        }
    }
}

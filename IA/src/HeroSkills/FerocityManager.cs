/*
 * Grants the local player's hero a tenacity state when the action is confirmed and removes it when
 * the round ends. CustomConfirmAction keeps the id returned by EnableTenacity, and CustomEndRound
 * disables exactly that id. Confirm must therefore come before end of round. On non-local copies
 * both steps do nothing.
 */
using System;
using UnityEngine;


namespace HeroSkills
{
    public class FerocityManager : IAction, IEndRound, ISkill
    {
        private HeroCharacter heroCharacter;
        private YlwaSpecialTalentSettings settings;

        /// <summary>
        /// Id of the tenacity state made in CustomConfirmAction. It stays 0 until a confirm has run
        /// on the local player.
        /// </summary>
        private int tenacityID;

        public FerocityManager(YlwaSpecialTalentSettings settings, HeroCharacter heroCharacter)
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
                // The recoil reduction comes from the talent settings. Only the id of the returned
                // state is kept, for the later Disable call.
                tenacityID = heroCharacter.heroCondition.StateManager.EnableTenacity(false,
                false,
                settings.recoilReduction,
                9999f, true).id;
            }
        }
        public void CustomEndRound()
        {
            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                heroCharacter.heroCondition.StateManager.Disable(StateData.Type.Tenacity, tenacityID);
            }
        }
    }
}

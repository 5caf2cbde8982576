/*
 * Raises the caster team's damage: on send, the skill data gets a teamDamageIncrement damage
 * modifier for the caster's team, and on confirm the network component registers that skill data
 * as an offline skill modifier, while round end does nothing.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class WrathfulAuraManager : IAction, IEndRound, ISkill
    {
        private MendelaeSpecialTalentSettings settings;
        private HeroCharacter heroCharacter;
        private Match match;

        public WrathfulAuraManager(MendelaeSpecialTalentSettings settings, HeroCharacter heroCharacter)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
        }

        public void CustomConfirmAction(SkillData skillData)
        {
            heroCharacter.heroNetwork.RegisterOfflineSkillModifier(skillData);
        }

        public void CustomEndRound()
        {
        }

        public void CustomSendAction(SkillData skillData)
        {
            skillData.AddDamageModificator(heroCharacter.GetTeam(), settings.teamDamageIncrement, true);
        }
    }
}

/*
 * Implements the thirst for battle talent. Confirming the action subscribes a handler to the
 * hero's skill launch event. That handler gives the hero a temporary acceleration using the
 * coefficient and time from PryckonSpecialTalentSettings. At round end the handler is removed, but
 * only when the build2Special talent flag is set.
 */
namespace HeroSkills {
    using PryckonSkills;
    using UnityEngine;

    public class ThirstForBattleManager : IAction, IEndRound, ISkill {

        private PryckonSpecialTalentSettings settings;
        private HeroCharacter heroCharacter;

        public ThirstForBattleManager(PryckonSpecialTalentSettings settings, HeroCharacter heroCharacter) {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
        }

        public void CustomSendAction(SkillData skillData) {
          
        }


        public void CustomConfirmAction(SkillData skillData) {
            // Each confirm adds another subscription, so every later skill launch by this hero
            // triggers the acceleration until the handler is removed.
            heroCharacter.heroController.OnHeroLaunchSkill += OnHeroLaunchSkill;       
        }

        private void OnHeroLaunchSkill() {                   
            // Enables acceleration with the talent's coefficient and time; the remaining boolean
            // and null arguments are passed as they stand to the state manager.
            heroCharacter.heroCondition.StateManager.EnableAccelerate(false,true,settings.coefAceleratePryckonTalent,settings.timeAceleratePryckonTalent,true,null);           
        }

        /// <summary>
        /// The unsubscribe runs only if build2Special is true when the round ends.
        /// </summary>
        public void CustomEndRound() {
            if(heroCharacter.talentManager.build2Special) {
                heroCharacter.heroController.OnHeroLaunchSkill -= OnHeroLaunchSkill;
            }
            
        }
    }
}

/*
 * Counts the hero's launches during a round and marks every Nth one for a critical. Confirming
 * resets the counter and hooks OnHeroInitLaunch. Each launch increments the counter, and when it
 * reaches criticTalentHitAmount the launch data enables its critical probability modifier with 1
 * and the counter restarts. Ending the round clears the counter and unhooks the handler.
 */
using UnityEngine;
using PathologicalGames;

namespace HeroSkills
{
    public class PersistenceManager : IAction, IEndRound, ISkill
    {
        //Atributos
        private KorbanSpecialTalentSettings settings;
        private HeroCharacter heroCharacter;

        int launchNumber;

        public PersistenceManager(KorbanSpecialTalentSettings settings, HeroCharacter heroCharacter)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
        }

        public void CustomSendAction(SkillData skillData)
        {

        }

        public void CustomConfirmAction(SkillData skillData)
        {
            launchNumber = 0;
            heroCharacter.OnHeroInitLaunch += ApplyPersistanceLaunch;
        }

        public void CustomEndRound()
        {
            launchNumber = 0;
            heroCharacter.OnHeroInitLaunch -= ApplyPersistanceLaunch;
        }

        private void ApplyPersistanceLaunch(HeroLaunchData launchData)
        {
            launchNumber++;
            // With criticTalentHitAmount 3, launches 1 and 2 pass unchanged and launch 3 gets the
            // modifier. A value of 0 or 1 triggers it on every launch.
            if (launchNumber >= settings.criticTalentHitAmount)
            {
                launchData.EnableCriticProbabilityModificator(1f, true);
                launchNumber = 0;
            }
        }
    }
}

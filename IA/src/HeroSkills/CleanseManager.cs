using System;
using System.Collections;

namespace HeroSkills
{
    /// <summary>
    /// Sakara's basic defensive, the cleanse: a single action that spawns the cleanse on every
    /// client. The cleanse and its conditions live in SakaraController, which hands them in.
    /// </summary>
    public class CleanseManager : IAction, ISpecificCheck, ISkill
    {
        private HeroCharacter heroCharacter;
        private Func<SkillData, IEnumerator> launch;
        private Func<bool> check;

        public CleanseManager(HeroCharacter heroCharacter, Func<SkillData, IEnumerator> launch, Func<bool> check)
        {
            this.heroCharacter = heroCharacter;
            this.launch = launch;
            this.check = check;
        }

        public bool SpecificCheck()
        {
            return check();
        }

        public void CustomSendAction(SkillData skillData)
        {
        }

        public void CustomConfirmAction(SkillData skillData)
        {
            // The action already reached every client. The cleanse forwards its event to the
            // others itself, so that copy is marked None and their SkillController passes it by.
            skillData.eventType = SkillData.EventType.None;
            heroCharacter.StartCoroutine(launch(skillData));
        }
    }
}

using System;
using System.Collections;

namespace HeroSkills
{
    /// <summary>
    /// Sakara's ultimate defensive, the stellar rain. The rain starts when the cast is confirmed
    /// on every client, and the action that follows the cast releases Sakara. The rain lives in
    /// SakaraController, which hands its methods in.
    /// </summary>
    public class StellarRainManager : ICasteable, IAction, ISkill
    {
        private StellarRainSettings settings;
        private HeroCharacter heroCharacter;
        private Func<SkillData, IEnumerator> launch;
        private Action<SkillsNature> castFinish;

        public StellarRainManager(StellarRainSettings settings, HeroCharacter heroCharacter, Func<SkillData, IEnumerator> launch, Action<SkillsNature> castFinish)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.launch = launch;
            this.castFinish = castFinish;
        }

        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
        }

        public void ConfirmCast(SkillData skillData)
        {
            // The cast already reached every client. The local rain forwards its event to the
            // others itself (offline it comes straight back), so that copy is marked None and
            // the SkillController passes it by.
            skillData.eventType = SkillData.EventType.None;
            heroCharacter.StartCoroutine(launch(skillData));
        }

        public void CustomSendAction(SkillData skillData)
        {
        }

        public void CustomConfirmAction(SkillData skillData)
        {
            castFinish(null);
        }
    }
}

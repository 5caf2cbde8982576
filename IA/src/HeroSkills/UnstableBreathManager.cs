using System;

namespace HeroSkills
{
    /// <summary>
    /// Sakara's basic offensive, the smelly breath. The breath is let out when the cast is
    /// confirmed on every client and ends with the action that follows the cast, or with a stop
    /// during the cast. The breath itself lives in SakaraController, which hands its methods in.
    /// </summary>
    public class UnstableBreathManager : ICasteable, IAction, IStopSkill, IFinishSkill, ISkill
    {
        private UnstableBreathSettings settings;
        private HeroCharacter heroCharacter;
        private Action<SkillData> launch;
        private Action<SkillsNature> end;
        private Action<SkillData> stop;

        public UnstableBreathManager(UnstableBreathSettings settings, HeroCharacter heroCharacter, Action<SkillData> launch, Action<SkillsNature> end, Action<SkillData> stop)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.launch = launch;
            this.end = end;
            this.stop = stop;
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
            // The cast already reached every client. The breath forwards its event to the others
            // itself, so that copy is marked None and their SkillController passes it by.
            skillData.eventType = SkillData.EventType.None;
            launch(skillData);
        }

        public void CustomSendAction(SkillData skillData)
        {
        }

        /// <summary>
        /// The action after the cast only ends the skill; CustomEndSkill releases Sakara.
        /// </summary>
        public void CustomConfirmAction(SkillData skillData)
        {
        }

        public void SendStopSkill(SkillData skillData)
        {
        }

        public void ConfirmStopSkill(SkillData skillData)
        {
            stop(skillData);
        }

        public void CustomEndSkill()
        {
            // The breath's end clears skilling, so the slot is marked again for the controller's
            // own end that follows, which restarts the possession paused at the start.
            if (heroCharacter.skilling == SkillData.SkillType.BasicOffensive)
            {
                end(null);
                heroCharacter.Skilling(SkillData.SkillType.BasicOffensive);
            }
        }
    }
}

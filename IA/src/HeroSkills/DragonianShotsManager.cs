using System;

namespace HeroSkills
{
    /// <summary>
    /// Sakara's ultimate offensive, the dragonian shots. The shots controller starts when the
    /// cast is confirmed on every client, and ends the skill after its last shot, which releases
    /// Sakara. The shots live in SakaraController, which hands its methods in.
    /// </summary>
    public class DragonianShotsManager : ICasteable, IFinishSkill, ISkill
    {
        private DragonianShotsSettings settings;
        private HeroCharacter heroCharacter;
        private Action<SkillData> launch;
        private Action<SkillsNature> end;

        public DragonianShotsManager(DragonianShotsSettings settings, HeroCharacter heroCharacter, Action<SkillData> launch, Action<SkillsNature> end)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.launch = launch;
            this.end = end;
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
            launch(skillData);
        }

        public void CustomEndSkill()
        {
            // The shots' end clears skilling, so the slot is marked again for the controller's
            // own end that follows, which restarts the possession paused at the start.
            if (heroCharacter.skilling == SkillData.SkillType.UltimateOffensive)
            {
                end(null);
                heroCharacter.Skilling(SkillData.SkillType.UltimateOffensive);
            }
        }
    }
}

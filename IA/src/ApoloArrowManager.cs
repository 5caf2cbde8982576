namespace HeroSkills
{
    /// <summary>
    /// Korban's basic offensive skill. After the cast (the shield turning into a bow) it launches
    /// the ball as a skill shot; talent 1 adds damage and talent 2 adds speed.
    /// </summary>
    public class ApoloArrowManager : ICasteable, ILaunch, IStopSkill, ISkill
    {
        private ApoloArrowSettings settings;
        private HeroCharacter heroCharacter;

        public ApoloArrowManager(ApoloArrowSettings settings, HeroCharacter heroCharacter)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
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
        }

        public void SendLaunch(SkillData skillData)
        {
            // Built once on send, so every peer launches with the same data.
            HeroNormalLaunchData normalLaunchData = new HeroNormalLaunchData();
            normalLaunchData.direction = heroCharacter.GetLastDirection();
            normalLaunchData.isSkill = true;
            normalLaunchData.localDelay = SyncClock.Instance.GetDelayTime();
            normalLaunchData.defaultDirection = normalLaunchData.direction;
            normalLaunchData.position = heroCharacter.myTransform.position;

            // Coefficients are extra fractions: 0.5 turns damage 10 into 15.
            if (heroCharacter.talentManager.build1BasicOffensive)
            {
                normalLaunchData.EnableDamageModifier(settings.empowerCoef);
            }
            if (heroCharacter.talentManager.build2BasicOffensive)
            {
                normalLaunchData.EnableSpeedModifier(settings.accelerateCoef);
            }

            skillData.normalLaunchData = normalLaunchData;
        }

        public void ConfirmPreLaunch(SkillData skillData)
        {
        }

        public void ConfirmPostLaunch(SkillData skillData)
        {
        }

        public void EndLaunch()
        {
        }

        // A stop while casting cancels the arrow; SkillController releases the ball itself.
        public void SendStopSkill(SkillData skillData)
        {
        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }
    }
}

namespace HeroSkills
{
    /// <summary>
    /// A launch skill that throws several balls, RateTime seconds apart.
    /// </summary>
    public interface IMultiShot
    {
        int LaunchsNumber();

        float RateTime();

        /// <summary>
        /// Called for each ball of the shot, the real one or a new fake one.
        /// </summary>
        void CustomNewBall(SkillData skillData, BallController ballController);
    }
}

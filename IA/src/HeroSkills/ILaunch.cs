namespace HeroSkills
{
    /// <summary>
    /// A skill that launches the ball, run by LaunchSkill.
    /// </summary>
    public interface ILaunch
    {
        /// <summary>
        /// Fills the launch message before it is sent.
        /// </summary>
        void SendLaunch(SkillData skillData);

        void ConfirmPreLaunch(SkillData skillData);

        void ConfirmPostLaunch(SkillData skillData);

        void EndLaunch();
    }
}

namespace HeroSkills
{
    /// <summary>
    /// A skill that can be stopped while casting or multishooting.
    /// </summary>
    public interface IStopSkill
    {
        /// <summary>
        /// Fills the stop message before it is sent.
        /// </summary>
        void SendStopSkill(SkillData skillData);

        /// <summary>
        /// Runs on every client when an applied stop is confirmed.
        /// </summary>
        void ConfirmStopSkill(SkillData skillData);
    }
}

namespace HeroSkills
{
    /// <summary>
    /// A skill with a cast time before its launch, controllers or action.
    /// </summary>
    public interface ICasteable
    {
        float GetCastTime();

        /// <summary>
        /// Fills the cast message before it is sent.
        /// </summary>
        void SendCast(SkillData skillData);

        /// <summary>
        /// Runs on every client when the cast is confirmed.
        /// </summary>
        void ConfirmCast(SkillData skillData);
    }
}

namespace HeroSkills
{
    /// <summary>
    /// A skill that does a single action instead of launching or spawning controllers.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Fills the action message before it is sent.
        /// </summary>
        void CustomSendAction(SkillData skillData);

        /// <summary>
        /// Runs on every client when the action is confirmed.
        /// </summary>
        void CustomConfirmAction(SkillData skillData);
    }
}

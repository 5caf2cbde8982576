namespace HeroSkills
{
    /// <summary>
    /// One object spawned by a controllable skill. Controllable starts it, finishes it and
    /// lets it pick the visitor overload that fits it.
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Starts the controller once any delay compensation has been waited out.
        /// </summary>
        void StartEffect(SkillData skillData);

        /// <summary>
        /// Ends the visual side at once on despawn.
        /// </summary>
        void FinishVisualEffect(SkillData skillData);

        /// <summary>
        /// Ends the logic side, after the pre-finish wait when the skill has one.
        /// </summary>
        void FinishAction(SkillData skillData);

        /// <summary>
        /// Calls back the visitor overload for this controller's kind.
        /// </summary>
        void Accept(IControllerVisitor iControllerVisitor, SkillData skillData);
    }
}

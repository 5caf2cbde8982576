namespace HeroSkills
{
    /// <summary>
    /// A skill that spawns controllers. Controllable asks it how many to spawn, lets it
    /// fill the spawn message, and has it create each controller.
    /// </summary>
    public interface IControllable
    {
        int NumberControllersSpawn(SkillData skillData);

        /// <summary>
        /// Fills the spawn message before it is sent.
        /// </summary>
        void CustomSend(SkillData skillData);

        /// <summary>
        /// True when the spawn is applied locally at once and sent to the others only.
        /// </summary>
        bool IsAInstantSkill();

        IController InitializeController(SkillData skillData, int index);
    }
}

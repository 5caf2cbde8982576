namespace HeroSkills
{
    /// <summary>
    /// Receives the skill events that are not one of the common phases.
    /// </summary>
    public interface ICustomEvent
    {
        void ManageEvent(SkillData skillData);
    }
}

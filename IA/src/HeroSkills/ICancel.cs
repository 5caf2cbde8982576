namespace HeroSkills
{
    /// <summary>
    /// Undoes what the skill prepared when its start or spawn is cancelled.
    /// </summary>
    public interface ICancel
    {
        void CustomCancel(SkillData skillData);
    }
}

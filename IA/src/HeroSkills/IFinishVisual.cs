namespace HeroSkills
{
    /// <summary>
    /// Visual of the end of the skill.
    /// </summary>
    public interface IFinishVisual
    {
        void EndSkill();
    }
}

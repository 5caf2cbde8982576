namespace HeroSkills
{
    /// <summary>
    /// Visual of the action.
    /// </summary>
    public interface IActionVisual
    {
        void CustomActionEffect(SkillData skillData);
    }
}

namespace HeroSkills
{
    /// <summary>
    /// The logic object of one hero skill, handed to SkillController (and from it to
    /// Controllable and LaunchSkill), which look up its optional features by casting it to
    /// the other skill interfaces.
    /// </summary>
    public interface ISkill
    {
    }
}

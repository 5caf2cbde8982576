namespace HeroSkills
{
    /// <summary>
    /// The visual object of one hero skill, handed to SkillVisual, which looks up its
    /// optional visual features by casting it to the *Visual interfaces.
    /// </summary>
    public interface ISkillVisual
    {
    }
}

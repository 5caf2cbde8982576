namespace HeroSkills
{
    /// <summary>
    /// A check of the skill's own, made after the energy check.
    /// </summary>
    public interface ISpecificCheck
    {
        bool SpecificCheck();
    }
}

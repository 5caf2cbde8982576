namespace HeroSkills
{
    /// <summary>
    /// A new spawn is refused while the controller count is at the IControllableLimit
    /// limit.
    /// </summary>
    public interface IControllableDeny
    {
    }
}

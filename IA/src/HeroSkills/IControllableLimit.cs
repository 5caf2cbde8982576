namespace HeroSkills
{
    /// <summary>
    /// Caps the number of controllers alive at once.
    /// </summary>
    public interface IControllableLimit
    {
        int NumberControllersLimit();
    }
}

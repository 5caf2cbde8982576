namespace HeroSkills
{
    /// <summary>
    /// No limit on the number of controllers alive at once.
    /// </summary>
    public interface IControllableUnlimit
    {
    }
}

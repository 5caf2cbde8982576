namespace HeroSkills
{
    /// <summary>
    /// All controllers of one spawn travel in a single message.
    /// </summary>
    public interface IControllableSimpleSpawn
    {
    }
}

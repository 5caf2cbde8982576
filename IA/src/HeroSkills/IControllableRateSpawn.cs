namespace HeroSkills
{
    /// <summary>
    /// Controllers are spawned one message at a time, this many seconds apart.
    /// </summary>
    public interface IControllableRateSpawn
    {
        float RateSpawSeconds();
    }
}

namespace HeroSkills
{
    /// <summary>
    /// Each controller lives for a set time; the owning local player despawns it when its
    /// timer runs out.
    /// </summary>
    public interface IControllableTime
    {
        float GetDuration();
    }
}

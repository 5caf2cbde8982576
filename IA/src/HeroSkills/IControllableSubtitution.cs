namespace HeroSkills
{
    /// <summary>
    /// At the controller limit, the oldest controller is despawned to make room for the
    /// new one.
    /// </summary>
    public interface IControllableSubtitution
    {
    }
}

namespace HeroSkills
{
    /// <summary>
    /// The skill's controllers receive its custom events (through ICustomEvent).
    /// </summary>
    public interface IControllableEvent
    {
    }
}

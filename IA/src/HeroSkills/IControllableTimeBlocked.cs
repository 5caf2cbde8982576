namespace HeroSkills
{
    /// <summary>
    /// The hero effect of the skill ends after a set time instead of at once.
    /// </summary>
    public interface IControllableTimeBlocked
    {
        float GetTimeBlockedDuration();
    }
}

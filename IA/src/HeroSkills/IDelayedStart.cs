namespace HeroSkills
{
    /// <summary>
    /// StartSkill and Despawn start a timer of this many seconds; a held-back start runs
    /// when it ends.
    /// </summary>
    public interface IDelayedStart
    {
        float delayedStartDuration();
    }
}

namespace HeroSkills
{
    /// <summary>
    /// While MustApply is true, an expired controller timer sends FinishTimer instead of
    /// a despawn.
    /// </summary>
    public interface IControllableNoDespawnInTime
    {
        bool MustApply();
    }
}

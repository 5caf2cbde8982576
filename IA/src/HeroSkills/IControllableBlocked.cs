namespace HeroSkills
{
    /// <summary>
    /// The hero effect of the skill lasts until its controllers are despawned.
    /// </summary>
    public interface IControllableBlocked
    {
    }
}

namespace HeroSkills
{
    /// <summary>
    /// Resets the skill at the end of a round.
    /// </summary>
    public interface IEndRound
    {
        void CustomEndRound();
    }
}

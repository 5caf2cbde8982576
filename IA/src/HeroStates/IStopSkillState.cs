namespace HeroStates
{
    /// <summary>
    /// The state stops the hero's actions when it is enabled.
    /// </summary>
    public interface IStopSkillState : IState
    {
        /// <summary>
        /// Read on the owner only: whether the hero has a ball to release.
        /// </summary>
        bool HaveReleaseBall();
    }
}

namespace HeroSkills
{
    /// <summary>
    /// At the controller limit, the local player restarts the first timer instead of
    /// spawning a new controller.
    /// </summary>
    public interface IControllableResetTime
    {
        /// <summary>
        /// Called before the first timer is restarted.
        /// </summary>
        void CustomResetTime();
    }
}

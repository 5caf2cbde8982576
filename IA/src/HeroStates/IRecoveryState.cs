namespace HeroStates
{
    /// <summary>
    /// Shortens local enables while a recovery coefficient is active.
    /// </summary>
    public interface IRecoveryState : IState
    {
        void ApplyRecovery(StateData stateData, float recoveryCoef);
    }
}

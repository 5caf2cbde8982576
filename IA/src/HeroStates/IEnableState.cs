namespace HeroStates
{
    /// <summary>
    /// Acts when a state entry is enabled.
    /// </summary>
    public interface IEnableState : IState
    {
        void SpecificEnable(StateData stateData);
    }
}

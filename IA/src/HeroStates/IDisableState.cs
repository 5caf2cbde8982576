namespace HeroStates
{
    /// <summary>
    /// Acts when an entry is disabled while others keep the state active.
    /// </summary>
    public interface IDisableState : IState
    {
        void SpecificDisable(StateData stateData);
    }
}

namespace HeroStates
{
    /// <summary>
    /// Acts when the state ends.
    /// </summary>
    public interface IFinishState : IState
    {
        void FinishState(StateData stateData);
    }
}

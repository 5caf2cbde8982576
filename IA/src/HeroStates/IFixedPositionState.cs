namespace HeroStates
{
    /// <summary>
    /// The owner sends its position with the state and remote copies snap to it.
    /// </summary>
    public interface IFixedPositionState : IState
    {
    }
}

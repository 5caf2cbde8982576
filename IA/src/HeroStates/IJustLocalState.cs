namespace HeroStates
{
    /// <summary>
    /// The state is never sent to the other players.
    /// </summary>
    public interface IJustLocalState : IState
    {
    }
}

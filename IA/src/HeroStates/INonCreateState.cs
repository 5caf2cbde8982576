namespace HeroStates
{
    /// <summary>
    /// The state creates no stack entry and is never sent.
    /// </summary>
    public interface INonCreateState : IState
    {
    }
}

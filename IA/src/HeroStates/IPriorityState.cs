namespace HeroStates
{
    /// <summary>
    /// Takes part in choosing the state shown on the hero; the smallest nonzero priority
    /// wins.
    /// </summary>
    public interface IPriorityState : IState
    {
        int Priority();
    }
}

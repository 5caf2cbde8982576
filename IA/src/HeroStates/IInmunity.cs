namespace HeroStates
{
    /// <summary>
    /// The state type can be made immune, which clears its removable entries.
    /// </summary>
    public interface IInmunity : IState
    {
    }
}

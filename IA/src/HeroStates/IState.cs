namespace HeroStates
{
    /// <summary>
    /// The specific object of one state type, handed to StateController, which looks up its
    /// optional hooks by casting it to the other state interfaces.
    /// </summary>
    public interface IState
    {
    }
}

namespace HeroStates
{
    /// <summary>
    /// Visual of the state on the hero.
    /// </summary>
    public interface IVisualState : IState
    {
        void ActivateVisual(StateData stateData);

        void DeactivateVisual(StateData stateData);
    }
}

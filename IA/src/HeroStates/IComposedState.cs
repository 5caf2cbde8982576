namespace HeroStates
{
    /// <summary>
    /// A state made of other states (frost: slow and root). It creates its parts itself
    /// instead of a stack entry, and its parts call it back.
    /// </summary>
    public interface IComposedState : IState
    {
        /// <summary>
        /// Creation on the owner; false means it was refused and nothing is sent.
        /// </summary>
        bool ComposedCreation(StateData stateData);

        /// <summary>
        /// Creation on a remote copy from the received data.
        /// </summary>
        void RemoteComposedCreate(StateData stateData);

        /// <summary>
        /// A part was destroyed by immunity.
        /// </summary>
        void DestroyForInmunity();

        /// <summary>
        /// A locally created part ran out of time.
        /// </summary>
        void FinishStateComposedCallBack();
    }
}

namespace HeroSkills
{
    /// <summary>
    /// A controller that can hold the ball; when its timer runs out it reports its
    /// destruction and whether it had the ball.
    /// </summary>
    public interface IInteractionBall
    {
        void InfoSendDestrucion();

        bool HaveBall();
    }
}

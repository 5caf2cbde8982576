/*
 * Confused state with priority 6 whose recovery shortens its remaining duration proportionally.
 */
namespace HeroStates
{
    public class ConfusedController : IPriorityState, IRecoveryState, IInmunity
    {
        public int Priority()
        {
            return 6;
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            // Duration 4 with coefficient 0.25 becomes 3.
            stateData.duration -= stateData.duration * recoveryCoef;
        }
    }
}

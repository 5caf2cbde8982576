/*
 * Slow state with priority 8. Recovery weakens the slow by shrinking coef, not its duration: 0.5
 * with 0.2 becomes 0.4.
 */
using UnityEngine;

namespace HeroStates
{
    public class SlowController : IPriorityState, IRecoveryState, IInmunity, IState
    {
        public SlowController()
        {
        }

        public int Priority()
        {
            return 8;
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.coef -= stateData.coef * recoveryCoef;
        }
    }
}

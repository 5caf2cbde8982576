/*
 * Weak state whose only behaviour is recovery cutting a share of its remaining duration.
 */
using UnityEngine;

namespace HeroStates
{
    public class WeakController : IRecoveryState, IState
    {
        public WeakController()
        {
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.duration -= stateData.duration * recoveryCoef;
        }
    }
}

/*
 * Silence state with priority 5 and no movement block. It keeps the ball, and recovery removes a
 * share of its duration.
 */
using UnityEngine;

namespace HeroStates
{
    public class SilenceController : IPriorityState, IRecoveryState, IStopSkillState, IInmunity, IState
    {
        public SilenceController()
        {
        }

        public int Priority()
        {
            return 5;
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.duration -= stateData.duration * recoveryCoef;
        }

        public bool HaveReleaseBall()
        {
            return false;
        }
    }
}

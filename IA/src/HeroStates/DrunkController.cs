/*
 * Delays the hero's input direction, replaying each direction several fixed-update frames later.
 * AssignStateController must be called before enabling or disabling, because both rebuild the
 * delay from the coef of the state returned by GetMaxStates and discard the queued directions.
 * Until the queue fills, a starting direction is returned instead. Recovery reduces coef
 * proportionally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HeroStates
{
    public class DrunkController : IPriorityState, IEnableState, IDisableState, IRecoveryState, IInmunity
    {
        StateController stateController;
        HeroCharacter heroCharacter;

        int drunkDelaySize;
        Queue<Vector2> drunkDirectionDelayList;
        Vector2 drunkFirstDirection;

        public DrunkController(HeroCharacter heroCharacter)
        {
            this.heroCharacter = heroCharacter;
        }

        public void AssignStateController(StateController stateController)
        {
            this.stateController = stateController;
        }

        public int Priority()
        {
            return 7;
        }

        public void SpecificEnable(StateData stateData)
        {
            CalculateDelay();
        }

        public void SpecificDisable(StateData stateData)
        {
            CalculateDelay();
        }

        void CalculateDelay()
        {
            // coef is treated as seconds: 0.5 with a fixedDeltaTime of 0.02 gives 25 frames.
            drunkDelaySize = Mathf.RoundToInt(stateController.GetMaxStates().coef / Time.fixedDeltaTime);
            drunkDirectionDelayList = new Queue<Vector2>();

            // When HaveBall(true) holds, the delay period produces no movement; otherwise it
            // repeats the last direction.
            if(heroCharacter.HaveBall(true))
            {
                drunkFirstDirection = Vector2.zero;
            }
            else
            {
                drunkFirstDirection = heroCharacter.GetLastDirection();
            }
        }

        public int GetDrunkDelayFrames()
        {
            return drunkDelaySize;
        }

        public Vector2 GetDirection(Vector2 currentDir)
        {
            drunkDirectionDelayList.Enqueue(currentDir);
            // With a size of 3, the first two calls return the starting direction and the third
            // returns the first input, so each output lags two calls; a size of 0 or 1 returns the
            // current input at once.
            if(drunkDirectionDelayList.Count < drunkDelaySize)
            {
                return drunkFirstDirection;
            }

            return drunkDirectionDelayList.Dequeue();
        }

        public void ApplyRecovery(StateData stateData, float recoveryCoef)
        {
            stateData.coef -= stateData.coef * recoveryCoef;
        }
    }
}

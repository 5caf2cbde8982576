/*
 * Behavior-tree condition that succeeds when the ally is strictly closer than this hero to the
 * nearest ball's parabolic point, comparing squared distances.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estamos cerca de la parabolic signal?")]
    public class IsAllyNearestParabolicSignal : WORIAConditional
    {
        private Vector3 ballFloorPosition;

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            ballFloorPosition = nearestBall.parabolicPoint;
            var allyDistanceToBall = (iaController.GetAlly().myTransform.position - ballFloorPosition).sqrMagnitude;
            var heroDistanceToBall = (heroCharacter.myTransform.position - ballFloorPosition).sqrMagnitude;
            // Unlike the ball and capture-point checks, ties go to the hero and a human ally's
            // distance is not doubled. Example: ally and hero both 2 units away (4 and 4) gives
            // failure.
            if (allyDistanceToBall < heroDistanceToBall)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

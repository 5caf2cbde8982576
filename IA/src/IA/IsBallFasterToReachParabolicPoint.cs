/*
 * Behavior-tree condition that races the nearest ball against the hero to the ball's parabolic
 * point, and succeeds when the ball's time is strictly smaller.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón llegará al punto parabolico?")]
    public class IsBallFasterToReachParabolicPoint : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // The gate is the impact-point list even though it is not read afterwards; an empty
            // list gives success before the parabolic point is looked at.
            if (nearestBall.impactPoints.Count == 0)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            Vector3 pos = nearestBall.parabolicPoint;
            var ballTime = nearestBall.TimeToReachPoint(pos);
            var heroTime = heroCharacter.TimeToReachPoint(pos);
            if (ballTime < heroTime)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

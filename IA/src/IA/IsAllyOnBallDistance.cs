/*
 * Behavior-tree condition that succeeds while the ally is within minDistance of the nearest ball's
 * position projected onto the floor.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estamos cerca de la portería?")]
    public class IsAllyOnBallDistance : WORIAConditional
    {
        private Vector3 ballFloorPosition;
        public float minDistance = 1.75f;

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            ballFloorPosition = nearestBall.myTransform.position;
            // Flattening to y = 0 means a ball high in the air counts by its ground spot, while
            // the ally's own height is kept.
            ballFloorPosition.y = 0;

            // The threshold is squared to match sqrMagnitude and avoid a square root: the default
            // 1.75 becomes 3.0625, and an exact match fails.
            if ((iaController.GetAlly().myTransform.position - ballFloorPosition).sqrMagnitude < minDistance * minDistance)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

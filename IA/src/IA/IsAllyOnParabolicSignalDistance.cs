/*
 * Behavior-tree condition that succeeds while the ally is strictly within minDistance of the
 * nearest ball's parabolic point.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estamos cerca de la parabolic signal?")]
    public class IsAllyOnParabolicSignalDistance : WORIAConditional
	{
		private Vector3 ballFloorPosition;
		public float minDistance = 1.75f;

		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
            ballFloorPosition = nearestBall.parabolicPoint;

            // Compares squared values, so the default 1.75 gives 3.0625. Unlike the ball-distance
            // check, the point keeps its height.
            if ((iaController.GetAlly().myTransform.position - ballFloorPosition).sqrMagnitude < minDistance * minDistance)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

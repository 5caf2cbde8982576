/*
 * Behavior-tree condition that succeeds when the nearest ball would reach the goal sooner than the
 * hero could reach the ball's last predicted impact point.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón llegará al punto de impacto antes que el heroe?")]
    public class IsBallFasterToReachGoal : WORIAConditional
	{
		public int impactPointIndex;

		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// An empty impact list counts as success, which also keeps the index below from
			// reading an empty list.
			if (nearestBall.impactPoints.Count == 0)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			// The last entry is used for the hero's time, while the ball's time comes from
			// TimeToReachGoal. Equal times fail.
			Vector3 vector = iaController.nearestBall.impactPoints[nearestBall.impactPoints.Count - 1].point;
            var ballTime = nearestBall.TimeToReachGoal();
            var heroTime = heroCharacter.TimeToReachPoint(vector);
			if (ballTime < heroTime)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

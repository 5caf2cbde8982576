/*
 * Behavior-tree condition that succeeds when the nearest ball would reach its first predicted
 * impact point sooner than the hero could.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón llegará al punto de impacto antes que el heroe?")]
    public class IsBallFasterToReachImpactPoint : WORIAConditional
	{
		public int impactPointIndex;

		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// An empty list counts as success and keeps index 0 from being read.
			if (nearestBall.impactPoints.Count == 0)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			// Both times are measured to the same first point; equal times fail.
			Vector3 vector = nearestBall.impactPoints[0].point;
            var ballTime = nearestBall.TimeToReachPoint(vector);
            var heroTime = heroCharacter.TimeToReachPoint(vector);
			if (ballTime < heroTime)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

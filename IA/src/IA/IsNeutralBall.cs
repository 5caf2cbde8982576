/*
 * Behavior-tree condition that passes the nearest ball's IsNeutral answer straight through as
 * success or failure, evaluated on every update with nothing cached between ticks.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Es bola neutral?")]
    public class IsNeutralBall : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.IsNeutral())
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

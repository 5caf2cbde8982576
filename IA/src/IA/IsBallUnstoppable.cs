/*
 * Behavior-tree condition that succeeds while the nearest ball's condition reports it unstoppable.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra en el aire?")]
    public class IsBallUnstoppable : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// When failAction is set, the task fails before the ball is consulted, whatever its
			// condition.
			if (failAction)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
			}
			if (nearestBall.ballCondition.IsUnstoppable())
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

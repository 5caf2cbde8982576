/*
 * Behavior-tree condition that succeeds when the nearest ball's state is Normal.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón es normal")]
    public class IsNormalLaunch : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// Here failAction forces success, the opposite of the ball-state checks that fail on
			// it; the short-circuit skips reading the state when it is set.
			if (failAction || nearestBall.GetState() == ModifierData.BallState.Normal)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

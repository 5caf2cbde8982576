/*
 * Behavior-tree condition that succeeds only when the nearest ball's state is Parabolic. Unlike
 * the parabolic-ball check, it ignores failAction and does not accept Clearance.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón es parabólic")]
    public class IsSpecialLaunch : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.GetState() == ModifierData.BallState.Parabolic)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

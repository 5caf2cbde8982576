/*
 * Behavior-tree condition that succeeds while the nearest ball's condition reports pierce and
 * fails otherwise. It is checked afresh on each update with no cached state.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra en el aire?")]
    public class IsBallPierce : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.ballCondition.IsPierce())
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

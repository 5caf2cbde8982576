/*
 * Behavior-tree condition that succeeds when the nearest ball's speed coefficient is strictly
 * positive; zero or negative coefficients fail.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón es rápido?")]
    public class IsBallFast : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.ballCondition.GetSpeedCoef() > 0)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

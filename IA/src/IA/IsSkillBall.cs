/*
 * Behavior-tree condition that succeeds when the nearest ball's state is either SkillOfensive or
 * SkillDefensive, treating both skill states alike; every other state, including Normal and
 * Parabolic, fails.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón es parabólic")]
    public class IsSkillBall : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.GetState() == ModifierData.BallState.SkillOfensive || nearestBall.GetState() == ModifierData.BallState.SkillDefensive)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

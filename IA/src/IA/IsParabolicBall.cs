/*
 * Behavior-tree condition that succeeds when the nearest ball's state is Parabolic or Clearance,
 * treating both states alike.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón es parabólic")]
    public class IsParabolicBall : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// failAction forces failure before the state is read.
			if (failAction)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
			}
			if (nearestBall.GetState() == ModifierData.BallState.Parabolic || nearestBall.GetState() == ModifierData.BallState.Clearance)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

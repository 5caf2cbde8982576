/*
 * Behavior-tree condition that succeeds when the last team recorded on the nearest ball differs
 * from the hero's team. A recorded team of 0 is excluded, so it fails even though it differs.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra en el aire?")]
    public class IsEnemyThrow : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (nearestBall.GetLastTeam() != heroCharacter.GetTeam() && nearestBall.GetLastTeam() != 0)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

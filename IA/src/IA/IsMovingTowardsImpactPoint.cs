/*
 * Succeeds only while the controller's movingTowards field equals MovingTowards.ImpactPoint; any
 * other target, such as Ball or ParabolicPoint, fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta moviéndose hacia la linea del balón?")]
	public class IsMovingTowardsImpactPoint : WORIAConditional 
	{
		public IsMovingTowardsImpactPoint()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return iaController.movingTowards == IAController.MovingTowards.ImpactPoint ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

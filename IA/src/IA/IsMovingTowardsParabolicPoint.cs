/*
 * Succeeds only while the controller's movingTowards field equals MovingTowards.ParabolicPoint;
 * any other target, such as Ball or ImpactPoint, fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta moviéndose hacia la linea del balón?")]
	public class IsMovingTowardsParabolicPoint : WORIAConditional 
	{
		public IsMovingTowardsParabolicPoint()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return iaController.movingTowards == IAController.MovingTowards.ParabolicPoint ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

/*
 * Succeeds only while the controller's movingTowards field equals MovingTowards.Ball; any other
 * target, such as ImpactPoint or ParabolicPoint, fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta moviéndose hacia la linea del balón?")]
	public class IsMovingTowardsBall : WORIAConditional 
	{
		public IsMovingTowardsBall()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return iaController.movingTowards == IAController.MovingTowards.Ball ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

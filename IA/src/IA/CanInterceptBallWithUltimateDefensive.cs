/*
 * Succeeds when the hero reports it can intercept the ball with its ultimate skill, and fails
 * early whenever failAction or failSpecialShoot is set.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Puedo interceptar el balón con mi ultimate defensiva?")]
	public class CanInterceptBallWithUltimateDefensive : WORIAConditional
	{
		public CanInterceptBallWithUltimateDefensive ()
		{
		}

		public override TaskStatus OnUpdate()
		{
			if(failAction || failSpecialShoot)
			{
				return TaskStatus.Failure;
			}
			
			return heroCharacter.CanInterceptBallWithUltimateSkill() ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

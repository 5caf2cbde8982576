/*
 * Behavior tree conditional that succeeds when current stamina is at least percent; the comparison
 * is raw, so percent shares GetCurrentStamina's scale.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace IA
{
	[TaskDescription("Tengo algo de stamina?"), TaskCategory("Action posibility")]
	public class DoIHaveStamina : WORIAConditional
	{
		public float percent;

		public override TaskStatus OnUpdate()
		{
			if( heroCharacter.GetCurrentStamina() >= percent )
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

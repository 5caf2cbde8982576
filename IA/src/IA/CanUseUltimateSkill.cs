/*
 * Calls the hero's Skills.Check with false where the basic-skill check passes true, and fails
 * early on failAction or failSkill.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Puedo Utilizar Skill?")]
	[TaskCategory("Mechanics Checks")]
	public class CanUseUltimateSkill : WORIAConditional
	{
		public CanUseUltimateSkill()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			if(failAction || failSkill)
			{
				return TaskStatus.Failure;
			}

			return heroCharacter.Skills.Check(false) ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

/*
 * Succeeds when the hero's Skills.Check passes with true as its argument; failAction or
 * failSpecialShoot forces Failure before the check runs.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Puedo Utilizar Skill?")]
	[TaskCategory("Mechanics Checks")]
	public class CanUseBasicSkill : WORIAConditional
	{
		public CanUseBasicSkill ()
		{
		}

		public override TaskStatus OnUpdate()
		{
			if(failAction || failSpecialShoot)
			{
				return TaskStatus.Failure;
			}

			return heroCharacter.Skills.Check(true) ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

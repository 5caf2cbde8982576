/*
 * Succeeds when the hero's MyBasicDefensiveStopSkills returns true, and fails outright while
 * failAction or failSpecialShoot is set, without making that call.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Puedo detener al oponente con mi básica defensiva?")]
	public class CanStopOponentSkillWithMyBasic : WORIAConditional
	{
		public CanStopOponentSkillWithMyBasic ()
		{
		}

		public override TaskStatus OnUpdate()
		{
			if(failAction || failSpecialShoot)
			{
				return TaskStatus.Failure;
			}
			
			return heroCharacter.MyBasicDefensiveStopSkills() ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

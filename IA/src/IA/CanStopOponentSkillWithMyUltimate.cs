/*
 * Succeeds when the hero's MyUltimateDefensiveStopSkills returns true, and fails outright while
 * failAction or failSpecialShoot is set, without making that call.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Puedo detener el skill del oponente con mi ultimate defensiva?")]
	public class CanStopOponentSkillWithMyUltimate : WORIAConditional
	{
		public CanStopOponentSkillWithMyUltimate ()
		{
		}

		public override TaskStatus OnUpdate()
		{
			if(failAction || failSpecialShoot)
			{
				return TaskStatus.Failure;
			}
			
			return heroCharacter.MyUltimateDefensiveStopSkills() ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

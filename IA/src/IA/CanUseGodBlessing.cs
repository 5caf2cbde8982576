/*
 * Succeeds when the hero's CheckGodBlessing returns true; if failAction or failSpecialShoot is
 * set, it fails without calling it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Puedo Utilizar Skill?")]
	public class CanUseGodBlessing : WORIAConditional
	{
		public CanUseGodBlessing ()
		{
		}

		public override TaskStatus OnUpdate()
		{
			if(failAction || failSpecialShoot)
			{
				return TaskStatus.Failure;
			}

			return heroCharacter.CheckGodBlessing() ? TaskStatus.Success : TaskStatus.Failure;
		}

	}
}

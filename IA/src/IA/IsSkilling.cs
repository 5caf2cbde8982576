/*
 * Succeeds while the hero's IsSkilling reports a skill in progress, without checking which skill
 * type it is.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta utilizando Skills?")]
	public class IsSkilling : WORIAConditional
	{
		public IsSkilling()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return heroCharacter.IsSkilling() ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

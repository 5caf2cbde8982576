/*
 * Succeeds only while the hero's skilling field equals SkillType.UltimateDefensive; any other
 * skill in progress, or none, fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta utilizando Skills?")]
	public class IsSkillingUltimateDefensive : WORIAConditional
	{
		public IsSkillingUltimateDefensive()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return heroCharacter.skilling == SkillData.SkillType.UltimateDefensive ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

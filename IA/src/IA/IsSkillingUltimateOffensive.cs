/*
 * Succeeds only while the hero's skilling field equals SkillType.UltimateOffensive; any other
 * skill in progress, or none, fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta utilizando Skills?")]
	public class IsSkillingUltimateOffensive : WORIAConditional
	{
		public IsSkillingUltimateOffensive()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return heroCharacter.skilling == SkillData.SkillType.UltimateOffensive ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

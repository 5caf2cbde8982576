/*
 * Succeeds only while the hero's skilling field equals SkillType.BasicDefensive; any other skill
 * in progress, or none, fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta utilizando Skills?")]
	public class IsSkillingBasicDefensive : WORIAConditional
	{
		public IsSkillingBasicDefensive()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			return heroCharacter.skilling == SkillData.SkillType.BasicDefensive ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

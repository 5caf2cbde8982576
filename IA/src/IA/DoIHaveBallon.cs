/*
 * Behavior tree conditional that succeeds when this hero holds the ball per HaveBall(true), and
 * fails otherwise, checked afresh on each tick.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Estoy en poseción del balón?"), TaskCategory("Action posibility")]
	public class DoIHaveBallon : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			// Running a basic or ultimate offensive skill also counts as possession.
			if(heroCharacter.HaveBall(true) 
			   || heroCharacter.skilling == SkillData.SkillType.BasicOffensive 
			   || heroCharacter.skilling == SkillData.SkillType.UltimateOffensive 
			)
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

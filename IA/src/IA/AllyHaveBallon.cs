/*
 * Behavior tree conditional that succeeds when the ally from iaController holds the ball per
 * HaveBall(true), and fails otherwise.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Aliado posee balón?"), TaskCategory("Action posibility")]
	public class AllyHaveBallon : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			// An offensive skill of either tier still in progress also counts as possession.
			if( iaController.GetAlly().HaveBall(true) 
			   || iaController.GetAlly().skilling == SkillData.SkillType.BasicOffensive 
			   || iaController.GetAlly().skilling == SkillData.SkillType.UltimateOffensive 
			   )
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

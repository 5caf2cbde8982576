/*
 * Behavior tree conditional that returns Success only when heroCharacter.AIMBasicOffensiveToGoal()
 * is true, and Failure otherwise, keeping no state.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIAIMBasicOffensiveToGoal : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.AIMBasicOffensiveToGoal())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

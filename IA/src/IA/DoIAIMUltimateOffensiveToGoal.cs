/*
 * Behavior tree conditional that returns Success only when
 * heroCharacter.AIMUltimateOffensiveToGoal() is true, and Failure otherwise, keeping no state
 * between ticks.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIAIMUltimateOffensiveToGoal : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.AIMUltimateOffensiveToGoal())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

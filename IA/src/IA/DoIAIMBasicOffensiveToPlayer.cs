/*
 * Behavior tree conditional that returns Success only when
 * heroCharacter.AIMBasicOffensiveToPlayer() is true, and Failure otherwise, keeping no state
 * between ticks.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIAIMBasicOffensiveToPlayer : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.AIMBasicOffensiveToPlayer())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

/*
 * Behavior tree conditional that returns Success only when
 * heroCharacter.MyBasicDefensiveRemoveEffects() is true, and Failure otherwise, keeping no state
 * between ticks.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIHaveCleanseBasicDefensive : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.MyBasicDefensiveRemoveEffects())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

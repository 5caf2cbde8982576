/*
 * Behavior tree conditional that returns Success only when
 * heroCharacter.HasFieldControlBasicDefensiveSkill() is true, and Failure otherwise, keeping no
 * state between ticks.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIHaveFieldControlBasicDefensiveSkill : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.HasFieldControlBasicDefensiveSkill())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

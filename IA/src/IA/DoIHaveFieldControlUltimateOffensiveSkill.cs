/*
 * Behavior tree conditional that returns Success only when
 * heroCharacter.HasFieldControlUltimateOfensiveSkill() is true, and Failure otherwise, keeping no
 * state between ticks, re-evaluated each tick.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo skills que molesten al oponente?"), TaskCategory("Action posibility")]
	public class DoIHaveFieldControlUltimateOffensiveSkill : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			if(heroCharacter.HasFieldControlUltimateOfensiveSkill())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

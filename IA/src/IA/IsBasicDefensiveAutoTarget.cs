/*
 * Succeeds when the hero's IsBasicOffensiveAutoTarget returns true and fails otherwise; no
 * failAction or other gating flag is checked.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Ofensiva Basica necesita apuntar?")]
	[TaskCategory("Mechanics Checks")]
	public class IsBasicDefensiveAutoTarget : WORIAConditional
	{
		public IsBasicDefensiveAutoTarget()
		{
		}
		
		public override TaskStatus OnUpdate()
		{			
			if(!heroCharacter.IsBasicOffensiveAutoTarget())
			{
				return TaskStatus.Failure;
			}

			return TaskStatus.Success;
		}
	}
}

/*
 * Behavior tree conditional that succeeds when current energy reaches the cost of either ultimate
 * skill, not necessarily both.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskDescription("Tengo la barra de energía completa?"), TaskCategory("Action posibility")]
	public class DoIHaveFullEnergy : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
			// Example: ultimate costs 80 and 100 with energy 90 give Success through the first
			// test.
			if( heroCharacter.GetCurrentEnergy() >= heroCharacter.energyOffensiveUltimateSkill 
			   || heroCharacter.GetCurrentEnergy() >=  heroCharacter.energyDefensiveUltimateSkill 
			   )
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

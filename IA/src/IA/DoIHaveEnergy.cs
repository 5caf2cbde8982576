/*
 * Behavior tree conditional that succeeds when current energy covers the cost of at least one
 * basic skill, defensive or offensive.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace IA
{
	[TaskDescription("Tengo al menos energía para utilizar un skill básico?"), TaskCategory("Action posibility")]
	public class DoIHaveEnergy : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
            // A set failAction or failSkill flag forces Failure before energy is read, however
            // much energy the hero has.
            if(failAction || failSkill)
                return TaskStatus.Failure;
			if( heroCharacter.GetCurrentEnergy() >= heroCharacter.energyDefensiveBasicSkill 
			   || heroCharacter.GetCurrentEnergy() >= heroCharacter.energyOffensiveBasicSkill 
			 )
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

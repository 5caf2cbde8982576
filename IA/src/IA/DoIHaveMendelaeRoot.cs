/*
 * Behavior tree conditional returning Success when heroCharacter.heroCondition.HaveCombination()
 * is true and Failure otherwise, checked afresh on every tick.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace IA
{
	[TaskDescription("Tengo el root de mendelae aplicado?"), TaskCategory("Action posibility")]
	public class DoIHaveMendelaeRoot : WORIAConditional
	{	
		public override TaskStatus OnUpdate()
		{
            if( heroCharacter.heroCondition.HaveCombination())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}

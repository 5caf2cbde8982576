/*
 * Behavior-tree check that succeeds only when nothing blocks the hero from starting a skill: no
 * Silence, Felled, Stun, Root or Fear state, no receding, jumping or dashing, and no skill or
 * launch already under way.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Se asegura de que se pueda usar skill, no toma en cuenta la energía")]
	public class CanUseSkill : WORIAConditional 
	{
		public CanUseSkill()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			if(failAction || failSkill)
		    {
		     	return TaskStatus.Failure;
		    }

		    // The && chain stops at the first blocking condition, so once one is true the later
		    // state and movement queries are not called.
		    return !heroCondition.StateManager.IsActive(StateData.Type.Silence)
		     	   && !heroCondition.StateManager.IsActive(StateData.Type.Felled)
		     	   && !heroCondition.StateManager.IsActive(StateData.Type.Stun)
		     	   && !heroCondition.StateManager.IsActive(StateData.Type.Root)
		     	   && !heroCondition.StateManager.IsActive(StateData.Type.Fear)
		     	   && !heroMovement.IsReceding()
		     	   && !heroMovement.IsJumping()
		     	   && !heroMovement.IsDashing()
		     	   && !heroCharacter.IsSkilling()
		     	   && !heroCharacter.IsLauching() ?
		     	   TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

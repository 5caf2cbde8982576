/*
 * Behavior tree condition that returns Success whenever anything other than a human player
 * controls the hero, judged only from the ControllingEntity of the inherited heroController.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El heroe es controlado por IA?")]
    public class IsControlledByIA : WORIAConditional
	{	
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// Any controlling entity other than Human counts as AI.
			if (heroController.ControllingEntity != HeroController.EntityTypes.Human)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

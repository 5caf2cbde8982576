/*
 * Behavior-tree condition that succeeds only when the match's runtime type is exactly Match2.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Field"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Es arena Volcano?")]
    public class IsArenaVolcano : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// This is an exact type comparison, so a subclass of Match2 would fail here.
			if (match.GetType() == typeof(Match2))
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

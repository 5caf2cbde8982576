/*
 * Behavior-tree condition that succeeds when the network manager's current global selection has
 * arena value 1. Unlike its siblings, it derives straight from Conditional and reads no hero or
 * match context.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Field"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Es arena Divine?")]
    public class IsArenaDivine : BehaviorDesigner.Runtime.Tasks.Conditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
            if (GameNetworkManager.Instance.CurrentGlobalSelection.arena == 1)
            {
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

/*
 * Behavior-tree action that blocks the ball only when the controller reports that blocking is
 * possible, and fails otherwise.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Bloqueo el balón")]
	[TaskCategory("Movement")]
	public class DoBlock : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (!this.iaController.CanBlock())
				return TaskStatus.Failure;

			this.iaController.DoBlock();
			return TaskStatus.Success;
		}
	}
}

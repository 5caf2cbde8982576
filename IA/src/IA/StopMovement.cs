/*
 * Behavior-tree action that halts the hero by sending zero movement and clearing the controller's
 * target, failing instead while the hero is dashing.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Detiene el movimiento del personaje")]
	[TaskCategory("Movement")]
	public class StopMovement : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (this.heroMovement.IsDashing())
			{
				return TaskStatus.Failure;
			}

			this.heroController.IAMovement(Vector2.zero);
			this.iaController.movingTowards = IAController.MovingTowards.None;
			return TaskStatus.Success;
		}
	}
}

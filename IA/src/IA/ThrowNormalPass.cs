/*
 * Behavior-tree action that passes the ball to the ally when normal launches are allowed and the
 * hero has the ball.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Lanza el balón hacia el aliado")]
	[TaskCategory("Movement")]
	public class ThrowNormalPass : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (!this.iaController.IASettings.canUseNormalLaunch)
				return TaskStatus.Failure;

			if (!this.heroCharacter.HaveBall(true))
				return TaskStatus.Failure;

			// The direction is the flat x/z vector to the ally plus the margin error, normalized.
			Vector3 directionToAlly = (this.iaController.GetAlly().myTransform.position - this.heroCharacter.myTransform.position);
			this.heroController.Pass((new Vector2(directionToAlly.x, directionToAlly.z) + this.marginError).normalized);
			return TaskStatus.Success;
		}
	}
}

/*
 * Behavior-tree action that makes a parabolic pass to the ally. It is gated by the normal-launch
 * setting and by the hero having the ball.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Lanza el balón hacia el aliado")]
	[TaskCategory("Movement")]
	public class ThrowParabolicPass : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (!this.iaController.IASettings.canUseNormalLaunch)
				return TaskStatus.Failure;

			if (!this.heroCharacter.HaveBall(true))
				return TaskStatus.Failure;

			// The aim is the flat x/z vector to the ally plus the margin error, normalized.
			Vector3 directionToAlly = (this.iaController.GetAlly().myTransform.position - this.heroCharacter.myTransform.position);
			this.heroController.ParabolicPass((new Vector2(directionToAlly.x, directionToAlly.z) + this.marginError).normalized);
			return TaskStatus.Success;
		}
	}
}

/*
 * Behavior-tree action that fires a parabolic launch only when the settings allow it and the hero
 * has the ball, and fails otherwise.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Lanza el balón hacia el oponente")]
	[TaskCategory("Movement")]
	public class ThrowParabolicBall : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (!this.iaController.IASettings.canUseParabolicLaunch)
				return TaskStatus.Failure;

			if (!this.heroCharacter.HaveBall(true))
				return TaskStatus.Failure;

			this.heroController.ParabolicLaunch();
			return TaskStatus.Success;
		}
	}
}

/*
 * Behavior-tree action that fires an effect launch only when the settings allow it and the hero
 * has the ball, and fails otherwise.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Lanza el balón hacia el oponente con efecto")]
	[TaskCategory("Movement")]
	public class ThrowEffectBall : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (!this.iaController.IASettings.canUseEfectLaunch)
				return TaskStatus.Failure;

			if (!this.heroCharacter.HaveBall(true))
				return TaskStatus.Failure;

			this.heroController.EffectLaunch();
			return TaskStatus.Success;
		}
	}
}

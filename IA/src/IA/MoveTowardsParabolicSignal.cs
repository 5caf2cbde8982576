/*
 * Behavior-tree action that, while the nearest ball is in parabolic state, moves the hero toward
 * the ball's parabolic point, clamped to one unit inside the two goals along x.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("Se mueve hacia el balón")]
	[TaskCategory("Movement")]
	public class MoveTowardsParabolicSignal : WORIAAction
	{
		public override TaskStatus OnUpdate()
		{
			if (this.nearestBall.GetState() != ModifierData.BallState.Parabolic)
			{
				return TaskStatus.Failure;
			}

			Vector3 ballPosition = this.nearestBall.parabolicPoint;
			if (ballPosition.x < this.match.goal1.myTransform.position.x)
				ballPosition.x = this.match.goal1.myTransform.position.x + 1f;
			if (ballPosition.x > this.match.goal2.myTransform.position.x)
				ballPosition.x = this.match.goal2.myTransform.position.x - 1f;

			Vector3 toBall = ballPosition - this.heroCharacter.myTransform.position;
			// Within a squared distance of 1.5 (about 1.22 units), only the margin error drives
			// movement.
			if (toBall.sqrMagnitude < 1.5)
			{
				this.heroController.IAMovement(this.marginError.normalized);
			}
			else
			{
				this.heroController.IAMovement((new Vector2(toBall.x, toBall.z) + this.marginError).normalized);
			}
			this.iaController.movingTowards = IAController.MovingTowards.ParabolicPoint;

			return TaskStatus.Success;
		}
	}
}

/*
 * Behavior-tree action that steers the hero toward the controller's nearest fake ball on each tick
 * and records the fake ball as the controller's movement target. It picks one of three ways to
 * move: a direct chase, heading straight at the ball, or aiming at the ball's next impact point.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("se mueve hacia el balón")]
	[TaskCategory("Movement")]
	public class MoveTowardsFakeBall : WORIAAction
	{
		private Vector3 intersectionPoint;
		private Vector2 directionProyected;
		private Vector3 directionToPoint;
		private float angleToBall;
		private float distanceToBall;

		public override TaskStatus OnUpdate()
		{
			if (this.iaController.nearestFakeBall == null)
				return TaskStatus.Failure;
			if (this.iaController.nearestFakeBall.isActiveAndEnabled == false)
				return TaskStatus.Failure;

			BallController ball = this.iaController.nearestFakeBall;
			Vector3 ballPosition = ball.myTransform.position;
			// Only the ball's height is zeroed, so the hero's own y still adds to this squared
			// distance.
			ballPosition.y = 0;
			distanceToBall = (ballPosition - this.heroCharacter.myTransform.position).sqrMagnitude;

			if (this.iaController.activeEnemySkills == null)
				return TaskStatus.Failure;

			// These are squared distances: under 0.5 (about 0.71 units) the task fails, and under
			// 2 (about 1.41 units), or while jumping, the hero chases the ball directly.
			if (distanceToBall < (0.5f))
				return TaskStatus.Failure;

			if (distanceToBall < (2f) || this.heroMovement.IsJumping())
			{
				Vector3 toBall = ball.myTransform.position - this.heroCharacter.myTransform.position;
				this.heroController.IAMovement((new Vector2(toBall.x, toBall.z) + this.marginError).normalized);
			}
			else
			{
				float angle = Vector2.Angle(ball.GetDirection(), this.heroCharacter.GetLastDirection());
				// Between 160 and 180 degrees the ball travels roughly against the hero's last
				// direction, so the hero moves along the controller's direction to the ball.
				if (angle > 160 && angle < 190)
				{
					this.heroController.IAMovement(this.iaController.GetDirectionToBall().normalized);
				}
				else
				{
					Vector3 nextBallImpactPoint = ball.GetNextImpactPoint();

					Vector3 toBall = nextBallImpactPoint - this.transform.position;
					toBall.y = 0;
					// Within one unit of the impact point, only the margin error is passed on, so
					// the movement is just that offset.
					if(toBall.sqrMagnitude < 1)
					{
						this.heroController.IAMovement(this.marginError.normalized);
					}
					else
					{
						this.heroController.IAMovement((new Vector2(toBall.x, toBall.z) + this.marginError).normalized);
					}
				}
			}
			this.iaController.movingTowards = IAController.MovingTowards.FakeBall;

			return TaskStatus.Success;
		}
	}
}

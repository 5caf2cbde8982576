/*
 * Behavior-tree action that moves the hero toward the last predicted impact point of the nearest
 * ball and marks the impact point as the controller's target.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;

	[TaskDescription("se mueve hacia el punto donde el balon impactará la portería")]
	[TaskCategory("Movement")]
	public class MoveTowardsGoalBallImpact : WORIAAction
	{
		public override TaskStatus OnUpdate()
        {
			// A ball held by a hero counts as success without any movement.
			if(this.nearestBall.GetState() == ModifierData.BallState.Hero)
			{
				return TaskStatus.Success;
			}

			if (this.nearestBall.impactPoints.Count == 0)
                return TaskStatus.Failure;

            // The final entry is the last predicted point along the ball's path.
            Vector3 ballImpactPoint = this.nearestBall.impactPoints[this.nearestBall.impactPoints.Count - 1].point;
			Vector3 toBall = ballImpactPoint - this.heroCharacter.myTransform.position;

			this.heroController.IAMovement((new Vector2(toBall.x, toBall.z) + this.marginError).normalized);
            this.iaController.movingTowards = IAController.MovingTowards.ImpactPoint;
            return TaskStatus.Success;
        }
    }
}

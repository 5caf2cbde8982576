/*
 * Behavior-tree action that walks the hero toward the first predicted impact point of the nearest
 * ball that lies on its team's side. It can skip one such point, and it fails once the hero is
 * close enough.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("se mueve hacia el balón")]
	[TaskCategory("Movement")]
	public class MoveTowardsNextBallImpact : WORIAAction
	{
		/// <summary>
		/// Compared against a squared distance, so the default of 1 means within one unit.
		/// </summary>
		public float minDistance = 1;
		private Vector3 toBall;
		public bool skipNextImpactPoint = false;

		public override TaskStatus OnUpdate()
		{
			if (this.nearestBall.GetState() == ModifierData.BallState.Hero)
			{
				return TaskStatus.Failure;
			}

			if (this.nearestBall.impactPoints.Count == 0)
				return TaskStatus.Failure;

			Vector3 ballImpactPoint = this.nearestBall.impactPoints[0].point;

			// Example: with skipping on and on-side points at indices 1 and 3 of five, index 1 is
			// skipped and index 3 is chosen. An on-side point in the last slot is always taken,
			// and when no point is on the side, index 0 stays.
			bool newSkipNextImpactPoint = this.skipNextImpactPoint;
			this.iaController.isSkippingImpactPoint = newSkipNextImpactPoint;
			for (int i = 0; i < nearestBall.impactPoints.Count; i++)
			{
				if (match.IsPointOnTeamSide(this.heroCharacter.GetTeam(), nearestBall.impactPoints[i].point))
				{
					if(newSkipNextImpactPoint && i < nearestBall.impactPoints.Count - 1)
					{
						newSkipNextImpactPoint = false;
					}
					else
					{
						ballImpactPoint = nearestBall.impactPoints[i].point;
						break;
					}
				}
			}

			toBall =  ballImpactPoint - this.heroCharacter.myTransform.position;

			Vector2 direction = new Vector2(toBall.x, toBall.z) + this.marginError;
			// The margin error is added before measuring, so it also shifts the stop distance.
			float distance = direction.sqrMagnitude;
			if (distance < this.minDistance)
			{
				return TaskStatus.Failure;
			}

			this.heroController.IAMovement(direction.normalized);
			this.iaController.movingTowards = IAController.MovingTowards.CapturePoint;
			return TaskStatus.Success;
		}

		public override void OnDrawGizmos()
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawRay(this.transform.position, this.toBall);
		}
	}
}

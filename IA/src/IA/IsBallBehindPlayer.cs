/*
 * Behavior-tree condition that succeeds when BallController's static IsBehindPlayer reports the
 * nearest ball as behind the hero. It passes the hero's position and team along with the ball's
 * position.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra detras del jugador?")]
    public class IsBallBehindPlayer : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			if (BallController.IsBehindPlayer(heroCharacter.myTransform.position, heroCharacter.GetTeam(), nearestBall.myTransform.position))
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

/*
 * Behavior-tree condition that applies the same behind-the-player test as the real-ball check to
 * the controller's nearest fake ball, and fails when there is none.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra detras del jugador?")]
    public class IsFakeBallBehindPlayer : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
            // Guard before dereferencing; Unity's overloaded == also treats a destroyed object as
            // null here.
            if (iaController.nearestFakeBall == null)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
			if (BallController.IsBehindPlayer(heroCharacter.myTransform.position, heroCharacter.GetTeam(), iaController.nearestFakeBall.myTransform.position))
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

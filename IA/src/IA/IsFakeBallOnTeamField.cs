/*
 * Behavior-tree condition that succeeds when the controller's nearest fake ball exists, is active
 * and enabled, and sits on the hero's half of the field. The half is judged only by the sign of
 * the ball's x coordinate.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El balón se encuentra en nuestro campo?")]
    public class IsFakeBallOnTeamField : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
            if (iaController.nearestFakeBall == null)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            // An inactive or disabled fake ball is treated the same as a missing one.
            if (!iaController.nearestFakeBall.isActiveAndEnabled)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            var ballPosition = iaController.nearestFakeBall.myTransform.position.x;
            // Team 1 owns negative x and team 2 owns positive x. An x of exactly 0 belongs to
            // neither, and any other team number fails. Example: x = -3 succeeds for team 1 and
            // fails for team 2.
            if (heroCharacter.GetTeam() == 1 && ballPosition < 0)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            if (heroCharacter.GetTeam() == 2 && ballPosition > 0)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
    }
}

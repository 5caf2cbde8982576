/*
 * Behavior-tree condition that succeeds while the ally stands within one unit of the capture point
 * the match marks active for the hero's team, and fails when no point is active.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estamos en un punto de captura?")]
    public class IsAllyOnCapturePoint : WORIAConditional
	{
        private float minDistance = 1.0f;

		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
            // Requires the match to be a Match2, since the as-cast gives null on other types.
            var capture = (match as Match2).GetActiveCapturePoint(heroCharacter.GetTeam());
            if (capture == null)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            // Uses the full 3D distance with height included; with minDistance 1 the squared bound
            // is also 1.
            if ((iaController.GetAlly().myTransform.position - capture.transform.position).sqrMagnitude < minDistance * minDistance)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

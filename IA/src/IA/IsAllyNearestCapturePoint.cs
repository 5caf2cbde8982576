/*
 * Behavior-tree condition that compares how close the ally and this hero are to the capture point
 * the match marks active for the hero's team. It succeeds when the ally is at least as close,
 * using squared distances. A human-controlled ally's squared distance is doubled, and the task
 * fails when no point is active.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estamos cerca del punto de captura?")]
    public class IsAllyNearestCapturePoint : WORIAConditional
    {
        private Vector3 ballFloorPosition;

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // Requires the match to be a Match2, since the as-cast gives null on any other type.
            var capture = (match as Match2).GetActiveCapturePoint(heroCharacter.GetTeam());
            if (capture == null)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            var allyDistanceToBall = (iaController.GetAlly().myTransform.position - capture.transform.position).sqrMagnitude;
            var heroDistanceToBall = (heroCharacter.myTransform.position - capture.transform.position).sqrMagnitude;
            // Example: an ally 3 units away gives 9, doubled to 18, and loses to a hero at 4 units
            // (16); ties still favour the ally.
            if (iaController.GetAlly().heroController.ControllingEntity == HeroController.EntityTypes.Human)
            {
                allyDistanceToBall *= 2f;
            }
            if (allyDistanceToBall <= heroDistanceToBall)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

/*
 * Behavior-tree condition that passes the fixed 0.5 threshold to the DistanceToGoal check of the
 * ally given by the controller, and succeeds when that check returns true.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState/Parabolic"), BehaviorDesigner.Runtime.Tasks.TaskDescription("el balón está cerca de la portería?")]
    public class IsAllyInDangerZone : WORIAConditional
    {
        /// <summary>
        /// Private, so the threshold can't be tuned from the editor like the public minDistance
        /// fields in sibling checks.
        /// </summary>
        private float distanceToGoal = 0.5f;

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            if (iaController.GetAlly().DistanceToGoal(distanceToGoal))
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

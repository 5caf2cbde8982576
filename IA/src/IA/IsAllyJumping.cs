/*
 * Behavior-tree condition that mirrors the result of CheckJump on the ally given by the
 * controller. It returns success when that result is true and failure otherwise, and is
 * re-evaluated on every update with nothing cached.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("El aliado esta saltando?")]
    public class IsAllyJumping : WORIAConditional
    {
        private Vector3 ballFloorPosition;

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            if (iaController.GetAlly().CheckJump())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

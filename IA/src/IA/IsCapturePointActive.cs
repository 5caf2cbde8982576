/*
 * Behavior-tree condition that succeeds only on a Match2 match whose event state is
 * PoorlyAlligned. It fails on any other match type or state, or when failAction is set.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Field"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estan activos los puntos de captura?")]
    public class IsCapturePointActive : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // This type check comes first, so the later as-cast can't produce null.
            if (match.GetType() != typeof(Match2))
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            if (failAction)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            // Only this one event state counts as active here.
            if ((match as Match2).matchEventState == Match2.EventStates.PoorlyAlligned)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

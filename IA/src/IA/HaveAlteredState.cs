/*
 * Behavior-tree condition that succeeds while the hero has at least one of ten listed states
 * active in its state manager, and fails otherwise; it keeps no state between updates.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Estoy en un estado alterado?")]
    public class HaveAlteredState : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // The checks are joined with short-circuit OR, so evaluation stops at the first active
            // state. A state type not in this list leaves the task failing even when it is active,
            // so adding a type here widens what counts as altered.
            if (
                heroCondition.StateManager.IsActive(StateData.Type.Slow) ||
                heroCondition.StateManager.IsActive(StateData.Type.Fear) ||
                heroCondition.StateManager.IsActive(StateData.Type.Felled) ||
                heroCondition.StateManager.IsActive(StateData.Type.Stun) ||
                heroCondition.StateManager.IsActive(StateData.Type.Confused) ||
                heroCondition.StateManager.IsActive(StateData.Type.Drunk) ||
                heroCondition.StateManager.IsActive(StateData.Type.Root) ||
                heroCondition.StateManager.IsActive(StateData.Type.Silence) ||
                heroCondition.StateManager.IsActive(StateData.Type.Modified) ||
                heroCondition.StateManager.IsActive(StateData.Type.Weak)
                )
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }

            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

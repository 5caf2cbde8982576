/*
 * Behavior-tree condition that succeeds only when the nearest ball is in Parabolic state and its
 * visual parabolic signal exists. The match must also report the signal's position as behind the
 * goal for the hero's team.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState/Parabolic"), BehaviorDesigner.Runtime.Tasks.TaskDescription("La senial parabólica se encuentra en nuestro campo?")]
    public class IsParabolicSignalBehindGoal : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // The state is checked before the signal, so a non-parabolic ball fails without
            // touching the visual.
            if (nearestBall.GetState() != ModifierData.BallState.Parabolic)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            // A missing signal fails, so a parabolic ball with no signal never succeeds.
            if (nearestBall.ballVisual.parabolicSignal != null)
            {
                if (match.IsPositionBehindGoal(nearestBall.ballVisual.parabolicSignal.position, heroCharacter.GetTeam()))
                {
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                }
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

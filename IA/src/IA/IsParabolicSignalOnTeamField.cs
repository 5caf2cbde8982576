/*
 * Behavior-tree condition that succeeds when the nearest ball is Parabolic and its visual
 * parabolic signal lies on the hero's side of x = 0.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState/Parabolic"), BehaviorDesigner.Runtime.Tasks.TaskDescription("La senial parabólica se encuentra en nuestro campo?")]
    public class IsParabolicSignalOnTeamField : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // The null check comes before the state check here; either way, both must pass.
            if (nearestBall.ballVisual.parabolicSignal == null)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            if (nearestBall.GetState() != ModifierData.BallState.Parabolic)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            // && binds tighter than ||, so this reads as (team 1 and x < 0) or (team 2 and x > 0).
            // An x of exactly 0, or a team other than 1 or 2, fails. Example: team 2 with the
            // signal at x = 2.5 succeeds.
            if (heroCharacter.GetTeam() == 1 &&
                nearestBall.ballVisual.parabolicSignal.position.x < 0 ||
                heroCharacter.GetTeam() == 2 &&
                nearestBall.ballVisual.parabolicSignal.position.x > 0)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

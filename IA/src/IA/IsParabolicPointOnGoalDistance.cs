/*
 * Behavior-tree condition that caches a goal's x position on wake, using goal1 for team 1 and
 * goal2 otherwise. It then succeeds while the nearest ball's parabolic point lies within
 * distanceToGoal of that x. Its gizmo colours a cube by the same test.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Ball/BallState/Parabolic"), BehaviorDesigner.Runtime.Tasks.TaskDescription("La altura del balón cerca de la portería sera mayor a minHeigh?")]
    public class IsParabolicPointOnGoalDistance : WORIAConditional
    {
        private float goalPosition;
        public float distanceToGoal = 1.0f;

        public override void OnAwake()
        {
            base.OnAwake();
            // Any team other than 1, including 0, reads goal2. The value is read only here, so a
            // later team change is not picked up.
            if (heroCharacter.GetTeam() == 1)
            {
                goalPosition = match.goal1.myTransform.position.x;
            }
            else
            {
                goalPosition = match.goal2.myTransform.position.x;
            }
        }

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // Only x is compared; y and z are ignored. Example: goal at x = 8 and point at x = 7.4
            // give 0.6 < 1.0, so success; a gap of exactly 1.0 fails.
            if (Mathf.Abs(nearestBall.parabolicPoint.x - goalPosition) < distanceToGoal)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }

            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        public override void OnDrawGizmos()
        {
            // Green when the update test would succeed, red otherwise.
            if (Mathf.Abs(nearestBall.parabolicPoint.x - goalPosition) < distanceToGoal)
            {
                Gizmos.color = Color.green;
            }
            else
            {
                Gizmos.color = Color.red;
            }

            // The cube is centred on the cached goal x at floor height. Its x size is
            // distanceToGoal, so it covers plus or minus half that value around the goal.
            Gizmos.DrawCube(new Vector3(goalPosition, 0, 0), new Vector3(distanceToGoal, 0.3f, 10));
        }
    }
}

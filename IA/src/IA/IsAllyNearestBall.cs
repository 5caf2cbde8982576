/*
 * Behavior-tree condition that succeeds when the ally is at least as close to the nearest ball as
 * this hero, comparing squared distances. It fails outright if the ally is the hero itself or its
 * movement is blocked. A human-controlled ally's distance is doubled before the comparison.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Está el aliado mas cerca de la bola?")]
    public class IsAllyNearestBall : WORIAConditional
    {
        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            // If the ally were the hero, both distances would be equal and the <= test would pass,
            // so this case is rejected early.
            if (iaController.GetAlly() == heroCharacter || iaController.GetAlly().heroMovement.IsMoveBlocked())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            var allyDistanceToBall = (iaController.GetAlly().myTransform.position - nearestBall.myTransform.position).sqrMagnitude;
            var heroDistanceToBall = (heroCharacter.myTransform.position - nearestBall.myTransform.position).sqrMagnitude;
            if (iaController.GetAlly().heroController.ControllingEntity == HeroController.EntityTypes.Human)
            {
                // Doubling the squared distance scales the real distance by about 1.41. Example: a
                // human ally 3 units away goes from 9 to 18 and loses to a hero 4 units away (16).
                allyDistanceToBall *= 2f;
            }
            // Ties go to the ally.
            if (allyDistanceToBall <= heroDistanceToBall)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

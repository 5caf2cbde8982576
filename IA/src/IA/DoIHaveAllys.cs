/*
 * Behavior-tree condition that decides once, when the task wakes, whether the match's array for
 * the hero's team holds more than one member. It then reports that cached answer on every update.
 */
using UnityEngine;

namespace IA
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Hero"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Tengo aliados?")]
    public class DoIHaveAllys : WORIAConditional
    {
        private bool doIHaveAllys;

        public override void OnAwake()
        {
            base.OnAwake();

            // Reset first, so a hero on a team other than 1 or 2 reads as having no allies.
            // Example: team1 of length 2 with the hero on team 1 gives true.
            doIHaveAllys = false;

            if (heroCharacter.GetTeam() == 1 && match.team1.Length > 1)
                doIHaveAllys = true;
            if (heroCharacter.GetTeam() == 2 && match.team2.Length > 1)
                doIHaveAllys = true;
        }

        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            if (doIHaveAllys)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

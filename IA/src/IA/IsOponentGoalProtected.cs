/*
 * Behavior-tree condition that, on a Match2 match, asks whether the opposing team's goal is being
 * blocked: team 2 checks goal 1 and team 1 checks goal 2.
 */
using UnityEngine;

namespace IA
{
	[BehaviorDesigner.Runtime.Tasks.TaskCategory("Context Check/Field"), BehaviorDesigner.Runtime.Tasks.TaskDescription("Se esta bloqueando el gol oponente?")]
    public class IsOponentGoalProtected : WORIAConditional
	{
		public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
		{
			// Fails on any other match type, so the as-casts below can't give null.
			if (match.GetType() != typeof(Match2))
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
			}
            // A hero on a team other than 1 or 2 matches neither branch and falls through to
            // failure.
            if (heroCharacter.GetTeam() == 2 && (match as Match2).IsBlockingGoal(1))
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            if (heroCharacter.GetTeam() == 1 && (match as Match2).IsBlockingGoal(2))
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
	}
}

/*
 * Succeeds when the hero's last direction points toward the opposing side: x zero or positive for
 * team 1, x zero or negative for team 2.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace IA
{
	[TaskCategory("Mechanics Checks")]
	[TaskDescription("Esta utilizando Skills?")]
	public class IsMovingTowardsEnemyField : WORIAConditional
	{
		public IsMovingTowardsEnemyField()
		{
		}
		
		public override TaskStatus OnUpdate()
		{
			// A zero x counts as moving toward the enemy field for both teams, and a team number
			// other than 1 or 2 falls through to Failure.
			if (heroCharacter.GetTeam() == 1)
			{
				Vector2 currentDirection = heroCharacter.GetLastDirection();
				if(currentDirection.x >= 0)
				{
					return TaskStatus.Success;
				}
			}

			if (heroCharacter.GetTeam() == 2)
			{
				Vector2 currentDirection = heroCharacter.GetLastDirection();
				if(currentDirection.x <= 0)
				{
					return TaskStatus.Success;
				}
			}
			return TaskStatus.Failure;
		}
	}
}

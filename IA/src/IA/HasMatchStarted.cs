/*
 * Succeeds while the match's CurrentGameState is Playing or Serve, and fails in every other game
 * state.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Others")]
	[TaskDescription("It will success only if the last true was longer than a seted time ago")]
	public class HasMatchStarted : WORIAConditional 
	{
		public float minFrequencyTime = 5f;

		public HasMatchStarted(){}
		
		public override TaskStatus OnUpdate()
		{
			if(match.CurrentGameState == Match.GameState.Playing || match.CurrentGameState == Match.GameState.Serve)
			{
				return TaskStatus.Success;
			}

			return TaskStatus.Failure;
		}
	}
}

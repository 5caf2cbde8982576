/*
 * Behavior-tree action that frees the hero from a held combination. It waits a random time drawn
 * from difficulty curves, then either pushes correctly or restarts the combination, depending on a
 * roll made once in OnStart.
 */
namespace IA
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using UnityEngine;

	[TaskDescription("se libera del blockeo de mendelae")]
	[TaskCategory("Movement")]
	public class ReleaseMendelaeBlock : WORIAAction
	{
		private float timeToFree;
		private float timeCounter;
		private bool failAction;
		private int iaDifficult;

		public override void OnStart()
		{
			this.GenerateTimeToPush();
			this.iaDifficult = (int)this.heroController.ControllingEntity;
			// Every push in this run fails when the curve value is below a roll in 0–100; for
			// example, a value of 70 fails 30% of the time.
			this.failAction = iaController.IASettings.minPercentageAction.Evaluate(this.iaDifficult) < Random.Range(0f, 100f);
		}

		public override TaskStatus OnUpdate()
		{
			this.timeCounter += Time.deltaTime;
			if (this.timeCounter > this.timeToFree)
			{
				if (this.failAction)
				{
					this.heroCondition.currentCombination.RestartCombination();
				}
				else
				{
					this.heroCondition.currentCombination.CorrectPush();
				}
				this.GenerateTimeToPush();
				// After a push the timer is redrawn, and a remaining combination ends the task in
				// Failure rather than Running.
				if (!this.heroCondition.HaveCombination())
				{
					return TaskStatus.Success;
				}
				return TaskStatus.Failure;
			}
			if (!this.heroCondition.HaveCombination())
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Running;
		}

		private void GenerateTimeToPush()
		{
			// Draws the wait uniformly between the min and max curve values and restarts the
			// counter from zero.
			float minPushTime = iaController.IASettings.minTimeToReleaseRoot.Evaluate(this.iaDifficult);
			float maxPushTime = iaController.IASettings.maxTimeToReleaseRoot.Evaluate(this.iaDifficult);
			this.timeToFree = Random.Range(minPushTime, maxPushTime);
			this.timeCounter = 0;
		}
	}
}

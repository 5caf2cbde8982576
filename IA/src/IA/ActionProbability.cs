/*
 * Behavior-tree conditional that watches one ball or time signal and reports whether it has
 * changed since the last look, drawing a fresh random number on most changes. OnAwake subscribes
 * to ball launch, reflect and wall-impact events, and OnBehaviorComplete removes the same three
 * handlers, so the two must stay paired. Each OnUpdate calls UpdateValue, which compares the
 * chosen signal with the stored one and stores the new one. valueFrequency decides whether that
 * change is needed for Success.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Others")]
	[TaskDescription("Posibilidad random de una acción")]
	public class ActionProbability : WORIAConditional 
	{
		public enum ValueFrequency 
		{
			TrueOnlyOnce,
			SameValueUntilChange
		}

		public enum ValueChange
		{
			Time,
			BallOwner,
			BallState,
			BallTeamField,
			BallChangedDirection
		}

		/// <summary>
		/// With SameValueUntilChange the task succeeds on every tick unless failAction is set; with
		/// TrueOnlyOnce it succeeds only on ticks where UpdateValue reports a change.
		/// </summary>
		public ValueFrequency valueFrequency = ValueFrequency.SameValueUntilChange;
		public ValueChange valueChange = ValueChange.BallTeamField;

		private float lastValueTime;
		private int lastOwner;
		private int lastTeamField;
		private float value;
		private ModifierData.BallState lastBallState;
		private Vector3 lastDirection;

		public ActionProbability()
		{
			
		}

		public override void OnAwake()
		{
			base.OnAwake();

			BallVisual.OnAnyBallLaunched += BallLaunched;
			BallVisual.OnAnyBallReflected += BallLaunched;
			BallController.onBallImpactedWithwall += BallModified;
		}

		public override TaskStatus OnUpdate()
		{
			if(valueFrequency == ValueFrequency.SameValueUntilChange)
			{
				UpdateValue();

				return failAction ? TaskStatus.Failure : TaskStatus.Success;
			}
			else
			{
				return (UpdateValue() == true && !failAction) ? TaskStatus.Success : TaskStatus.Failure;
			}
		}

		private bool UpdateValue()
		{
			switch(valueChange)
			{
				case ValueChange.Time:
					// Time.time does not advance within a frame, so this branch reports at most
					// one change per frame: a second call in the same frame finds lastValueTime
					// equal and returns false.
					if(Time.time > lastValueTime)
					{
						value = UnityEngine.Random.Range(0f, 1f);
						lastValueTime = Time.time;
						return true;
					}

					break;
				case ValueChange.BallOwner:
					if(lastOwner != nearestBall.GetLastPlayer())
					{
						value = UnityEngine.Random.Range(0.01f, 1f);
						lastOwner = nearestBall.GetLastPlayer();
						return true;
					}
					break;
				case ValueChange.BallTeamField:
					if(lastTeamField != match.GetCurrentTeamField(nearestBall.myTransform.position))
					{
						value = UnityEngine.Random.Range(0.01f, 1f);
						lastTeamField = match.GetCurrentTeamField(nearestBall.myTransform.position);
						return true;
					}
					break;
				case ValueChange.BallState:
					if(lastBallState != nearestBall.ballBaseParameters.ballState)
					{
						value = UnityEngine.Random.Range(0.01f, 1f);
						lastBallState = nearestBall.ballBaseParameters.ballState;
						return true;
					}
					break;
				// This is the only case that stores no new random value; it just records the new
				// direction.
				case ValueChange.BallChangedDirection:
					if(nearestBall.GetDirection() != lastDirection)
					{
						lastDirection = nearestBall.GetDirection();
						return true;
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Runs on any ball launch or reflection and copies the nearest ball's last player, last
		/// team and state into the tracking fields, so those become the baseline for UpdateValue's
		/// next comparison.
		/// </summary>
		private void BallLaunched(BallVisual ball)
		{
			lastOwner = nearestBall.GetLastPlayer();
			lastTeamField = nearestBall.GetLastTeam();
			lastBallState = nearestBall.GetState();
		}

		private void BallModified(BallBase ball)
		{

		}

		public override void OnBehaviorComplete() 
		{
			base.OnBehaviorComplete();

			BallVisual.OnAnyBallLaunched -= BallLaunched;
			BallVisual.OnAnyBallReflected -= BallLaunched;
			BallController.onBallImpactedWithwall -= BallModified;
		}
	}
}

/*
 * Rate limiter that succeeds at most once per minFrequencyTime seconds, storing the time of its
 * last Success.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Others")]
	[TaskDescription("It will success only if the last true was longer than a seted time ago")]
	public class Frequency : Conditional 
	{
		public float minFrequencyTime = 5f;
		private float lastTime;

		public Frequency(){}

		public override void OnAwake()
		{
			lastTime = 0;
		}
		
		public override TaskStatus OnUpdate()
		{
			// lastTime starts at 0, so the first Success needs Time.time above minFrequencyTime;
			// with 5 and a Success at 12 s, the next one comes after 17 s.
			if(lastTime < Time.time - minFrequencyTime)
			{
				lastTime = Time.time;
				return TaskStatus.Success;
			}

			return TaskStatus.Failure;
		}
	}
}

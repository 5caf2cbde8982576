/*
 * Compares the controller's level with passLevel using the chosen comparison, and succeeds when
 * that comparison holds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace IA
{
	[TaskCategory("Others")]
	public class InteligenceLevel : WORIAConditional 
	{
		/// <summary>
		/// Each mode is a relational operator on the enum's underlying values: for a level one
		/// above passLevel, HigherExclusive and HigherEqual pass, while Exact, LowerEqual and
		/// LowerExclusive fail.
		/// </summary>
		public enum PassType { HigherExclusive, HigherEqual, Exact, LowerEqual, LowerExclusive }

		public PassType currentPassType;
		public HeroController.EntityTypes passLevel;

		public InteligenceLevel()
		{
			
		}
		
		public override TaskStatus OnUpdate()
		{
			switch(currentPassType)
			{
				case PassType.HigherExclusive:
					if(iaController.GetLevel() > passLevel)
					{
						return TaskStatus.Success;
					}
					return TaskStatus.Failure;
				case PassType.HigherEqual:
					if(iaController.GetLevel() >= passLevel)
					{
						return TaskStatus.Success;
					}
					return TaskStatus.Failure;
				case PassType.Exact:
					if(iaController.GetLevel() == passLevel)
					{
						return TaskStatus.Success;
					}
					return TaskStatus.Failure;
				case PassType.LowerEqual:
					if(iaController.GetLevel() <= passLevel)
					{
						return TaskStatus.Success;
					}
					return TaskStatus.Failure;
				case PassType.LowerExclusive:
					if(iaController.GetLevel() < passLevel)
					{
						return TaskStatus.Success;
					}
					return TaskStatus.Failure;
			}
			// Reached only when currentPassType holds a value outside the five named members, and
			// that case counts as Success.
			return TaskStatus.Success;

		}
	}
}

/*
 * Behavior tree conditional comparing the own team's goal HP, as a fraction of the match's initial
 * HP, against percent using checkType.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace IA
{
	[TaskDescription("Tengo la barra de energía completa?"), TaskCategory("Action posibility")]
	public class DoIHaveHP : WORIAConditional
	{
		public enum CheckType { More, Less, Equal }
		public CheckType checkType;
		public float percent;
		Goal myGoal;

		/// <summary>
		/// The goal is looked up once here by the hero's team and reused on every tick, so
		/// base.OnAwake must run first.
		/// </summary>
		public override void OnAwake()
		{
			base.OnAwake();
			myGoal = match.GetGoal(heroCharacter.GetTeam());
		}

		public override TaskStatus OnUpdate()
		{
			// The ratio is compared with percent directly, so percent must be on the same scale as
			// hp divided by initialHP.
			float myHPPerent = myGoal.hp/GameNetworkManager.Instance.GameSettings.MatchSettings.initialHP;
			// Equal uses exact float equality, and only the branch matching checkType can succeed.
			if(myHPPerent == percent && checkType == CheckType.Equal )
			{
				return TaskStatus.Success;
			}
			if(myHPPerent > percent && checkType == CheckType.More )
			{
				return TaskStatus.Success;
			}

			if(myHPPerent < percent && checkType == CheckType.Less )
			{
				return TaskStatus.Success;
			}

			return TaskStatus.Failure;
		}
	}
}

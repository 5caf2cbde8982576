/*
 * Holds one SkillController per skill slot of a hero and routes skill events to them, stamping
 * each event with the hero's team and player number. Slots are indexed by the numeric skill type
 * minus one. Controllers that expose IDelayedStart do not receive StartSkill at once: the message
 * is parked in heldStarts and a timer keyed by the slot index is started. SpawnControllers later
 * takes that same slot index and delivers the parked message. TimerTick advances the timers and
 * controllers, and EndRound drops pending timers and parked messages.
 */
using MessageData;

namespace HeroSkills
{
	public class Skills
	{
		SkillController[] controllers;
		HeroCharacter heroCharacter;
		TimerController timerController;

		/// <summary>
		/// One shared StartSkill message that SpawnControllers falls back on when no held-back
		/// message is stored for the slot.
		/// </summary>
		SkillData skillData;

		/// <summary>
		/// StartSkill messages held back for delayed-start controllers, indexed like controllers; a
		/// null entry means nothing is parked for that slot.
		/// </summary>
		SkillData[] heldStarts;

		public Skills(HeroCharacter heroCharacter, int numberOfSkills)
		{
			controllers = new SkillController[numberOfSkills];
			heldStarts = new SkillData[numberOfSkills];
			this.heroCharacter = heroCharacter;
			timerController = new TimerController(this);

			// Created as Disabled, but SpawnControllers overwrites its skillType and owners before
			// each use, so this one instance is reused across slots.
			skillData = new SkillData(SkillData.SkillType.Disabled, SkillData.EventType.StartSkill);
		}

		public void AssingController(SkillController controller)
		{
            // Slot is type minus one, so type 1 lands in slot 0; a second controller of the same
            // type replaces the first, and a type above numberOfSkills throws
            // IndexOutOfRangeException.
            controllers[(int)controller.type - 1] = controller;
		}

        public void ResetSkillControllers()
        {
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] != null)
                    controllers[i].Reset();
            }
        }

		public bool Check(bool isBasic)
		{
			// All is only a placeholder; both branches below always replace it.
			SkillData.SkillType skilling = SkillData.SkillType.All;

			// Basic or ultimate comes from the caller, offensive or defensive from ball
			// possession: a basic skill while holding the ball checks BasicOffensive, without the
			// ball BasicDefensive.
			if (isBasic)
			{
				if (heroCharacter.HaveBall(true))
				{
					skilling = SkillData.SkillType.BasicOffensive;
				}
				else
				{
					skilling = SkillData.SkillType.BasicDefensive;
				}
			}
			else
			{
				if (heroCharacter.HaveBall(true))
				{
					skilling = SkillData.SkillType.UltimateOffensive;
				}
				else
				{
					skilling = SkillData.SkillType.UltimateDefensive;
				}
			}

			SkillController skillController = GetController(skilling);

			// An empty slot means the hero has no skill of that kind, reported as not usable.
			if (skillController == null)
			{
				return false;
			}
			else
			{
				return skillController.Check();
			}
		}

        public void Event(SkillData skillData)
        {
            skillData.teamOwner = heroCharacter.GetTeam();
            skillData.playerOwner = heroCharacter.GetPlayerNumber();

            SkillController skill = GetController(skillData);

            // The event reaches the controller only when CheckDelayedSkill does not hold it back.
            if (CheckDelayedSkill(skill, skillData))
            {
                skill.ManageEvents(skillData);
            }
        }

        /// <summary>
        /// Any event reaches a controller without a delayed start at once. With a delayed start,
        /// both StartSkill and Despawn start a timer for the slot lasting the controller's delay.
        /// Only StartSkill is parked and withheld, so Despawn is still delivered now. A second
        /// StartSkill before the timer ends overwrites the parked message and adds another timer.
        /// </summary>
        private bool CheckDelayedSkill(SkillController skillController, SkillData skillData)
        {
            IDelayedStart delayedStart = skillController.GetIDelayedStart();

            if (delayedStart != null)
            {
                if (skillData.eventType == SkillData.EventType.StartSkill || skillData.eventType == SkillData.EventType.Despawn)
                {
                    Timer skillTimer = new Timer((int)skillController.type - 1, delayedStart.delayedStartDuration());
                    timerController.AddTimer(skillTimer);
                }

                if (skillData.eventType == SkillData.EventType.StartSkill)
                {
                    heldStarts[(int)skillController.type - 1] = skillData;
                    return false;
                }
            }

            return true;
        }

		public void EndRound()
		{
			for (int i = 0; i < controllers.Length; i++)
			{
				if (controllers[i] != null)
					controllers[i].EndRound();
			}

			// Timers and parked messages are dropped together, so no timer from the ended round
			// can deliver a start into the next one.
			timerController.Clear();
			System.Array.Clear(heldStarts, 0, heldStarts.Length);
		}

		public void Stop(SkillData skillData)
		{
			SkillController skill = GetController(skillData);
			skill.SendStopSkill(skillData);
		}

		public bool HasStopSkill(SkillData.SkillType skilling)
		{
			// Disabled is answered false without a slot lookup.
			if (skilling == SkillData.SkillType.Disabled)
				return false;

			SkillController skill = GetController(skilling);
			return skill.HasStopSkill();
		}

		public bool IsActiveSkill(SkillData.SkillType skilling)
		{
			SkillController skill = GetController(skilling);
			return skill.IsActive();
		}

		public void TimerTick()
		{
			// Timers tick first, then every controller, and only after that are finished timers
			// checked.
			timerController.TimerTick();
			for (int i = 0; i < controllers.Length; i++)
			{
				if (controllers[i] != null)
					controllers[i].TimerTick();
			}

			timerController.CheckFinishTimer();
		}

		public void SpawnControllers(int timerFinishIndex)
		{
			var skill = controllers[timerFinishIndex];
			// Uses the parked message, or the shared fallback when none is parked. The slot is
			// cleared so the same message is never delivered twice, and type and owners are set
			// because the fallback carries neither.
			SkillData data = heldStarts[timerFinishIndex] ?? skillData;
			heldStarts[timerFinishIndex] = null;
			data.skillType = skill.type;
			data.teamOwner = heroCharacter.GetTeam();
			data.playerOwner = heroCharacter.GetPlayerNumber();
			skill.ManageEvents(data);
		}

		public void ExpandTime()
		{
			for (int i = 0; i < controllers.Length; i++)
			{
				if (controllers[i] != null)
                    controllers[i].ExpandTime();
			}
		}

		public SkillController GetController(SkillData skillData)
		{
			return GetController(skillData.skillType);
		}

		public SkillController GetController(SkillData.SkillType skillType)
		{
			return controllers[(int)skillType - 1];
		}
	}
}

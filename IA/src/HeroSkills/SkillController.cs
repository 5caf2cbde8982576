/*
 * Runs one hero skill through its networked life cycle: the start check, the start, an optional
 * cast wait, then a launch, controller spawn or plain action, and finally a stop or end. The
 * constructor tests the skill object for optional interfaces and keeps one reference per
 * interface. It creates a Controllable or LaunchSkill helper when the skill supports one, and
 * later steps branch on which references are non-null. Send methods fill in the skill data and
 * broadcast it through HeroNetwork via the server. ManageEvents dispatches incoming events by type
 * to the matching Confirm step, which usually runs as a SyncClock coroutine that first waits out
 * the event's delayCompensation.
 */
using System;
using System.Collections;
using HeroSkills;
using UnityEngine;

namespace HeroSkills
{
	public class SkillController
	{
		#region TagInterfac reference
		/// <summary>
		/// Each holds the skill cast to one optional interface, or null when the skill lacks it.
		/// All are set once in the constructor.
		/// </summary>
		private ISpecificCheck iSpecificCheck;
		private ICasteable iCasteable;
		private ICasteableController iCasteableController;
		private IAction iAction;
		private IDelayedStart iDelayedStart;
		private ICancel iCancel;
		private IFinishSkill iFinish;
		private IStopSkill iStopSKill;
		private IEndRound iEndRound;
		#endregion
		private SkillVisual skillVisual;
		private HeroCharacter heroCharacter;
		private HeroNetwork heroNetwork;
		private Match match;

		/// <summary>
		/// Energy charged on confirmation, picked by skill type in LoadEnergyConsumption; any type
		/// outside the four listed costs 0.
		/// </summary>
		private float energyConsumption;

		/// <summary>
		/// True from SendCast until WaitForCastTime finishes; SendStopSkill reads it to decide
		/// whether a stop applies.
		/// </summary>
		private bool casting;
		private GameSettings gameSettings;

		/// <summary>
		/// Kept so SendStopSkill can halt the cast wait before it applies the next action.
		/// </summary>
		private Coroutine waitForCastingRoutine;
		private LaunchSkill launchSkill;
		
		/// <summary>
		/// Set by StartSkill and cleared by ConfirmSkill, CancelSkill or Reset. While this and the
		/// hero's waitingActionConfirm are both true, ManageEvents treats the next non-cancel event
		/// as confirmation.
		/// </summary>
		private bool waitingForConfirmSkill;

		public SkillController(GameSettings gameSettings, SkillData.SkillType type, ISkill skill, SkillVisual skillVisual, 
		                       HeroCharacter heroCharacter, HeroNetwork heroNetwork, Match match, InitHeroSettings initHeroSettings)
		{
			this.gameSettings = gameSettings;
			// type must be assigned before LoadEnergyConsumption, whose switch reads it.
			this.type = type;

			this.skillVisual = skillVisual;
			this.heroCharacter = heroCharacter;
			this.heroNetwork = heroNetwork;
			this.match = match;

			LoadEnergyConsumption(initHeroSettings);

			// An as-cast gives null for any interface the skill does not implement, so a skill may
			// implement any subset of them.
			iSpecificCheck = skill as ISpecificCheck;
			iCasteable = skill as ICasteable;
			iAction = skill as IAction;
			iDelayedStart = skill as IDelayedStart;
			iCancel = skill as ICancel;
            // The helpers receive this controller so they can call back into it; for example,
            // LaunchSkill calls EndSkill when a launch completes.
            if (skill as IControllable != null)
            {
                this.controllable 	= new Controllable(skill, skillVisual, heroCharacter, heroNetwork, this);
            }
			iCasteableController 	= skill as ICasteableController;
            if (skill as ILaunch != null) {
                launchSkill = new LaunchSkill(skill, skillVisual, heroCharacter, heroNetwork, match.manageBall, this);
            }
			iFinish 		= skill as IFinishSkill;
			iStopSKill 		= skill as IStopSkill;
			iEndRound 		= skill as IEndRound;

			Reset();
		}

		public SkillData.SkillType type { get; private set; }
		public Controllable controllable { get; set; }

		public void Reset() {
			waitingForConfirmSkill = false;
		}

		public IDelayedStart GetIDelayedStart() {
			return iDelayedStart;
		}

		string DescriptionMessage {
			get { return "La habilidad " + type + " del heroe " + heroCharacter.GetCharacterName() + " "; }
		}

		/// <summary>
		/// For example, a controller of type UltimateDefensive charges
		/// initHeroSettings.energyUltimateDefensiveSkill.
		/// </summary>
		private void LoadEnergyConsumption(InitHeroSettings initHeroSettings) {
			switch (type) {
				case SkillData.SkillType.BasicOffensive:
				energyConsumption = initHeroSettings.energyBasicOffensiveSkill;
				break;
				case SkillData.SkillType.BasicDefensive:
				energyConsumption = initHeroSettings.energyBasicDefensiveSkill;
				break;
				case SkillData.SkillType.UltimateOffensive:
				energyConsumption = initHeroSettings.energyUltimateOffensiveSkill;
				break;
				case SkillData.SkillType.UltimateDefensive:
				energyConsumption = initHeroSettings.energyUltimateDefensiveSkill;
				break;
				default: 
				energyConsumption = 0;
				break;
			}
		}

		/// <summary>
		/// Checks run in this order: the hero can afford energyConsumption, then the skill's own
		/// check, then the controller check. A castable skill then defers to the hero's recoil
		/// check for its cast time. The first failure returns false, and later checks are not
		/// evaluated.
		/// </summary>
		public bool Check()
		{
			if (heroCharacter.CanSkill(energyConsumption, false)) {
				if (iSpecificCheck != null) {
					if (!iSpecificCheck.SpecificCheck()) return false;
				} 
				if (controllable != null) {
					if (!controllable.ControllerCheck()) return false;
				} 
				if (iCasteable != null) {
					return heroCharacter.CheckSkillRecoil(iCasteable.GetCastTime());
				}
				return true;
			}
			return false;
		} 

		public void ManageEvents(SkillData skillData)
		{
			//si se está esperando la confirmación de una skill y se recibe un evento que no sea Cancel
			//entonces implicitamente, ya ha llegado la confimación del lanzamiento de la skill
			if ( 	heroCharacter.waitingActionConfirm 
					&& waitingForConfirmSkill 
					&& skillData.eventType != SkillData.EventType.Cancel ) 
			{
				ConfirmSkill();
			}

			switch (skillData.eventType) {
				case SkillData.EventType.StartSkill:
					StartSkill(skillData);
					break;
				case SkillData.EventType.Cancel:
					CancelSkill(skillData);
					break;
				case SkillData.EventType.Cast:
					SyncClock.Instance.StartCoroutine(ConfirmCast(skillData.CloneSerialized()));
					break;
				case SkillData.EventType.Action:
					SyncClock.Instance.StartCoroutine(ConfirmAction(skillData.CloneSerialized()));
					break;
				case SkillData.EventType.Launch:
					// Launch events need launchSkill, which exists only for skills implementing
					// ILaunch.
					launchSkill.ManageEvents(skillData);
					break;
				case SkillData.EventType.StopSkill:
					SyncClock.Instance.StartCoroutine(ConfirmStopSkill(skillData.CloneSerialized()));
					break;
				// Any other event type goes to the controller if there is one. Otherwise it goes
				// to the action if that also implements ICustomEvent, and with neither it is
				// ignored.
				default:
					if (controllable != null) {
						controllable.ManageEvents(skillData);
					} else {
						ICustomEvent customEvent = iAction as ICustomEvent;
						if (customEvent != null) {
							customEvent.ManageEvent(skillData);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Both waiting flags are raised before anything is broadcast, so that the event coming
		/// back is taken by ManageEvents as the confirmation.
		/// </summary>
		private void StartSkill(SkillData skillData) 
		{
			match.refereeController.HeroNewSkill();
			waitingForConfirmSkill = true;
			heroCharacter.waitingActionConfirm = true;

			// A hero holding the ball has possession paused for the skill; EndSkill restarts it
			// for skills without a launch.
			if (match != null && heroCharacter.HaveBall(true)) {
				match.PausePossesion();
			}

			// A castable skill goes through SendCast here only when its cast time is positive. The
			// next action then comes from WaitForCastTime.
			if (iCasteable != null) {
				if (GetCastTime () > 0) {
					SendCast(skillData);
				}
			} else {
				ApplyNextAction(skillData);
			}
		}

		/// <summary>
		/// Chooses the step after the start or cast by priority: launch first, then controller
		/// spawn, then plain action.
		/// </summary>
		private void ApplyNextAction(SkillData skillData) {
			if (launchSkill != null) {
				launchSkill.NextAction(skillData);
			} else {
                if (controllable != null)
                {
                    controllable.SendSpawnController(skillData);
                }
                else if (iAction != null)
                {
                    SendAction(skillData);
                }
			}
		}

		/// <summary>
		/// Only the owning client charges energy, marks the hero as skilling and clears its stacked
		/// actions.
		/// </summary>
		private void ConfirmSkill() {
			if (heroNetwork.isLocalPlayer) {
				heroCharacter.ConsumeEnergy(energyConsumption);
				heroCharacter.Skilling(type);
				heroCharacter.heroController.ClearStackActions();
				waitingForConfirmSkill = false;
				heroCharacter.waitingActionConfirm = false;
			}
		}

		private void CancelSkill(SkillData skillData) 
		{
			if (heroNetwork.isLocalPlayer) {
				// Stacked actions are cleared on confirm but applied on cancel.
				heroCharacter.heroController.ApplyStackActions();
                if (controllable != null)
                {
                    controllable.CancelSpawnController(skillData);
                }
                else
                {
                    iCancel.CustomCancel(skillData);
                }
				waitingForConfirmSkill = false;
				heroCharacter.waitingActionConfirm = false;
				heroCharacter.SkillingOff();
			} 
		}

		private float GetCastTime ()
		{
			return iCasteable.GetCastTime();
		}

		/// <summary>
		/// The skill adds its cast data first, and the event is then retyped to Cast and broadcast.
		/// The cast wait is started locally with this same object.
		/// </summary>
		private void SendCast(SkillData skillData)
		{
			iCasteable.SendCast(skillData);

			skillData.eventType = SkillData.EventType.Cast;
			heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
			casting = true;
			waitForCastingRoutine = SyncClock.Instance.StartCoroutine(WaitForCastTime(skillData));

			// The cast controller is spawned through controllable, so a skill whose MustApply is
			// true needs IControllable as well.
			if (iCasteableController != null && iCasteableController.MustApply()) {
                SkillData castControllerData = new SkillData(this.type, SkillData.EventType.Spawn);
				controllable.SendSpawnController(castControllerData);
			}
		}

		/// <summary>
		/// On a Cast event, a multishot launch first flags that more fakes are coming. The
		/// coroutine then waits delayCompensation in real seconds and zeroes it, so the wait
		/// happens once. After that the skill and the visual begin the cast.
		/// </summary>
		private IEnumerator ConfirmCast(SkillData skillData)
		{
			if (launchSkill != null && launchSkill.IsMultiShot()) {
				launchSkill.ActiveMoreFakeToLaunch();
			}

			if (skillData.delayCompensation > 0) {
				yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
				skillData.delayCompensation = 0;
			}

			iCasteable.ConfirmCast(skillData);

			if (skillVisual != null) {
				skillVisual.BeginCast(skillData);
			}
		}

		/// <summary>
		/// After the full cast time in real seconds, ends the cast visual, clears casting and
		/// applies the next action with the data that was broadcast.
		/// </summary>
		private IEnumerator WaitForCastTime(SkillData skillData) {
			yield return SyncClock.Instance.WaitForRealSeconds(GetCastTime());

			if (skillVisual != null) {
				skillVisual.EndCast(skillData);
			}

			casting = false;
			ApplyNextAction(skillData);
		}

		/// <summary>
		/// Retyping happens before CustomSendAction so the skill sees the Action type when it adds
		/// its data.
		/// </summary>
		public void SendAction(SkillData skillData)
		{
			skillData.eventType = SkillData.EventType.Action;
			iAction.CustomSendAction(skillData);
			heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
		}

		/// <summary>
		/// An action completes its skill: after the delay compensation, the effect and the skill's
		/// confirm run, then EndSkill.
		/// </summary>
		private IEnumerator ConfirmAction(SkillData skillData)
		{
			if (skillData.delayCompensation > 0) {
				yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
				skillData.delayCompensation = 0;
			}

			if (skillVisual != null) {
				skillVisual.CustomActionEffect(skillData);
			}
			iAction.CustomConfirmAction(skillData);
			EndSkill ();
		}

		/// <summary>
		/// The skill and visual end hooks run on every call. The hero's skilling state ends only
		/// when the hero's current skill is this type, so ending a different type leaves it alone.
		/// </summary>
		public void EndSkill()
		{
            if (iFinish != null)
            {
                iFinish.CustomEndSkill();
            }

            if (skillVisual != null)
            {
                skillVisual.EndSkill();
            }

			if (type == heroCharacter.skilling) {
				if (launchSkill == null && match != null && heroCharacter.HaveBall(true)) {
					match.RestartPossesion(heroCharacter.GetTeam(), true);
				}
				heroCharacter.SkillingOff ();
			}
		}

		/// <summary>
		/// A stop applies only while casting or for a multishot launch. In that case the cast wait
		/// is halted and the skill and launch helper add their stop data. Otherwise, and whenever
		/// the hero lacks the ball, releaseBall is forced false before broadcasting.
		/// </summary>
		public void SendStopSkill(SkillData skillData) {
            if (controllable != null)
            {
                controllable.StopSpawn();
            }
			 
            skillData.appliedStopSkill = casting || (launchSkill != null && launchSkill.IsMultiShot());

			if (iStopSKill != null && skillData.appliedStopSkill) {
				SyncClock.Instance.StopCoroutine(waitForCastingRoutine);
				iStopSKill.SendStopSkill(skillData);
				if (launchSkill != null) {
					launchSkill.SendStopSkill(skillData);
				}
			} else {
				skillData.fromState.releaseBall = false;
			}

			if (!heroCharacter.HaveBall(false)) {
				skillData.fromState.releaseBall = false;
			}

			heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
		}

		/// <summary>
		/// Only non-owning clients re-enable the hero state carried in fromState.
		/// </summary>
		private IEnumerator ConfirmStopSkill (SkillData skillData) {
			if (!skillData.appliedStopSkill) {
				skillData.fromState.releaseBall = false;
			}
			 
			if (skillData.delayCompensation > 0) {
				yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
				skillData.delayCompensation = 0;
			}

			if (!heroCharacter.heroNetwork.isLocalPlayer) {
				heroCharacter.heroCondition.StateManager.SkillEnable(skillData.fromState);
			}
				
			// A hero still launching has its state animation refresh deferred to
			// LaunchSkill.EndLaunch; otherwise the next priority state animates now.
			if (heroCharacter.IsLauching() && launchSkill != null) {
				launchSkill.ActiveRefreshStateAnimationAfterLaunch();
			} else {
				heroCharacter.heroCondition.StateManager.AnimateNextPriorityState();
			}

			if (skillData.appliedStopSkill) {
				iStopSKill.ConfirmStopSkill(skillData);
				if (launchSkill != null) {
					launchSkill.ConfirmStopSkill(skillData);
				}

				if (skillData.fromState.releaseBall) {
					ReleaseBall stopAction;
					stopAction = new ReleaseBall(gameSettings, heroCharacter.ballController, heroCharacter);
					// The release time t in frames is the trip time minus this side's delay d,
					// after d is reduced by otherLaunchApplyDelay. For example, a 10-frame trip, a
					// 4-frame delay and an apply delay of 1 give d = 3 and t = 7.
					int t = SyncClock.DelayToFrames(skillData.tripTime);
					int d = (!heroNetwork.isLocalPlayer) ? SyncClock.DelayToFrames(skillData.remoteDelay)
						: SyncClock.DelayToFrames(skillData.localDelay);
					d -= heroCharacter.ballController.ballControllerParameters.otherLaunchApplyDelay;
					t -= d;

					stopAction.DoAction (heroCharacter.myTransform.position, true, skillData.localDelay, skillData.remoteDelay, t);
				}

				// Only applied stops end the skill here.
				EndSkill();
			}
		}

		public bool HasStopSkill() {
			return iStopSKill != null;
		}

		public void EndRound() {
			if (iEndRound != null) {
				iEndRound.CustomEndRound();
			}

			if (iFinish != null) {
				EndSkill();
			}

            if (controllable != null)
            {
                controllable.DespawnAllControllers();
            }
		}

        public void TimerTick()
        {
            if (controllable != null)
            {
                controllable.TimerTick();
            }
        }

		/// <summary>
		/// Controllers are extended by the match's serve time.
		/// </summary>
		public void ExpandTime() {
            if (controllable != null)
            {
                controllable.ExpandTime(gameSettings.MatchSettings.serveTime);
            }
			
		}

        public bool IsActive()
        {
            return controllable != null && controllable.isActive;
        }
    }
}

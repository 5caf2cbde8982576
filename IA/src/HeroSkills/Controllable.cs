/*
 * Runs the controllers that one hero skill spawns, from the spawn request to the despawn. The
 * skill is tested against many optional capability interfaces, and each one that is missing turns
 * off one behaviour. SendSpawnController stamps the owner, assigns indexes and sends spawn events.
 * ManageEvents receives the network events and creates controllers through a visitor handshake,
 * forwards custom events or despawns them. The controllers list, the index counter and the
 * per-controller timers are shared by all paths and matched on skillNatureParameters.index.
 * TimerTick counts the timers down and sends a despawn, or a FinishTimer event, once they run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MessageData;
using Newtonsoft.Json;

namespace HeroSkills
{
    public class Controllable : IControllerVisitor
    {
        public bool isActive { get; private set; }
        /// <summary>
        /// Each of these fields holds the skill cast to one optional interface, or null when the
        /// skill does not implement it; the null checks below decide which spawn, limit, timing and
        /// despawn rules apply.
        /// </summary>
        private IControllable iControllable;
        private ICasteableController iCasteableController;
        private IControllableSimpleSpawn iControllableSimpleSpawn;
        private IControllableRateSpawn iControllableRateSpawn;
        private IControllableEvent iControllableEvent;
        private IControllableTime iControllableTime;
        private IControllableBlocked iControllableBlocked;
        private IControllableTimeBlocked iControllableTimeBlocked;
        private IControllableUnlimit iControllableUnlimit;
        private IControllableLimit iControllableLimit;
        private IControllableResetTime iControllableResetTime;
        private IControllableSubtitution iControllableSubtitution;
        private IControllableDeny iControllableDeny;
        private ICancel iCancel;
        private IControllablePreFinish iControllablePreFinish;
        private IControllableNoDespawnInTime iControllableNoDespawnInTime;

        /// <summary>
        /// Live controllers in creation order, so index 0 is the oldest; FindControllerIndex looks
        /// them up by skillNatureParameters.index.
        /// </summary>
        private List<IController> controllers;
        /// <summary>
        /// Allocated only when the skill implements IControllableTime, otherwise null. Each timer's
        /// Id equals the index of the controller it times.
        /// </summary>
        private List<ControllerTimer> timers;
        /// <summary>
        /// Next index to hand out. It starts at 0 and only grows, so every controller spawned by
        /// this instance gets a distinct index.
        /// </summary>
        private int currentControllerIndex;

        private HeroNetwork heroNetwork;
        private HeroCharacter heroCharacter;
        private SkillController skillController;
        private SkillVisual skillVisual;
        /// <summary>
        /// True only while the RateSpawn coroutine is looping; StopSpawn checks it before stopping
        /// rateSpawnRoutine.
        /// </summary>
        private bool spawning;
        private Coroutine rateSpawnRoutine;
        /// <summary>
        /// Reused by CheckFinishedTimers on every tick, which replaces its groupIndex before
        /// collecting expired ids.
        /// </summary>
        private SkillData despawnSkillData;

        private string DescriptionMessage { get { return "El Controllador de la " + skillController.type.ToString() + " del heroe " + heroCharacter.GetCharacterName() + " "; } }

        public Controllable(ISkill skill, SkillVisual skillVisual, HeroCharacter heroCharacter, HeroNetwork heroNetwork, SkillController skillController)
        {
            this.heroCharacter = heroCharacter;
            this.heroNetwork = heroNetwork;
            this.skillController = skillController;
            this.skillVisual = skillVisual;

            iControllable = skill as IControllable;
            iCasteableController = skill as ICasteableController;
            iControllableSimpleSpawn = skill as IControllableSimpleSpawn;
            iControllableRateSpawn = skill as IControllableRateSpawn;
            iControllableEvent = skill as IControllableEvent;

            // Assigns and tests in one step, so the timer list exists exactly when the skill is
            // timed.
            if ((iControllableTime = skill as IControllableTime) != null)
            {
                timers = new List<ControllerTimer>();
            }

            iControllableBlocked = skill as IControllableBlocked;
            iControllableTimeBlocked = skill as IControllableTimeBlocked;
            iControllableUnlimit = skill as IControllableUnlimit;
            iControllableLimit = skill as IControllableLimit;
            iControllableResetTime = skill as IControllableResetTime;
            iControllableSubtitution = skill as IControllableSubtitution;
            iControllableDeny = skill as IControllableDeny;
            iControllablePreFinish = skill as IControllablePreFinish;
            iControllableNoDespawnInTime= skill as IControllableNoDespawnInTime;

            iCancel = skill as ICancel;

            controllers = new List<IController>();
            despawnSkillData = new SkillData(skillController.type, SkillData.EventType.DespawnTime);
            currentControllerIndex = 0;
            spawning = false;
            isActive = false;
        }

        /// <summary>
        /// With a deny skill, a new controller is refused once the live count equals the limit: a
        /// limit of 2 with 2 live gives false, and with 1 live gives true. Skills that are not deny
        /// skills always pass.
        /// </summary>
        public bool ControllerCheck()
        {
            if (iControllableDeny != null)
            {
                if (controllers.Count == iControllableLimit.NumberControllersLimit())
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Spawn is handled at once. Despawn and DespawnTime run on a coroutine that first waits
        /// out the delay compensation. Cancel and every other event type reach the controllers only
        /// when the skill implements IControllableEvent.
        /// </summary>
        public void ManageEvents(SkillData skillData)
        {
            switch (skillData.eventType)
            {
                case SkillData.EventType.Spawn:
                    ConfirmSpawn(skillData);
                    break;
                case SkillData.EventType.DespawnTime:
                case SkillData.EventType.Despawn:
                    SyncClock.Instance.StartCoroutine(ConfirmDespawnController(skillData.CloneSerialized()));
                    break;
                case SkillData.EventType.Cancel:
                default:
                    if (iControllableEvent != null)
                    {
                        SyncClock.Instance.StartCoroutine(ManageControllerEvent(skillData.CloneSerialized()));
                    }
                    break;
            }
        }
        /// <summary>
        /// Each index in groupIndex is forwarded to its controller, cast to ICustomEvent; indexes
        /// with no live controller are skipped.
        /// </summary>
        private IEnumerator ManageControllerEvent(SkillData skillData)
        {
            if (skillData.eventType == SkillData.EventType.FinishTimer)
            {
                RemoveTimer(skillData); //HACK PUESTO PARA EVITAR EL Timers.RemoveAll (heroCondition.lessDamageTimers.RemoveAll). EL FinishContoller DE THORDANIM, SE EJECUTA ANTES QUE EL CONFIRMDESPAWNCONTROLLER, POR LO QUE EN SENDDEATH SE PIERDE EL TIMER-8545
            }
            // A positive delayCompensation is waited out in real seconds so the event lands in
            // step with other clients. It is then zeroed so nothing downstream waits again.
            if (skillData.delayCompensation > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
                skillData.delayCompensation = 0;
            }

            for (int i = 0; i < skillData.groupIndex.Count; i++)
            {
                IController controller = FindControllerIndex(skillData.groupIndex[i]);
                if (controller != null)
                {
                    ((ICustomEvent)controller).ManageEvent(skillData);
                }
            }
        }

        /// <summary>
        /// Drops every timer whose Id matches any index in the event, and does nothing for untimed
        /// skills.
        /// </summary>
        private void RemoveTimer(SkillData skillData)
        {
            if (timers != null)
            {
                for (int i = 0; i < skillData.groupIndex.Count; i++)
                {
                    timers.RemoveAll(item => item.Id == skillData.groupIndex[i]);
                }
            }
        }

        /// <summary>
        /// Any skill without IControllableSimpleSpawn goes down the rate path, which relies on
        /// IControllableRateSpawn for its interval.
        /// </summary>
        public void SendSpawnController(SkillData skillData)
        {
            skillData.playerOwner = heroCharacter.GetPlayerNumber();
            skillData.teamOwner = heroCharacter.GetTeam();

            if (iControllableSimpleSpawn != null)
            {
                SimpleSpawn(skillData);
            }
            else
            {
                rateSpawnRoutine = SyncClock.Instance.StartCoroutine(RateSpawn(skillData));
            }
        }

        /// <summary>
        /// Puts all indexes in one message. With NumberControllersSpawn returning 3 and the counter
        /// at 5, groupIndex becomes [5, 6, 7] and the counter ends at 8. The count is re-read on
        /// each iteration.
        /// </summary>
        private void SimpleSpawn(SkillData skillData)
        {
            skillData.groupIndex = new List<int>();

            for (int i = 0; i < iControllable.NumberControllersSpawn(skillData); i++)
            {
                AddNewSpawnIndex(skillData);
            }
            SendSpawn(skillData);
        }

        /// <summary>
        /// Sends one message per controller, each with a new single-element groupIndex, and waits
        /// RateSpawSeconds between messages. The same skillData object is reused for every send.
        /// </summary>
        private IEnumerator RateSpawn(SkillData skillData)
        {
            spawning = true;
            for (int i = 0; i < iControllable.NumberControllersSpawn(skillData); i++)
            {
                skillData.groupIndex = new List<int>();
                AddNewSpawnIndex(skillData);
                SendSpawn(skillData);
                yield return SyncClock.Instance.WaitForRealSeconds(iControllableRateSpawn.RateSpawSeconds());
            }
            spawning = false;
        }

        private void AddNewSpawnIndex(SkillData skillData)
        {
            skillData.groupIndex.Add(currentControllerIndex);
            currentControllerIndex++;
        }

        /// <summary>
        /// CustomSend runs first so the skill can add its own data before the event type is set. An
        /// instant skill is applied locally at once and sent only to the others, so it is not
        /// processed twice. Other skills go to everyone via the server, the sender included.
        /// </summary>
        private void SendSpawn(SkillData skillData)
        {
            iControllable.CustomSend(skillData);
            skillData.eventType = SkillData.EventType.Spawn;
            PhotonTargets targets = PhotonTargets.AllViaServer;
            if (iControllable.IsAInstantSkill())
            {
                heroNetwork.CalculateLocalData(skillData);
                heroNetwork.ReceiveSkillEvent(skillData);
                targets = PhotonTargets.Others;
            }

            heroNetwork.SendSkillEvent(skillData, targets);
        }

        /// <summary>
        /// Only interrupts a rate spawn that is still looping; indexes already sent stay sent.
        /// </summary>
        public void StopSpawn()
        {
            if (spawning)
            {
                SyncClock.Instance.StopCoroutine(rateSpawnRoutine);
            }
        }

        /// <summary>
        /// The hero-side effect runs on its own delayed coroutine. Controller creation starts right
        /// away, and each controller waits out its own delay in CompensationIController.
        /// </summary>
        private void ConfirmSpawn(SkillData skillData)
        {
            isActive = true;
            SyncClock.Instance.StartCoroutine(ConfirmSpawnInHero(skillData.CloneSerialized()));
            ConfirmSpawnController(skillData);
        }

        /// <summary>
        /// After the delay the hero part ends here for a non-casteable skill with neither blocked
        /// interface. A time-blocked skill ends after its block duration. A skill that is only
        /// blocked ends in ConfirmDespawnController, and a casteable one is never ended here.
        /// </summary>
        private IEnumerator ConfirmSpawnInHero(SkillData skillData)
        {
            if (skillData.delayCompensation > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
                skillData.delayCompensation = 0;
            }
            if (skillVisual != null)
            {
                skillVisual.BeginHeroEffectController(skillData);
            }

            if (iCasteableController == null)
            {
                if (iControllableBlocked == null && iControllableTimeBlocked == null)
                {
                    EndHeroController(skillData);
                }
                else if (iControllableTimeBlocked != null)
                {
                    SyncClock.Instance.StartCoroutine(WaitForBlockedDuration(skillData));
                }
            }
        }

        /// <summary>
        /// Each index gets its own data with index set. When the limit is reached, a reset-time
        /// skill on the local player refreshes the oldest timer and cancels the new spawn instead
        /// of creating it. A substitution skill despawns the oldest controller and still creates
        /// the new one. Without either, the spawn is dropped.
        /// </summary>
        private void ConfirmSpawnController(SkillData skillData)
        {
            for (int i = 0; i < skillData.groupIndex.Count; i++)
            {
                SkillData skillDataClone = skillData.CloneSerialized();
                skillDataClone.index = skillDataClone.groupIndex[i];

                if (iControllableLimit != null && controllers.Count == iControllableLimit.NumberControllersLimit())
                {
                    if (iControllableResetTime != null && heroNetwork.isLocalPlayer)
                    {
                        iControllableResetTime.CustomResetTime();
                        // timers[0] belongs to the oldest controller. Adding a full duration is
                        // capped by the clamp at the timer's initial time, so the timer is
                        // refilled to full when the duration has not changed.
                        timers[0].UpdateDuration(CalculateControllerDuration());
                        CancelSpawnController(skillDataClone);
                    }
                    if (iControllableSubtitution != null)
                    {
                        if (heroNetwork.isLocalPlayer)
                        {
                            // This local hides the despawnSkillData field. Its event type is
                            // overwritten with Despawn by SendDespawnController, and only the
                            // local player sends it, so the oldest controller is removed on every
                            // client through the network.
                            SkillData despawnSkillData = new SkillData(skillData.skillType, skillData.eventType);
                            despawnSkillData.groupIndex.Add(((SkillsNature)controllers[0]).skillNatureParameters.index);
                            SendDespawnController(despawnSkillData);
                        }
                        CreateNewController(skillDataClone, i);
                    }
                }
                else
                {
                    CreateNewController(skillDataClone, i);
                }
            }

        }

        public void CancelSpawnController(SkillData skillData)
        {
            if (iCancel != null)
            {
                iCancel.CustomCancel(skillData);
            }
        }

        /// <summary>
        /// The skill builds the controller. Accept then calls back the Visit overload that matches
        /// its concrete type.
        /// </summary>
        private void CreateNewController(SkillData skillData, int index)
        {
            IController iController = iControllable.InitializeController(skillData, index);
            CallAcceptController(iController, skillData);
        }

        private void CallAcceptController(IController iController, SkillData skillData)
        {
            iController.Accept(this, skillData);
        }

        /// <summary>
        /// Plain controllers start their effect only after the delay compensation has been waited
        /// out.
        /// </summary>
        public void Visit(IController iController, SkillData skillData)
        {
            SyncClock.Instance.StartCoroutine(CompensationIController(iController, skillData));
        }

        private IEnumerator CompensationIController(IController newController, SkillData skillData)
        {
            if (skillData.delayCompensation > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
                skillData.delayCompensation = 0;
            }
            newController.StartEffect(skillData);
            CreateContinue(newController, skillData);
        }

        /// <summary>
        /// Mobile controllers synchronise right away rather than waiting, and are tracked the same
        /// way.
        /// </summary>
        public void Visit(IControllerMobile iControllerMobile, SkillData skillData)
        {
            iControllerMobile.Sincronization(skillData);
            CreateContinue(iControllerMobile, skillData);
        }

        /// <summary>
        /// Every confirmed controller is tracked on every client. A timer is added only on the
        /// local player that owns the skill, and only for timed skills, so expiry is decided by one
        /// client and sent to the rest.
        /// </summary>
        private void CreateContinue(IController newController, SkillData skillData)
        {
            controllers.Add(newController);
            if (heroNetwork.isLocalPlayer &&
                skillData.playerOwner == heroCharacter.GetPlayerNumber() && iControllableTime !=null)
            {                   
                    ControllerTimer timer = new ControllerTimer(skillData.index, CalculateControllerDuration());
                    timers.Add(timer);                 
              
            }
        }

        /// <summary>
        /// Shortens the lifetime by the pre-finish time: a 5 s duration with 0.5 s pre-finish gives
        /// a 4.5 s timer. FinishAction later waits that 0.5 s before ending the controller.
        /// </summary>
        private float CalculateControllerDuration()
        {
            float duration = iControllableTime.GetDuration();

            if (iControllablePreFinish != null)
            {
                duration -= iControllablePreFinish.GetPreFinishTime();
            }

            return duration;
        }

        /// <summary>
        /// A negative delayCompensation shortens the block. A 2 s block with -0.5 waits 1.5 s, and
        /// with -3 the clamp gives 0, so the hero part ends at once.
        /// </summary>
        private IEnumerator WaitForBlockedDuration(SkillData skillData)
        {
            float timeBlockedDuration = iControllableTimeBlocked.GetTimeBlockedDuration();
            if (skillData.delayCompensation < 0)
            {
                timeBlockedDuration += skillData.delayCompensation;
                timeBlockedDuration = Mathf.Clamp(timeBlockedDuration, 0, timeBlockedDuration);
            }
            if (timeBlockedDuration > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(timeBlockedDuration);
            }
            EndHeroController(skillData);
        }

        private void EndHeroController(SkillData skillData)
        {
            if (skillVisual != null)
            {
                skillVisual.EndHeroEffectController(skillData);
            }

            skillController.EndSkill();
        }

        /// <summary>
        /// Sent to all via the server, the sender included, so every client despawns in
        /// ConfirmDespawnController.
        /// </summary>
        private void SendDespawnController(SkillData skillData)
        {
            skillData.eventType = SkillData.EventType.Despawn;
            heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
        }

        /// <summary>
        /// Timers are removed before the controllers so no further expiry fires for these indexes.
        /// isActive becomes false even if other controllers are still alive.
        /// </summary>
        private IEnumerator ConfirmDespawnController(SkillData skillData)
        {
            if (skillData.delayCompensation > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(skillData.delayCompensation);
                skillData.delayCompensation = 0;
            }
            RemoveTimer(skillData);
            DespawnController(skillData);

            if (iControllableBlocked != null)
            {
                EndHeroController(skillData);
            }
            isActive = false;
        }

        private void DespawnController(SkillData skillData)
        {
            // Indexes with no live controller are skipped. The visual effect ends now; the action
            // ends after the pre-finish wait.
            for (int i = 0; i < skillData.groupIndex.Count; i++)
            {
                IController controller = FindControllerIndex(skillData.groupIndex[i]);
                if (controller == null)
                {
                    continue;
                }
                controller.FinishVisualEffect(skillData);
                SyncClock.Instance.StartCoroutine(FinishAction(controller, skillData.CloneSerialized()));
            }
        }

        /// <summary>
        /// The controller stays in the list, and findable by index, until the pre-finish wait is
        /// over.
        /// </summary>
        IEnumerator FinishAction(IController controller, SkillData skillData)
        {
            if (iControllablePreFinish != null)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(iControllablePreFinish.GetPreFinishTime());
            }
            controller.FinishAction(skillData);
            controllers.Remove(controller);
        }

        /// <summary>
        /// Ends every controller at once with an empty SkillData. It sends nothing over the network
        /// and skips the pre-finish wait.
        /// </summary>
        public void DespawnAllControllers()
        {
            for (int i = 0; i < controllers.Count; i++)
            {
                SkillData skillData = new SkillData();
                controllers[i].FinishVisualEffect(skillData);
                controllers[i].FinishAction(skillData);
            }

            controllers.Clear();

            if (iControllableTime != null)
            {
                timers.Clear();
            }
        }
        /// <summary>
        /// Takes one fixed step off every timer, so it is meant to be called once per FixedUpdate;
        /// expired timers are handled right after.
        /// </summary>
        public void TimerTick()
        {
            if (iControllableTime != null)
            {
                UpdateTimers(-Time.fixedDeltaTime);
                CheckFinishedTimers();
            }
        }
        /// <summary>
        /// A positive value extends the timers and a negative one shortens them, always within 0
        /// and each timer's initial time.
        /// </summary>
        public void ExpandTime(float expandTime)
        {
            if (iControllableTime != null)
            {
                UpdateTimers(expandTime);
            }
        }

        private void UpdateTimers(float deltaTime)
        {
            for (int i = 0; i < timers.Count; i++)
            {
                timers[i].UpdateDuration(deltaTime);
            }
        }
        /// <summary>
        /// Collects the ids of expired timers, lets an expired ball controller announce its
        /// destruction, and records whether it holds the ball. With several expired balls, the last
        /// one's value is kept in releaseBall.
        /// </summary>
        private void CheckFinishedTimers()
        {
            despawnSkillData.groupIndex = new List<int>();
            
            IInteractionBall iBall;
            for (int i = 0; i < timers.Count; i++)
            {
                iBall = FindControllerIndex(timers[i].Id) as IInteractionBall;
                if (timers[i].Duration <= 0)
                {
                    despawnSkillData.groupIndex.Add(timers[i].Id);
                    if(iBall != null)
                    {
                        iBall.InfoSendDestrucion();
                        despawnSkillData.fromState.releaseBall = iBall.HaveBall();
                    }
                }
            }

            // RemoveAll returns how many timers were dropped, so a message goes out only when at
            // least one expired. A skill whose no-despawn rule applies sends FinishTimer instead,
            // which reaches the controllers as a custom event.
            if (timers.RemoveAll(timer => timer.Duration <= 0) > 0)
            {
                if(iControllableNoDespawnInTime == null || !iControllableNoDespawnInTime.MustApply())
                {
                    SendDespawnController(despawnSkillData);
                }
                else
                {
                    despawnSkillData.eventType = SkillData.EventType.FinishTimer;
                    heroNetwork.SendSkillEvent(despawnSkillData, PhotonTargets.AllViaServer);
                }
            }
        }

        /// <summary>
        /// Every controller is treated as a SkillsNature. The result is the first one with a
        /// matching index, or null.
        /// </summary>
        private IController FindControllerIndex(int index)
        {
            return controllers.Find(control => ((SkillsNature)control).skillNatureParameters.index == index);
        }

        public List<IController> GetControllers()
        {
            return controllers;
        }
    }

    /// <summary>
    /// Countdown for one controller, always kept between 0 and the time it started with.
    /// </summary>
    public class ControllerTimer

    {
        private float initialTime;
        public int Id { get; private set; }
        public float Duration { get; private set; }

        public ControllerTimer(int id, float time)
        {
            this.Id = id;
            this.initialTime = time;
            this.Duration = time;
        }

        public void UpdateDuration(float deltaTime)
        {
            // With an initial time of 4 and a current 1, adding 5 gives 4 and adding -2 gives 0.
            Duration = Mathf.Clamp(Duration + deltaTime, 0, initialTime);
        }

        public void ResetTime()
        {
            Duration = initialTime;
        }
    }
}

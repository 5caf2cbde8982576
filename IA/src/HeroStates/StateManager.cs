/*
 * Owns one StateController per hero state type and is the single entry point that skills, network
 * messages and the hero's update use to apply, extend, query, disable and finish states. The
 * constructor builds every controller around its type-specific behaviour object, and every lookup
 * indexes the controller list by the integer value of the state type. The Enable helpers pack
 * their arguments into a StateData and pass it to the matching controller, which checks blocking
 * and immunity, stacks the state and sends it online. Stack entries of all types share one ID
 * counter kept here. Each UpdateStates call ages removable stacks by Time.fixedDeltaTime, so it
 * belongs in a fixed-step update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HeroStates
{
    /// <summary>
    /// Controllers receive this manager as their stateManager and call GetNextStateID,
    /// IsPriorityState, AnimateNextPriorityState and HasComposedState on it, so those methods are
    /// how a single controller sees the whole set of states.
    /// </summary>
    public class StateManager
    {
        /* - Variables - */
        private HeroNetwork heroNetwork;            // reference to the HeroNetwork
        private HeroCharacter heroCharacter;        // reference to the HeroCharacter
        private HeroVisual heroVisual;              // reference to the HeroVisual
        private HeroMovement heroMovement;          // reference to the HeroMovement
        private SoundManager soundManager;          // local reference to the SoundManager
        private GameSettings gameSettings;          // local reference to the GameSettings

        /// <summary>
        /// FindStateController indexes this list by (int)StateData.Type, so entry n must be the
        /// controller for the type whose value is n; only the constructor fills it, through
        /// AddController.
        /// </summary>
        private List<StateController> stateControllers;        // Stack of all hero State controllers
        /// <summary>
        /// Last ID handed out; GetNextStateID increments before returning, so IDs start at 1 and 0
        /// stays free to mean "no id".
        /// </summary>
        private int nextStateID = 0;            // used to apply the last state to the next stateif it doesnt have id

        /* - Constructor - */
        public StateManager(HeroNetwork heroNetwork, GameSettings gameSettings, SoundManager soundManager = null)
        {
            this.heroNetwork = heroNetwork;
            this.heroCharacter = heroNetwork.heroCharacter;
            this.heroVisual = heroNetwork.heroVisual;
            // heroMovement is read through heroCharacter, so heroCharacter must be assigned first;
            // heroNetwork is dereferenced directly and must not be null.
            this.heroMovement = heroCharacter.heroMovement;
            this.gameSettings = gameSettings;
            this.soundManager = soundManager;
            stateControllers = new List<StateController>();
            nextStateID = 0;

            // Controllers are added in the order the list index relies on; a new state type needs
            // its controller placed at the position matching its enum value.
            StateController acceController = new StateController(this, StateData.Type.Accelerate, new AcelerateController(), heroNetwork, gameSettings);
            AddController(acceController);

            DrunkController drunkIController = new DrunkController(heroCharacter);
            StateController drunkController = new StateController(this, StateData.Type.Drunk, drunkIController, heroNetwork, gameSettings);
            // The StateController can only be built once its behaviour object exists, so the
            // behaviour gets its back reference in a second step; Modified and Tenacity below
            // follow the same pattern.
            drunkIController.AssignStateController(drunkController);
            AddController(drunkController);

            FearController fearIController = new FearController(heroMovement, heroCharacter);
            StateController fearController = new StateController(this, StateData.Type.Fear, fearIController, heroNetwork, gameSettings);
            AddController(fearController);

            FelledController felledController = new FelledController(heroVisual, heroMovement, heroCharacter, heroNetwork);
            StateController felledCController = new StateController(this, StateData.Type.Felled, felledController, heroNetwork, gameSettings);
            AddController(felledCController);

            ModifiedController modifiedIController = new ModifiedController(heroCharacter);
            StateController modifiedController = new StateController(this, StateData.Type.Modified, modifiedIController, heroNetwork, gameSettings);
            modifiedIController.AssignController(modifiedController);
            AddController(modifiedController);

            RootController rootController = new RootController(heroMovement);
            StateController rootCController = new StateController(this, StateData.Type.Root, rootController, heroNetwork, gameSettings);
            AddController(rootCController);

            StateController silenceController = new StateController(this, StateData.Type.Silence, new SilenceController(), heroNetwork, gameSettings);
            AddController(silenceController);

            StateController slowController = new StateController(this, StateData.Type.Slow, new SlowController(), heroNetwork, gameSettings);
            AddController(slowController);

            StunController stunIController = new StunController(heroVisual, heroMovement, soundManager);
            StateController stunController = new StateController(this, StateData.Type.Stun, stunIController, heroNetwork, gameSettings);
            AddController(stunController);

            StateController confusedController = new StateController(this, StateData.Type.Confused, new ConfusedController(), heroNetwork, gameSettings);
            AddController(confusedController);

            FrostController frostIController = new FrostController(heroVisual, gameSettings, soundManager);
            StateController frostCController = new StateController(this, StateData.Type.Frost, frostIController, heroNetwork, gameSettings);
            // Frost is given the already-built slow and root controllers along with its own, so
            // those two must be constructed before this line.
            frostIController.AssignController(frostCController, slowController, rootCController);
            AddController(frostCController);

            StateController weakController = new StateController(this, StateData.Type.Weak, new WeakController(), heroNetwork, gameSettings);
            AddController(weakController);

            DrainController drainController = new DrainController(heroCharacter);
            StateController drainCController = new StateController(this, StateData.Type.Drain, drainController, heroNetwork, gameSettings);
            AddController(drainCController);

            EnergyRegModController energyRegModController = new EnergyRegModController(heroCharacter);
            StateController energyRegModCController = new StateController(this, StateData.Type.EnergyRegMod, energyRegModController, heroNetwork, gameSettings);
            AddController(energyRegModCController);

            StaminaRegModController staminaRegModController = new StaminaRegModController(heroCharacter);
            StateController staminaRegModCController = new StateController(this, StateData.Type.StaminaRegMod, staminaRegModController, heroNetwork, gameSettings);
            AddController(staminaRegModCController);

            StateController untraceableController = new StateController(this, StateData.Type.Untraceable, new UntraceableController(), heroNetwork, gameSettings);
            AddController(untraceableController);

            TenacityController tenacityController = new TenacityController(heroCharacter);
            StateController tenacityCController = new StateController(this, StateData.Type.Tenacity, tenacityController, heroNetwork, gameSettings);
            tenacityController.AssignController(tenacityCController);
            AddController(tenacityCController);
        }

        /// <summary>
        /// Add the controller in a list of controllers, the list has to follow state.type position
        /// </summary>
        /// <param name="newController"></param>
        private void AddController(StateController newController)
        {
            // Appends only; the position in the list, not the controller's type field, decides
            // which state type a lookup returns it for.
            stateControllers.Add(newController);
        }


        /*  - STATES -  */

        /// <summary>
        /// Used for skills to apply States instantly
        /// </summary>
        public void SkillEnable(StateData stateData)
        {
            // Passes the caller's StateData unchanged, with no defaults filled in and no composed
            // state, and discards the result, so the caller is not told when the state is
            // rejected.
            FindStateController(stateData.type).Enable(stateData);
        }
        /// <summary>
        /// Each EnableX helper below builds a new Enable-event StateData and returns the
        /// controller's Enable result: null when the local hero is blocking a blockable state or is
        /// immune to a removable one, otherwise the same StateData with its id set. A composedState
        /// passed in is stored on the new stack entry, which is how HasComposedState and
        /// DestroyForInmunity find it later.
        /// </summary>
        public StateData EnableAccelerate(bool blockable, bool removable, float accelerateCoef, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Accelerate, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            // The speed factor travels in coef, the field that GetTotalStateCoef and
            // GetMaxStateCoef read.
            stateData.coef = accelerateCoef;
            // On the local player a duration of 0 is replaced with the default state time from the
            // game settings before the entry is stacked.
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Accelerate).Enable(stateData, composedState);
        }
        public StateData EnableSlow(bool blockable, bool removable, float slowCoef, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Slow, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.coef = slowCoef;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Slow).Enable(stateData, composedState);
        }
        public StateData EnableStun(bool blockable, bool removable, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Stun, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Stun).Enable(stateData, composedState);
        }
        public StateData EnableDrunk(bool blockable, bool removable, float drunkDelay, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Drunk, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            // The drunk delay is carried in coef, the same field GetSumStates adds across the
            // stack.
            stateData.coef = drunkDelay;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Drunk).Enable(stateData, composedState);
        }
        public StateData EnableFear(bool blockable, bool removable, Vector3 objectGenerateFearPosition, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Fear, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            // Fear carries the position of its source in sourcePosition instead of a coefficient.
            stateData.sourcePosition = objectGenerateFearPosition;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Fear).Enable(stateData, composedState);
        }
        public StateData EnableFelled(bool blockable, bool removable, Transform collisionObject, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Felled, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.sourcePosition = collisionObject.position;
            // collisionObject must carry a Rigidbody: GetComponent returns null otherwise, and
            // reading velocity throws before the state is applied.
            stateData.velocity = collisionObject.GetComponent<Rigidbody>().velocity;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Felled).Enable(stateData, composedState);
        }
        public StateData EnableSilence(bool blockable, bool removable, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Silence, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Silence).Enable(stateData, composedState);
        }
        public StateData EnableRoot(bool blockable, bool removable, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Root, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Root).Enable(stateData, composedState);
        }
        public StateData EnableConfused(bool blockable, bool removable, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Confused, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Confused).Enable(stateData, composedState);
        }
        public StateData EnableWeak(bool blockable, bool removable, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Weak, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Weak).Enable(stateData, composedState);
        }
        /// <summary>
        /// Frost takes no blockable or removable arguments; both are forced true below, so a
        /// blocking or immune local hero always rejects it. duration holds the slow time and
        /// duration2 the root time, while the stack counts go in maxStacks and stacksToApply.
        /// </summary>
        public StateData EnableFrost(float slowDuration, float rootDuration, float slowCoef, int stacksToApply, int maxStacks,bool notify = true, IComposedState composedState = null )
        {
            StateData stateData = new StateData(StateData.Type.Frost, StateData.StateEvent.Enable);
            stateData.duration = slowDuration;
            stateData.duration2 = rootDuration;
            stateData.maxStacks = maxStacks;
            stateData.stacksToApply = stacksToApply;
            stateData.coef = slowCoef;
            stateData.blockable = true;
            stateData.removable = true;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Frost).Enable(stateData, composedState);
        }
        /// <summary>
        /// The four attribute changes go in coef to coef4, which GetSumStates adds field by field
        /// across the stack.
        /// </summary>
        public StateData EnableModified(bool blockable, bool removable, float strenght, float agility, float intellect, float endurance, float duration,bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Modified, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.duration = duration;
            stateData.coef = strenght;
            stateData.coef2 = agility;
            stateData.coef3 = intellect;
            stateData.coef4 = endurance;
            stateData.notify = notify;

            return FindStateController(StateData.Type.Modified).Enable(stateData, composedState);
        }
        public StateData EnableUntraceable(bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Untraceable, StateData.StateEvent.Enable);
            stateData.blockable = false;
            stateData.removable = false;
            // Not removable, so UpdateStackState never counts this time down and
            // DestroyRemovableStates leaves the entry; it ends through Disable with its ID or
            // through ClearAllStates.
            stateData.duration = 9999f;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Untraceable).Enable(stateData, composedState);
        }
        /// <summary>
        /// Drain sets no duration, so the value already in a fresh StateData is used; on the local
        /// player, if that value is 0, the default state time applies. The energy change goes in
        /// coef and the stamina change in coef2.
        /// </summary>
        public StateData EnableDrain(bool blockable, float energyChangeValue, float staminaChangeValue, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Drain, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = true;
            stateData.coef = energyChangeValue;
            stateData.coef2 = staminaChangeValue;
            stateData.notify = notify;

            return FindStateController(StateData.Type.Drain).Enable(stateData, composedState);
        }
        public StateData EnableEnergyRegMod(bool blockable, bool removable, float energyRegMod, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.EnergyRegMod, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.coef = energyRegMod;
            stateData.duration = duration;
            stateData.notify = notify;

            return FindStateController(StateData.Type.EnergyRegMod).Enable(stateData, composedState);
        }
        public StateData EnableStaminaRegMod(bool blockable, bool removable, float staminaRegMod, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.StaminaRegMod, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.coef = staminaRegMod;
            stateData.duration = duration;
            stateData.notify = notify;

            return FindStateController(StateData.Type.StaminaRegMod).Enable(stateData, composedState);
        }
        public StateData EnableTenacity(bool blockable, bool removable, float tenacityCoef, float duration, bool notify = true, IComposedState composedState = null)
        {
            StateData stateData = new StateData(StateData.Type.Tenacity, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            stateData.coef = tenacityCoef;
            stateData.duration = duration;
            stateData.notify = notify;
            return FindStateController(StateData.Type.Tenacity).Enable(stateData, composedState);
        }



        public bool CheckAppliyingState(StateData.Type stateType, bool blockable, bool removable)
        {
            // Builds a throwaway StateData only to ask the controller whether the state would
            // apply; when the controller is immune, this query can still trigger the hero's
            // immunity feedback through HeroCondition.
            StateData stateData = new StateData(stateType, StateData.StateEvent.Enable);
            stateData.blockable = blockable;
            stateData.removable = removable;
            return FindStateController(stateType).CheckAppliyingState(stateData);           // returns if the state can be applied to the current state controller
        }

        /// <summary>
        /// Disable and specific state controller
        /// </summary>
        /// <param name="stateData"></param>
        public void Disable(StateData stateData)
        {
            // stateData.id selects the stack entry; if no entry has that ID, nothing is removed
            // and no event is sent.
            FindStateController(stateData.type).Disable(stateData);
        }

        /// <summary>
        /// Disable with the id directly
        /// </summary>
        /// <param name="stateType"></param>
        /// <param name="id"></param>
        public void Disable(StateData.Type stateType, int id, bool notify = true)
        {
            // GetNextStateID never issues 0, so 0 marks a state with no stack entry and there is
            // nothing to remove.
            if(id == 0)
            {
                return;
            }
            StateData stateData = new StateData(stateType, StateData.StateEvent.Disable);
            stateData.id = id;
            // With notify false, the controller still removes and finishes the state locally, but
            // the Disable event is not sent online.
            stateData.notify = notify;
            FindStateController(stateType).Disable(stateData);
        }

        /// <summary>
        /// Update the time of the state with the given id
        /// </summary>
        /// <param name="stateType"></param>
        /// <param name="id"></param>
        /// <param name="newTime"></param>
        public void UpdateStateTime(StateData.Type stateType, int id, float newTime)        // extending the state time
        {
            // Overwrites the remaining time rather than adding to it and leaves maxTime as it was;
            // for example, an entry with 0.5 s left updated with 3 then has 3 s left. ID 0 or an
            // unknown ID is ignored.
            FindStateController(stateType).UpdateStateIDTime(id, newTime);
        }

        /// <summary>
        /// Return the Number for the last state added
        /// </summary>
        public int GetNextStateID()
        {
            // Shared by every controller, so IDs are unique across all state types of this hero:
            // the first call returns 1 and the next returns 2. Remote copies reuse the sender's ID
            // unless that ID is 0.
            return nextStateID += 1;
        }

        /// <summary>
        /// find the state controller by the state type and return it
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public StateController FindStateController(StateData.Type type)
        {
            // No bounds check or search: a type whose integer value is outside the list throws,
            // and a list built in the wrong order returns another type's controller.
            return stateControllers[(int)type];
        }

        /// <summary>
        /// Update all the states in the update of the hero, theres three concatenated functions, one in update other in state and the on in refresh stack
        /// </summary>
        public void UpdateStates()
        {
            for(int i = 0; i < stateControllers.Count; i++)
            {
                // Composed and non-creating controllers return at once; a controller whose last
                // entry expires builds a Finish StateData and finishes itself.
                stateControllers[i].UpdateStackState();
            }
        }

        /// <summary>
        /// Handle the state event when the message comes from network
        /// </summary>
        /// <param name="stateData"></param>
        public void HandleStateEvent(StateData stateData)
        {
            // Entry point for events from the network: on a remote hero, Enable skips the blocking
            // and immunity check, and SendState only sends for the local player, so handling a
            // message does not echo it back. Event types other than these four are ignored.
            StateController islideController = FindStateController(stateData.type);
            switch (stateData.eventType)
            {
                case StateData.StateEvent.Enable:
                    islideController.Enable(stateData);
                    break;

                case StateData.StateEvent.Disable:
                    islideController.Disable(stateData);
                    break;

                case StateData.StateEvent.Finish:
                    islideController.FinishState(stateData);
                    break;

                case StateData.StateEvent.Inmune:
                    islideController.SetInmune(stateData);
                    break;
            }
        }

        /// <summary>
        /// return the asked state if the id is 0 then returns the first state in stack
        /// </summary>
        /// <param name="stateType"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public StateData GetState(StateData.Type stateType, int id = 0)
        {
            // Returns a new StateData copied from the stack entry, with duration set to the time
            // left, or null when the stack is empty or the ID is not found.
            return FindStateController(stateType).GetState(id);
        }

        public StateData GetSumStates(StateData.Type stateType)
        {
            // Gives one StateData with the longest remaining time and the coefficients of all
            // entries added together; for example, entries with coef 0.2 and 3 s and coef 0.3 and
            // 5 s give coef 0.5 and duration 5. Returns null on an empty stack.
            return FindStateController(stateType).GetSumStates();
        }

        public StateData GetPriorityState()
        {
            // Only controllers whose behaviour gives a non-zero priority and that are not immune
            // compete.
            List<StateController> possibleActiveStates = stateControllers.FindAll(stateControllers => stateControllers.Priority != 0 && !stateControllers.IsInmune());

            // The sort is ascending, so the smallest priority value wins; controllers with equal
            // priority have no fixed order, since List.Sort is not stable.
            possibleActiveStates.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            for (int i = 0; i < possibleActiveStates.Count; i++)
            {
                StateData sumState = possibleActiveStates[i].GetSumStates();
                // A controller with an empty stack or no time left is skipped, so the next
                // priority takes over; for example, priorities 1 (empty) and 2 (2 s left) return
                // the second.
                if (sumState != null && sumState.duration > 0)
                {
                    return sumState;
                }
            }
            return null;
        }

        public bool IsPriorityState(StateData.Type stateType)
        {
            // Reruns the whole priority search on every call; ActivateVisual uses this so that a
            // state's visual is shown only when that state wins.
            StateData priorityState = GetPriorityState();
            if(priorityState != null && stateType == priorityState.type)
            {
                return true;
            }
            return false;
        }

        public void AnimateNextPriorityState()
        {
            StateData priorityState = GetPriorityState();
            // Runs from FinalizeState after a state ends, so a lower-priority state still running
            // gets its visual back; a state with 0.1 s or less left is not revived.
            if (priorityState != null && priorityState.duration > 0.1f)
            {
                // The coroutine is hosted on SyncClock.Instance because this plain class cannot
                // start coroutines itself; when online, RefreshVisual waits out the network delay
                // first.
                SyncClock.Instance.StartCoroutine(FindStateController(priorityState.type).RefreshVisual(true, priorityState));
            }
        }

        public void ClearAllStates()
        {
            for(int i = 0; i < stateControllers.Count; i++)
            {
               // Composed and non-creating controllers have no stack list, so only their finish
               // step runs.
               if(stateControllers[i].States != null)
                {
                    stateControllers[i].States.Clear();
                }

                // Stacks are cleared before finishing, so the AnimateNextPriorityState call inside
                // each finish finds no state to revive; notify false keeps the Finish events off
                // the network. Immunity flags and recovery coefficients are left as they were.
                StateData stateData = new StateData(stateControllers[i].type, StateData.StateEvent.Finish);
                stateData.notify = false;
                stateControllers[i].FinishState(stateData);
            }
        }
        public bool IsActive(StateData.Type stateType)
        {
            // A composed controller holds no stack of its own, so it asks HasComposedState; an
            // immune controller reports inactive.
            return FindStateController(stateType).IsActive();
        }

        /// <summary>
        /// True while a stack of any controller holds a state made by the given composed state.
        /// </summary>
        public bool HasComposedState(IComposedState composedState)
        {
            // Compares by reference against the composedState stored in each stack entry;
            // controllers without a stack list are skipped.
            return stateControllers.Exists(controller => controller.States != null && controller.States.Exists(state => state.composedState == composedState));
        }

        public bool IsInmune(StateData.Type stateType)
        {
            // Reads the flag set by the last Inmune event; only controllers whose behaviour
            // implements IInmunity ever change it.
            return FindStateController(stateType).IsInmune();
        }

        public void SetInmune(StateData.Type stateType, bool active, bool notify = true)
        {
            StateData stateData = new StateData(stateType, StateData.StateEvent.Inmune);
            stateData.inmunity = active;
            stateData.notify = notify;
            // Controllers whose behaviour lacks IInmunity ignore this. Turning immunity on drops
            // every removable entry in that stack; in both directions the state is then finished
            // and the Inmune event is sent if notify allows.
            FindStateController(stateType).SetInmune(stateData);
        }
        public void SetInmuneAll(bool active, bool notify = true)
        {
            // Sends one Inmune StateData per controller, each carrying that controller's own type;
            // controllers without immunity behaviour skip it.
            for (int i = 0; i < stateControllers.Count; i++)
            {
                StateData stateData = new StateData(stateControllers[i].type, StateData.StateEvent.Inmune);
                stateData.inmunity = active;
                stateData.notify = notify;
                stateControllers[i].SetInmune(stateData);
            }
        }

        public void ActivateRecovery(StateData.Type stateType, float recoveryPercent)
        {
            // The coefficient is stored, not applied: only later local Enable calls on a
            // controller whose behaviour implements IRecoveryState pass it to ApplyRecovery, and
            // only while it is above 0. Entries already stacked keep their values.
            FindStateController(stateType).ActivateRecovery(recoveryPercent);
        }

        public void DeactivateRecovery(StateData.Type stateType)
        {
            // Setting 0 turns recovery off, because Enable only applies a coefficient above 0.
            FindStateController(stateType).DeactivateRecovery();
        }

        public float GetTotalStateCoef(StateData.Type stateType)
        {
            // A plain sum of coef over the stack, which is 0 when the stack is empty.
            return FindStateController(stateType).GetTotalStateCoef();
        }

        public float GetMaxStateCoef(StateData.Type stateType)
        {
            // GetMaxStates starts from a fresh StateData and keeps a coef only if it is larger, so
            // this returns the highest coef above that starting value, or the starting value
            // itself for an empty stack.
            return FindStateController(stateType).GetMaxStates().coef;
        }

        public void DestroyRemovableStates(StateData.Type stateType)
        {
            // Composed states linked to removed entries are told through DestroyForInmunity; no
            // Disable or Finish event is sent for the removed entries.
            FindStateController(stateType).DestroyRemovableStates();
        }

        public IState GetSpecific(StateData.Type stateType)
        {
            // Returns the behaviour object passed in at construction; its concrete type is fixed
            // by the constructor above, for example a FrostController for Frost.
            return FindStateController(stateType).GetSpecificController();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HeroStates
{
    /// <summary>
    /// One controller per StateData.Type. It keeps the timed stack for that type and passes the
    /// enable, disable, finish and visual steps to whichever optional interfaces the specific state
    /// object implements.
    /// </summary>
    public class StateController
    {
        /* - Variables - */
        public StateData.Type type;

        private IState iState;                                      // Main interface
        private IEnableState iEnableState;                          // used if the hero has some action when the state activates
        private IFixedPositionState iFixedPositionState;            // used when some action needs to be performed before hero syncronice its position
        private IStopSkillState iStopSkillState;                    // used when that state stops action or it just do it conditionally
        private IRecoveryState iRecoveryState;                      // used when a recovery coefficient need to be applied
        private IDisableState iDisableState;                        // used if the hero has some action when the state is forced to turn off
        private IFinishState iFinishState;                          // used if the hero has some action when de state ends
        private IVisualState iVisualState;                          // used when theres some Activate or Desactivate action for the visual
        private IPriorityState iPriorityState;                      // used when states are prioritized
        private IInmunity iInmunity;                                // used when the state can destroy all the states when has an inmunity behaviour
        private IComposedState iComposed;                           // used when state is composed of two states
        private INonCreateState iNonCreate;                         // used when the state doesnt create a duration state
        private IJustLocalState iJustLocal;                         // used when the state doesnt send the events to online play

        private StateManager stateManager;                          // reference to the state manager who hold all controllers
        private HeroNetwork heroNetwork;                            // reference to the parent network
        private HeroCharacter heroCharacter;                        // reference to the parent character
        private HeroCondition heroCondition;                        // reference to the condition script
        private GameSettings settings;                              // all game parameters

        private List<StackState> states;                            // states list
        /// <summary>
        /// Set only through SetInmune, and only when the state implements IInmunity. While it is
        /// true, IsActive reports false and removable states are refused.
        /// </summary>
        private bool isInmune = false;                              // The main inmunity is the union of all states inmunities
        /// <summary>
        /// Zero means no recovery. Only values above zero are passed to ApplyRecovery, and only on
        /// local enables.
        /// </summary>
        private float recoveryCoef = 0f;                            // a recovery coefficient, ex:- if slow state gets recovered by a 50% then the slow time slash to 50%

        public List<StackState> States                              // this property returns state list
        {
            get
            {
                return states;
            }
        }

        /// <summary>
        /// A priority of 0 means unprioritized, and GetPriorityState skips such controllers when it
        /// picks the visual to show.
        /// </summary>
        public int Priority                                         // this property returns state priority
        {
            get
            {
                if (iPriorityState == null)
                {
                    return 0;
                }
                else
                {
                    return iPriorityState.Priority(); 
                }
            }
        }

        /* Constructor */
        public StateController(StateManager stateManager, StateData.Type type, IState state, HeroNetwork heroNetwork, GameSettings settings)
        {
            this.type = type;
            this.stateManager = stateManager;
            this.heroNetwork = heroNetwork;
            if (heroNetwork != null)
            {
                this.heroCharacter = heroNetwork.heroCharacter;
            }
            this.heroCondition = heroNetwork.heroCondition; 
            this.settings = settings;
            this.iState = state;
            // Each cast gives null when the state lacks that interface. Every later hook checks
            // for null, so a state takes part in a step only by implementing its interface.
            iEnableState = state as IEnableState;
            iFixedPositionState = state as IFixedPositionState;
            iStopSkillState = state as IStopSkillState;
            iRecoveryState = state as IRecoveryState;
            iDisableState = state as IDisableState;
            iFinishState = state as IFinishState;
            iVisualState = state as IVisualState;
            iPriorityState = state as IPriorityState;
            iInmunity = state as IInmunity;
            iComposed = state as IComposedState;
            iNonCreate = state as INonCreateState;
            iJustLocal = state as IJustLocalState;
            // Composed and non-create controllers keep states null. DestroyRemovableStates and
            // StateManager.ClearAllStates check for that, and the other stack members expect a
            // stack controller.
            if(iComposed == null && iNonCreate == null)
            {
                states = new List<StackState>();        // if the state is composed or non create then theres no need to create stack list
            }
        }


        /* - BASE CONTROLLER - */

        /// <summary>
        /// Enable the state stack, if also send the state to other players if the state is local
        /// </summary>
        /// <param name="stateData"></param>
        /// <param name="composedState"></param>
        /// <returns></returns>
        public StateData Enable(StateData stateData, IComposedState composedState = null)
        {
            // Only the local owner checks blocking and immunity, fills in the duration and applies
            // recovery. A remote copy is created as received.
            if (heroNetwork.isLocalPlayer)
            {
                if(!CheckAppliyingState(stateData))         // return if local state cant be applied
                {
                    // Null tells the caller the state was refused, so there is no id to disable or
                    // extend later.
                    return null;
                }
                CalculateDuration(stateData);
                if(iRecoveryState != null && recoveryCoef > 0)  //check if theres is a recovery coef actived
                {
                    iRecoveryState.ApplyRecovery(stateData, recoveryCoef);
                }
            }
            // Creation runs before the send so the packet carries the id and the notify flag set
            // during creation.
            StateCreation(stateData, composedState);

            SendState(stateData);
            return stateData;
        }

        /// <summary>
        /// The id is assigned before SpecificEnable, so the enable hook already sees the id that
        /// will be sent.
        /// </summary>
        private void StateCreation(StateData stateData, IComposedState composedState)
        {
            if(iComposed != null)
            {
                if (heroNetwork.isLocalPlayer)
                {
                    // A failed local composition clears notify so nothing is sent for it. The
                    // visual step below still runs.
                    if (!iComposed.ComposedCreation(stateData))
                    {
                        stateData.notify = false;       // if the composed state fails then no need to send the data
                    }
                    
                }
                else
                {
                    iComposed.RemoteComposedCreate(stateData);
                }
            }
            else
            {

                if (iNonCreate == null)
                {
                    // For remote enables CreateNewState keeps the sender's id, so a later Disable
                    // or time update by id matches on both sides.
                    stateData.id = CreateNewState(stateData, composedState);    // add a new state in the stack
                }
                else
                {
                    stateData.notify = false;       // if the state doesnt create then no need to notify
                    // Non-create states still take a unique id from the shared counter, although
                    // no stack entry holds it.
                    stateData.id = stateManager.GetNextStateID();
                }

                if (iEnableState != null)
                {
                    iEnableState.SpecificEnable(stateData); // Call Specific Action for enable
                }

                if (iFixedPositionState != null)
                {
                    if (heroNetwork.isLocalPlayer)     // its fixed in the start for local if the state need it
                    {
                        // The owner records its position in the data before sending. The remote
                        // copy snaps to that x and z with y forced to 0, so both sides start from
                        // the same ground point.
                        stateData.sourcePosition = heroCharacter.myTransform.position;
                    }
                    else                                // its fixed in the start for ghost if the state need it
                    {
                        heroCharacter.myTransform.position = new Vector3(stateData.sourcePosition.x, 0, stateData.sourcePosition.z);
                    }
                }

                // When stopSkill is set in the data, StopActions is skipped here and the visual is
                // skipped below. releaseBall is worked out only on the owner and reaches remote
                // copies through the sent data.
                if (iStopSkillState != null && !stateData.stopSkill)     // check if the state need to stop skill actions
                {
                    if (heroNetwork.isLocalPlayer)
                    {
                        stateData.releaseBall = iStopSkillState.HaveReleaseBall();            // Know if the hero have a Ball to release it
                    }
                    heroCondition.StopActions(stateData);               // sent the data with the information of referee ball and release ball
                }
            }

            if (!stateData.stopSkill)                                  // Activate the visual state, if the main state just stop the skills then if the state is priority then dont activate visual
            {
                ActivateVisual(stateData, true);               
            }

        }

        /// <summary>
        /// Activate the state visual, if the state has visual methods
        /// </summary>
        /// <param name="stateData"></param>
        private void ActivateVisual(StateData stateData, bool activate)
        {
            if (iVisualState != null)
            {
                // Deactivation always runs. Activation runs only when this type is currently the
                // top priority state, so a lower-priority state does not replace the visual on
                // show.
                if (!activate || stateManager.IsPriorityState(type))      // if the state is not priority then dont activate visual when deactivate
                {
                    // StartCoroutine belongs to MonoBehaviour, and this class is a plain object,
                    // so the coroutine is hosted on the SyncClock instance.
                    SyncClock.Instance.StartCoroutine(RefreshVisual(activate, stateData));      // coroutine is here to apply the compensation in multiplayer
                }
            }
        }

        /// <summary>
        /// Steps run in order: the finish hook, then the visual off, then the current top priority
        /// state is shown again so a lower state becomes visible once this one ends.
        /// </summary>
        private void FinalizeState(StateData stateData)
        {
            if (iFinishState != null)
            {
                iFinishState.FinishState(stateData);
            }
            ActivateVisual(stateData, false);
            stateManager.AnimateNextPriorityState();        // if there is a priority state inside, then revive it inside this function
        }

        /// <summary>
        /// Send the state after appling if the state has notify true
        /// </summary>
        /// <param name="stateData"></param>
        private void SendState(StateData stateData)
        {
            // Only the local owner sends. Remote copies and offline play never send, so received
            // events are not echoed back.
            if (settings.isOnline && heroNetwork.isLocalPlayer)
            {
                // Non-create and just-local states override notify even when the caller asked to
                // notify.
                if(iNonCreate != null)          // dont notify if the state is non create
                {
                    stateData.notify = false;
                }
                if(iJustLocal != null)
                {
                    stateData.notify = false;
                }

                if (stateData.notify)
                {
                    heroNetwork.SendStateEvent(stateData);
                }
            }

        }

        /// <summary>
        /// Refresh the visual, activating or deactivating
        /// </summary>
        /// <param name="activate"></param>
        /// <param name="stateData"></param>
        /// <returns></returns>
        public IEnumerator RefreshVisual(bool activate, StateData stateData)
        {
            if (iVisualState != null)
            {
                // Online, the owner waits the full sync delay while a remote copy waits only the
                // compensation in its data, so both sides show the visual at about the same
                // moment. Zero or negative compensation shows it at once.
                if (settings.isOnline)
                {
                    if (heroCharacter.heroNetwork.isLocalPlayer)
                    {
                        yield return SyncClock.Instance.WaitForDelayTime();     // wait for the full delay if the state refresh comes without delay
                    }
                    else
                    {
                        if (stateData.delayCompensation > 0)
                        {
                            yield return SyncClock.Instance.WaitForRealSeconds(stateData.delayCompensation);
                        }
                    }
                }

                if (activate)
                {
                    iVisualState.ActivateVisual(stateData);              // activate the state visual
                }
                else
                {
                    iVisualState.DeactivateVisual(stateData);            // deactivate the state visual
                }
            }
        }

        /// <summary>
        /// Disable the state stack by removing it from the stack and send the disable event
        /// </summary>
        /// <param name="stateData"></param>
        public void Disable(StateData stateData)
        {
            // When no entry has this id, nothing happens and nothing is sent, so a repeated or
            // stale disable is ignored.
            if(states.RemoveAll(state => state.id == stateData.id) > 0)
            {
                // IsActive is also false while immune, so an immune controller finalizes here even
                // if entries remain. Otherwise only the specific disable hook runs and the
                // remaining entries keep the state going.
                if (!IsActive())
                {
                    FinalizeState(stateData);           // Finish the state
                }
                else if (iDisableState != null && IsActive())
                {
                    iDisableState.SpecificDisable(stateData);       // if the stack state is active disable the state
                }

                // Receivers then run Disable with the same id and remove only that entry, not the
                // whole stack.
                stateData.eventType = StateData.StateEvent.Disable;     // if the state was disable and there is no more states for the disante, then send a Disable event instead a finish event
                SendState(stateData);
            }
        }

        /// <summary>
        /// finish the state and send it
        /// </summary>
        /// <param name="stateData"></param>
        public void FinishState(StateData stateData)
        {
            // This does not clear the stack. Callers such as UpdateStackState and ClearAllStates
            // remove the entries first.
            FinalizeState(stateData);       // Finish the state
            SendState(stateData);           // The state needs to be notify when it finishes
        }

        /// <summary>
        /// update the state time to extend its duration
        /// </summary>
        /// <param name="id"></param>
        /// <param name="newTime"></param>
        public void UpdateStateIDTime(int id, float newTime)
        {
            // GetNextStateID starts at 1, so 0 is never a real id. Only the first match is
            // changed, and maxTime keeps its original value.
            if (id != 0)   // if the id is 0 the its a non id state
            {
                for (int i = 0; i < states.Count; i++)
                {
                    if (states[i].id == id)         // searching in stacks for the same ID
                    {
                        states[i].time = newTime;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Set inmunity child will function depends of the child
        /// </summary>
        /// <param name="stateData"></param>
        public void SetInmune(StateData stateData)
        {
            // Ignored unless the state implements IInmunity. Turning immunity on clears removable
            // entries first. On or off, the state is then finalized and the event is sent so
            // remote copies follow.
            if (iInmunity != null)
            {
                isInmune = stateData.inmunity;
                if (stateData.inmunity)
                {
                    DestroyRemovableStates();
                }
                FinalizeState(stateData);
                SendState(stateData);
            }
        }

        /// <summary>
        /// destroy all removable states, if a state is composed of two states, then the composed state is inmune when one of
        /// its states gets destoyed
        /// </summary>
        public void DestroyRemovableStates()
        {
            if (states != null)
            {
                // Composed entries are told before the removal below drops them from the stack.
                List<StackState> removableStates = states.FindAll(state => state.removable == true && state.composedState != null);
                if(removableStates.Count > 0)
                {
                    for (int i = 0; i < removableStates.Count; i++)
                    {
                        removableStates[i].composedState.DestroyForInmunity();      // this will make the composed state inmune
                    }
                }
                // Non-removable entries stay through immunity.
                states.RemoveAll(state => state.removable == true);             // destroy all removable states
            }
        }

        /// <summary>
        /// simple inmunity bool function
        /// </summary>
        /// <returns></returns>
        public bool IsInmune()
        {
            return isInmune;
        }

        /// <summary>
        /// Activate recovery by a coefficient
        /// </summary>
        /// <param name="recoveryCoef"></param>
        public void ActivateRecovery(float recoveryCoef)
        {
            this.recoveryCoef = recoveryCoef;
        }

        /// <summary>
        /// Deactivate recovery by setting the coeficient to 0
        /// </summary>
        public void DeactivateRecovery()
        {
            this.recoveryCoef = 0;
        }

        public bool IsActive()
        {
            // An immune controller counts as inactive even when its stack is not empty. A composed
            // controller keeps no stack: it is active while a module state it created lasts.
            return !IsInmune() && (states != null ? states.Count > 0 : iComposed != null && stateManager.HasComposedState(iComposed));
        }

        public bool CheckAppliyingState(StateData stateData)
        {
            // Same as: the state is not blockable, or the hero is not blocking.
            if ((stateData.blockable && !heroCharacter.IsBlocking()) || !stateData.blockable)   // Theres nothing blocking this state
            {
                // Non-removable states pass through immunity.
                if (!isInmune || !stateData.removable)      //  can only apply the state if the actual state isnt inmune or if the state is not removable
                {
                    return true;
                }
            }
            
            // If reaches this point, the state cant be apply to the actual state
            if (isInmune)                   // the state cant be apply because the controller is inmune
            {
                // A blockable state that hits an active block was already stopped by the block, so
                // no immunity feedback is shown for it.
                if (!stateData.blockable || !heroCharacter.IsBlocking())     // this condition is for not spam the showing inmunity when already recevies a unblockable state while have inmunity
                {
                    heroCondition.InmunityActivation();
                }
            }


            return false;

        }

        /// <summary>
        /// Locally a duration of 0 means "use stateDefaultTime" and any other value is kept. On a
        /// remote copy the trip time is subtracted, for example 3 s with a 0.2 s trip leaves 2.8 s.
        /// </summary>
        private void CalculateDuration(StateData stateData)
        {
            if (heroNetwork.isLocalPlayer)
            {
                if (stateData.duration == 0 && heroNetwork.isLocalPlayer)       // Asign the time only when the duration is 0, for other states who need duration
                {
                    stateData.duration = settings.HeroSettings.stateDefaultTime;
                }
            }
            else
            {
                stateData.duration -= stateData.tripTime;                 // if the state is for remote player, then redust the duration by transit time
            }
        }

        /// <summary>
        /// create a new State in the stacks and its module states
        /// </summary>
        /// <param name="stateData"></param>
        /// <param name="composedState"></param>
        /// <returns>the id of the new state</returns>
        public int CreateNewState(StateData stateData, IComposedState composedState = null)
        {
            // time counts down each fixed step. maxTime keeps the starting value for GetSumStates.
            StackState newState = new StackState(type);
            newState.time = stateData.duration;
            newState.maxTime = stateData.duration;
            // The owner always takes a fresh id, even when the data carries one. A remote copy
            // keeps the sender's id unless it is 0.
            if (heroNetwork.isLocalPlayer || stateData.id == 0)         // only create a new id for local player or if the ID is not defined
            {
                newState.id = stateManager.GetNextStateID();           // Create newid based in the last id used
            }
            else
            {
                newState.id = stateData.id;                               
            }
            // Only entries created on the owner call back their composed state when they expire.
            newState.isLocal = heroNetwork.isLocalPlayer;
            newState.coef = stateData.coef;
            newState.coef2 = stateData.coef2;
            newState.coef3 = stateData.coef3;
            newState.coef4 = stateData.coef4;
            newState.removable = stateData.removable;
            newState.composedState = composedState;
            states.Add(newState);                                       // Add the state with all parameters in the stack
            return newState.id;                                         // returns the id to assign it to the state data
        }

        /// <summary>
        /// Update the stack states during the game, testing if there are states to remove in the stacks
        /// </summary>
        public void UpdateStackState()
        {
            // Meant to run once per fixed step, since each tick subtracts Time.fixedDeltaTime.
            if(iComposed != null || iNonCreate != null)         // if the states are composed of other states, then its not needed to update because the modules has each one its own stack
            {                                                   // if the states doesnt create then it will not use this logic
                return;
            }

            if (states.Count > 0)
            {
                for (int i = 0; i < states.Count; i++)
                {
                    // Non-removable entries never count down, so they last until disabled, cleared
                    // or destroyed.
                    if (states[i].removable)                            // only count the removable states
                    {
                        states[i].time -= Time.fixedDeltaTime;          //Time to remove the states
                    }
                    // This uses the same time test as the removal below, so the callback fires on
                    // the step the entry is removed.
                    if(states[i].composedState != null && states[i].time < 0 && states[i].isLocal)   // inform the composed state that the current state is finished
                    {
                        states[i].composedState.FinishStateComposedCallBack();
                    }
                }

                // Finish is sent only when this tick emptied the stack. For example, entries with
                // 0.01 s and 2 s left and a 0.02 s step drop the first entry with no finish.
                if (states.RemoveAll(state => state.time < 0) > 0 && states.Count == 0)    // condition to finish the state, if all id states are finished
                {
                    StateData stateData = new StateData(type, StateData.StateEvent.Finish);
                    stateData.localDelay = SyncClock.Instance.GetDelayTime();
                    FinishState(stateData);
                }
            }
        }

        /// <summary>
        /// Test how many states are remaining
        /// </summary>
        /// <returns></returns>
        public int StatesRemaining()
        {
            return states.Count;
        }

        /// <summary>
        /// test if the state exiest in stack and the time remaining is more than 0
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ExistIDState(int id)
        {
            // An entry found with 0 or less time left counts as missing, and the search stops at
            // the first id match.
            if (id != 0)
            {
                for (int i = 0; i < states.Count; i++)
                {
                    if (states[i].id == id)
                    {
                        if (states[i].time > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        private float GetTotalStateCoef(List<StackState> stackState)
        {
            float baseValues = 0;
            for (int i = 0; i < stackState.Count; i++)
            {
                baseValues += stackState[i].coef;
            }
            return baseValues;
        }

        /// <summary>
        /// get the state data by id and return it, if the id is 0, return the first state of the stack
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public StateData GetState(int id)
        {
            // Id 0 gives the oldest entry, because entries are appended in creation order. The
            // result is a new StateData holding the remaining time as duration, so changing it
            // leaves the stack untouched.
            if (id == 0)
            {
                if (states.Count > 0)
                {
                    return CreateDataFromState(states[0]);
                }
            }
            else
            {
                for (int i = 0; i < states.Count; i++)          // returns the state found by id
                {
                    if (states[i].id == id)
                    {
                        return CreateDataFromState(states[i]);
                    }
                }
            }
            return null;
        }

        private StateData CreateDataFromState(StackState state)
        {
            StateData updatedStateData = new StateData(type, StateData.StateEvent.Enable);
            updatedStateData.id = state.id;
            updatedStateData.duration = state.time;
            updatedStateData.removable = state.removable;
            updatedStateData.coef = state.coef;
            updatedStateData.coef2 = state.coef2;
            updatedStateData.coef3 = state.coef3;
            updatedStateData.coef4 = state.coef4;
            updatedStateData.isLocal = state.isLocal;
            return updatedStateData;
        }
        /// <summary>
        /// make a single state with values of all child states
        /// </summary>
        /// <returns></returns>
        public StateData GetSumStates()
        {
            // Null on an empty stack, and GetPriorityState relies on that. Coefficients add up
            // across entries, and duration is the longest remaining time with that entry's
            // maxTime. For example, slows of 0.2 with 1 s left and 0.3 with 3 s left give coef 0.5
            // and duration 3.
            if (states.Count == 0)
            {
                return null;
            }

            StateData ReturnState = new StateData();
            ReturnState.type = type;
            ReturnState.id = states[0].id;

            for (int i = 0; i < states.Count; i++)
            {
                if (ReturnState.duration < states[i].time)          // make the total state with the longuest time
                {
                    ReturnState.duration = states[i].time;
                    ReturnState.durationMax = states[i].maxTime;
                }
                ReturnState.coef += states[i].coef;                 // sum all the states
                ReturnState.coef2 += states[i].coef2;
                ReturnState.coef3 += states[i].coef3;
                ReturnState.coef4 += states[i].coef4;
            }
            return ReturnState;
        }
        /// <summary>
        /// return the stronguest state in the stack
        /// </summary>
        /// <returns></returns>
        public StateData GetMaxStates()
        {
            // Returns a fresh StateData, not null, on an empty stack, so callers can read coef
            // directly.
            StateData ReturnState = new StateData();
            if (states.Count == 0)
            {
                return ReturnState;
            }

            ReturnState.type = states[0].state;
            ReturnState.id = states[0].id;

            for (int i = 0; i < states.Count; i++)
            {
                if (ReturnState.coef < states[i].coef)
                {
                    ReturnState.coef = states[i].coef;
                    ReturnState.duration = states[i].time;
                }
            }

            return ReturnState;
        }

        /// <summary>
        /// Return the addition of all the state coefficients 
        /// </summary>
        /// <returns></returns>
        public float GetTotalStateCoef()
        {
            // A plain sum with no cap, for example 0.3 + 0.3 gives 0.6.
            float baseValues = 0;
            for (int i = 0; i < states.Count; i++)
            {
                baseValues += states[i].coef;
            }
            return baseValues;
        }

        /// <summary>
        /// Gives callers the specific state object for members that this controller does not
        /// forward.
        /// </summary>
        public IState GetSpecificController()
        {
            return iState;
        }

    }

}

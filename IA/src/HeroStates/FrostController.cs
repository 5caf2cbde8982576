/*
 * Frost is a composite state built on three state controllers that AssignController wires in, and
 * it must be called before any creation. Each application adds stacks, clamped to the maximum.
 * While the total stays below the maximum, frost keeps one slow state alive; on reaching it, the
 * slow is swapped for a root state that lasts duration2. The ids of the live slow and root states
 * decide which particle effect shows, and they let frost end itself through the frost controller
 * once its current sub-state is gone. FinishState resets stacks and ids and stops both effects.
 */
using UnityEngine;

namespace HeroStates
{
    public class FrostController : IComposedState, IVisualState, IFinishState, IState
    {
        /// <summary>
        /// Maximum from the last local creation. The callback compares stacks with it to tell the
        /// slow stage from the root stage.
        /// </summary>
        private int maxFrostStacks;
        private int frostStacks;
        /// <summary>
        /// Ids of the current sub-states in their controllers, where zero means none.
        /// ActivateVisual and DeactivateVisual pick effects from these.
        /// </summary>
        private int slowFrostID;
        private int rootFrostID;

        private ParticleSystem frostSlow;
        private ParticleSystem frostRoot;

        private HeroVisual heroVisual;

        private GameSettings settings;
        private SoundManager soundManager;

        private StateController frostController;
        private StateController slowController;
        private StateController rootController;


        public FrostController(HeroVisual heroVisual, GameSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }

        public void AssignController(StateController frostController, StateController slowController, StateController rootController)
        {
            this.frostController = frostController;
            this.slowController = slowController;
            this.rootController = rootController;
        }

        /// <summary>
        /// Returns false and changes nothing when the check fails. The new total replaces
        /// stacksToApply, so CreateFrost and later readers of the data see the total, not the
        /// increment. Example with a max of 3: 1 stack plus 1 gives 2, which is a slow; 2 plus 1
        /// gives 3, which is a root.
        /// </summary>
        public bool ComposedCreation(StateData stateData)
        {
            if (!CheckFrostCreation(stateData))
            {
                return false;
            }

            frostStacks += stateData.stacksToApply;
            frostStacks = Mathf.Clamp(frostStacks, 0, stateData.maxStacks);

            stateData.stacksToApply = frostStacks;

            maxFrostStacks = stateData.maxStacks;
            CreateFrost(stateData);
            return true;
        }

        /// <summary>
        /// Takes the total straight from the data, with no checks or clamping, and leaves
        /// maxFrostStacks unchanged.
        /// </summary>
        public void RemoteComposedCreate(StateData stateData)
        {
            frostStacks = stateData.stacksToApply;
            CreateFrost(stateData);
        }

        /// <summary>
        /// Refuses when frost is already at the maximum. Otherwise it asks the controller that
        /// would receive the result: the slow controller if the new total stays under the maximum,
        /// the root controller if it reaches it.
        /// </summary>
        private bool CheckFrostCreation(StateData stateData)
        {
            if (frostStacks == stateData.maxStacks)
            {
                return false;
            }

            if (frostStacks + stateData.stacksToApply < stateData.maxStacks && !slowController.CheckAppliyingState(stateData))
            {
                return false;
            }

            if (frostStacks + stateData.stacksToApply >= stateData.maxStacks && !rootController.CheckAppliyingState(stateData))
            {
                return false;
            }

            return true;
        }

        private void CreateFrost(StateData stateData)
        {
            if (stateData.stacksToApply < stateData.maxStacks)
                CreateSlowState(stateData);
            else
                CreateRootState(stateData);

            ActivateVisual(stateData);
        }

        private void CreateSlowState(StateData stateData)
        {
            // Frost keeps a single slow state, so later stacks only refresh its time and reuse its
            // id.
            if (slowController.ExistIDState(slowFrostID))
            {
                slowController.UpdateStateIDTime(slowFrostID, stateData.duration);
                stateData.id = slowFrostID;
            }
            else
            {
                // notify is off while enabling and set back on afterwards. The new slow is created
                // blockable and removable.
                stateData.notify = false;
                stateData.blockable = true;
                stateData.removable = true;
                stateData = slowController.Enable(stateData, this);
                slowFrostID = stateData.id;
            }

            stateData.notify = true;
        }

        /// <summary>
        /// Disables the slow by its stored id with notify off. Clearing slowFrostID before
        /// ActivateVisual runs makes it pick the root effect. The root takes duration2 as its
        /// duration and is enabled as a fresh Enable event.
        /// </summary>
        private void CreateRootState(StateData stateData)
        {
            stateData.id = slowFrostID;
            stateData.notify = false;
            slowController.Disable(stateData);
            slowFrostID = 0;
            stateData.duration = stateData.duration2;
            stateData.eventType = StateData.StateEvent.Enable;

            stateData = rootController.Enable(stateData, this);
            stateData.notify = true;
            rootFrostID = stateData.id;
        }

        public void ActivateVisual(StateData stateData)
        {
            if (slowFrostID != 0)
            {
                // Starts the slow effect only when it is missing or stopped, so a new stack does
                // not restart it.
                if (frostSlow == null || !frostSlow.isPlaying)
                    EnableFrostSlowEffect();
            }
            else
                EnableFrostRootEffect();
        }

        public void DeactivateVisual(StateData stateData)
        {
            // Each effect stops only when its id is zero. FinishState zeroes both ids first, so
            // both effects stop.
            if (slowFrostID == 0)
                FinishFrostSlowEffect();

            if (rootFrostID == 0)
                FinishFrostRootEffect();
        }

        /// <summary>
        /// Ends the whole frost once its current stage has lost its sub-state. That means either
        /// stacks between 1 and max - 1 with no slow state under slowFrostID, or a root id whose
        /// root state no longer exists.
        /// </summary>
        public void FinishStateComposedCallBack()
        {
            bool needToFinish = false;

            if (frostStacks > 0 && frostStacks < maxFrostStacks && !slowController.ExistIDState(slowFrostID))
            {
                needToFinish = true;
            }
            else if (rootFrostID != 0 && !rootController.ExistIDState(rootFrostID))
            {
                needToFinish = true;
            }

            if (needToFinish)
            {
                StateData stateData = new StateData(StateData.Type.Frost, StateData.StateEvent.Finish);
                frostController.FinishState(stateData);
            }
        }

        /// <summary>
        /// Ends frost through the frost controller, with no condition.
        /// </summary>
        public void DestroyForInmunity()
        {
            StateData stateData = new StateData(StateData.Type.Frost, StateData.StateEvent.Finish);
            frostController.FinishState(stateData);
        }

        public void FinishState(StateData stateData)
        {
            slowFrostID = 0;
            rootFrostID = 0;
            frostStacks = 0;
            DeactivateVisual(stateData);
        }

        public void EnableFrostSlowEffect()
        {
            // The slow particle is created once, parented to the hero at the hero's position, and
            // reused afterwards. Play(true) also plays its child systems.
            if (frostSlow == null)
            {
                GameObject _frostSlow = GameObject.Instantiate(settings.HeroSettings.slowCurseParticle, heroVisual.myTransform.position, Quaternion.identity, heroVisual.myTransform);
                frostSlow = _frostSlow.GetComponent<ParticleSystem>();
            }

            frostSlow.Play(true);
        }

        public void FinishFrostSlowEffect()
        {
            if (frostSlow != null)
            {
                frostSlow.Stop(true);
            }
        }

        public void EnableFrostRootEffect()
        {
            // When a sound manager is present, the freeze sound plays on every call, even if the
            // effect object already exists.
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.YlwaUllersFreeze, heroVisual.myTransform.position);
            }

            // Created once, centered on the hero and stopped. After that it is shown and hidden
            // with SetActive rather than with Play and Stop.
            if (frostRoot == null)
            {
                frostRoot = GameObject.Instantiate(settings.HeroSettings.rootCurseParticle);
                frostRoot.transform.SetParent(heroVisual.myTransform);
                frostRoot.transform.localPosition = Vector3.zero;
                frostRoot.Stop();
            }
            frostRoot.gameObject.SetActive(true);
        }

        public void FinishFrostRootEffect()
        {
            if (frostRoot != null)
            {
                frostRoot.gameObject.SetActive(false);
            }
        }

        public int GetFrostStacks()
        {
            return frostStacks;
        }

        public int GetMaxFrostStacks()
        {
            return maxFrostStacks;
        }
    }
}

/*
 * A UI element whose look follows a MonsterLove state machine over the States enum. The machine
 * calls methods named after each state, such as Hover_Enter or Loading_Exit, and those forward to
 * an optional VisualElementView on the same object. Pointer callbacks and the input and trigger
 * actions bound in OnEnable from actionConfig all lead into Press or plain state changes. The
 * shared WindowAction.onBlockWindow event lets a window block every enabled element at once, and
 * Press fires onPressEvent for owners such as windows. Objects named DropdownItem skip this setup.
 */
using MonsterLove.StateMachine;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace PixelCustomMenuSystem
{
	public class VisualElementController : MonoBehaviour, 
		IPointerEnterHandler, 
		IPointerExitHandler, 
		IPointerClickHandler
	{
		/// <summary>
		/// Static and shared by every element. Enter and exit pass the element itself as the
		/// payload, so one listener can track pointer focus across all elements.
		/// </summary>
		public static UnityObjectEvent onPointerClickStatic = new UnityObjectEvent();
		public static UnityObjectEvent onPointerEnterStatic = new UnityObjectEvent();
		public static UnityObjectEvent onPointerExitStatic = new UnityObjectEvent();

		#region properties
		/// <summary>
		/// Subclasses override these flags. In this class only PermanentPressed is read; when true,
		/// an element stays in Pressed after a press instead of returning to Hover.
		/// </summary>
		public virtual bool Navegable { get { return false; } }

		public virtual bool PermanentPressed { get { return false; } }

		public virtual bool IsTab { get { return false; } }

        public RectTransform CachedRectTransform => this.cachedRectTransform;

        /// <summary>
        /// Builds a new group on each read, listing the allowed from→to pairs. Loading is entered
        /// only from Hover and left only to Hover or Hide, and Hide leads only back to Show.
        /// </summary>
        protected virtual TransitionGroup<States> TransitionsGroup
		{
			get
			{
				return new TransitionGroup<States>(
					new TransitionPair<States>(States.Show, States.Disabled),
					new TransitionPair<States>(States.Normal, States.Disabled),
					new TransitionPair<States>(States.Hover, States.Disabled),
					new TransitionPair<States>(States.Pressed, States.Disabled),
					new TransitionPair<States>(States.Show, States.Normal),
					new TransitionPair<States>(States.Disabled, States.Normal),
					new TransitionPair<States>(States.Normal, States.Hover),
					new TransitionPair<States>(States.Hover, States.Normal),
					new TransitionPair<States>(States.Normal, States.Pressed),
					new TransitionPair<States>(States.Pressed, States.Normal),
					new TransitionPair<States>(States.Pressed, States.Hover),
					new TransitionPair<States>(States.Loading, States.Hover),
					new TransitionPair<States>(States.Hover, States.Loading),
					new TransitionPair<States>(States.Hover, States.Pressed),
					new TransitionPair<States>(States.Disabled, States.Hide),
					new TransitionPair<States>(States.Normal, States.Hide),
					new TransitionPair<States>(States.Hover, States.Hide),
					new TransitionPair<States>(States.Pressed, States.Hide),
					new TransitionPair<States>(States.Loading, States.Hide),
					new TransitionPair<States>(States.Hide, States.Show)
				);
			}
		}
		#endregion

        /// <summary>
        /// Show is the state every machine starts in.
        /// </summary>
        public enum States
		{
			Show = 0,
			Normal = 1,
			Pressed = 2,
			Hover = 3,
			Loading = 4,
			Disabled = 5,
			Hide = 6
		}

		/// <summary>
		/// Each entry maps one target state to input and trigger actions. OnEnable accepts only
		/// Pressed, Hover and Normal and throws ArgumentOutOfRangeException for any other
		/// stateToGo.
		/// </summary>
		[Serializable]
		public class ActionConfig
		{
			[BoxGroup("WindowControllerActionConfig")]
			[PropertyOrder(0)]
			[OnInspectorGUI("DrawColoredHeaderWindow")]
			public States stateToGo;

			[HideLabel]
			[PropertyOrder(80)]
			[BoxGroup("WindowControllerActionConfig")]
			public ActionArray actionArray;
		}

		#region public parameters
		[Space(10f)]
		[SerializeField]
		[BoxGroup("Common properties")]
		public ActionConfig[] actionConfig;

		[NonSerialized]
		public States[] includedStates = new States[0];
		#endregion

		[FoldoutGroup("Common properties/Debug Variables", false, 100), SerializeField]
		private RectTransform cachedRectTransform;

		[HideInInspector] public UnityEvent onPressEvent = new UnityEvent();
		[HideInInspector] public UnityEvent onHoverEvent = new UnityEvent();
		[HideInInspector] public UnityEvent onNormalEvent = new UnityEvent();

		protected StateMachine<States> stateMachine;
		private UnityAction pressAction;
		private UnityAction hoverAction;
		private UnityAction normalAction;
		/// <summary>
		/// Holds the bindings made in OnEnable so OnDisable can unsubscribe and clear them
		/// together.
		/// </summary>
		protected List<EventAction> subscribedEvents;

		protected VisualElementView visualElementView;

		/// <summary>
		/// Set through onBlockWindow or ChangeBlockState. While it is true, Press does nothing,
		/// though pointer enter and exit still fire.
		/// </summary>
		private bool blockedItem;
		/// <summary>
		/// Cached once in Init so the delegate added in OnEnable is the same one removed in
		/// OnDisable.
		/// </summary>
		private UnityAction<object> changeBlockState;

        #region lifeCycle
		private void Awake()
		{
			this.Init();
		}

		private void OnEnable()
		{
			// DropdownItem objects also skip Init, so their delegates and subscribedEvents are
			// never created. Returning here keeps OnEnable from using them.
			if (this.gameObject.name == "DropdownItem")
            {
                return;
            }

			WindowAction.onBlockWindow.AddListener(this.changeBlockState);

			foreach (ActionConfig config in this.actionConfig)
			{
				UnityAction unityAction = null;

				switch (config.stateToGo)
				{
					case States.Pressed:
					{
						unityAction = this.pressAction;
						break;
					}
					case States.Hover:
					{
						unityAction = this.hoverAction;
						break;
					}
					case States.Normal:
					{
						unityAction = this.normalAction;
						break;
					}
					default:
					{
						throw new ArgumentOutOfRangeException();
					}
				}

				// Every input and trigger action listed in a config calls the same delegate. For
				// example, a Pressed entry with two input actions binds Press to two events.
				if (unityAction != null)
				{
					foreach (InputAction.InputActionTypes inputAction in config.actionArray.inputAction)
					{
						EventActionListHelper.AddAndBindToAction(this.subscribedEvents, unityAction, InputActionHelper.ToEvent(inputAction));
					}

					foreach (TriggerAction.TriggerActionTypes triggerAction in config.actionArray.triggerAction)
					{
						EventActionListHelper.AddAndBindToAction(this.subscribedEvents, unityAction, TriggerActionHelper.ToEvent(triggerAction));
					}
				}
			}
		}

		protected virtual void OnDisable()
		{
			if (this.gameObject.name == "DropdownItem")
			{
				return;
			}

			WindowAction.onBlockWindow.RemoveListener(this.changeBlockState);

			EventActionListHelper.UnsuscribeAndClear(this.subscribedEvents);
		}
		#endregion

		/// <summary>
		/// A request for the current state returns before reaching the machine, so the Enter/Exit
		/// methods and their events do not run again. The machine is created here in case Init has
		/// not run yet.
		/// </summary>
		public void ChangeState(States newState)
		{
			if (this.GetCurrentState() == newState)
			{
				return;
			}

			if (this.stateMachine == null)
			{
				this.stateMachine = StateMachine<States>.Initialize(this, States.Show, this.TransitionsGroup);
			}

			this.stateMachine.ChangeState(newState);
		}

		public States GetCurrentState()
		{
			if (this.stateMachine == null)
			{
				this.stateMachine = StateMachine<States>.Initialize(this, States.Show, this.TransitionsGroup);
			}

			return this.stateMachine.State;
		}

		/// <summary>
		/// The block flag and IsValidPress reject presses in Loading, Disabled, Show or Hide. The
		/// element then passes through Pressed, running its visual effects, and back to Hover. Only
		/// after the click sound does onPressEvent reach subscribers such as a window's button
		/// handlers.
		/// </summary>
		public virtual void Press()
		{
			if (this.blockedItem)
			{
				return;
			}

			if (!this.IsValidPress())
			{
				return;
			}

			this.ChangeState(States.Pressed);

			if (!this.PermanentPressed)
			{
				this.ChangeState(States.Hover);
			}

			SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuButtonClick, string.Empty, string.Empty);
			UnityEventHelper.InvokeIfNotNull(this.onPressEvent);
		}

		public void ChangeBlockState(bool newState)
		{
			this.blockedItem = newState;
		}

		public void ChangeBreadcrumbState(bool value)
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.ChangeNewItemBreadcrumbState(value);
			}
		}

		public void ChangeEquippedState(bool value)
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.ChangeEquippedState(value);
			}
		}

		#region private method
		/// <summary>
		/// Wires the delegates and the view once. The machine starts in Show, so the element must
		/// move to Normal or Hover before IsValidPress allows a press.
		/// </summary>
		protected virtual void Init()
		{
			if (this.gameObject.name == "DropdownItem")
			{
				return;
			}

			this.changeBlockState = this.ChangeBlockState;

			this.visualElementView = this.GetComponent<VisualElementView>();

			this.subscribedEvents = new List<EventAction>();

			if (this.stateMachine == null)
			{
				this.stateMachine = StateMachine<States>.Initialize(this, States.Show, this.TransitionsGroup);
			}

			// Bound to Press rather than a direct state change, so input-driven presses get the
			// same blocking and validity checks as clicks.
			this.pressAction = this.Press;
			this.hoverAction = delegate
			{
				this.ChangeState(States.Hover);
			};

			this.normalAction = delegate
			{
				this.ChangeState(States.Normal);
			};
		}

		protected virtual bool IsValidPress()
		{
			return this.GetCurrentState() == States.Hover || this.GetCurrentState() == States.Normal;
		}

		/// <summary>
		/// These read stateMachine directly, without the lazy creation in GetCurrentState, so they
		/// rely on Init having run.
		/// </summary>
		protected virtual bool IsValidHover()
		{
			return this.stateMachine.State == States.Pressed || this.stateMachine.State == States.Normal;
		}

		protected virtual bool IsValidNormal()
		{
			return this.stateMachine.State == States.Pressed || this.stateMachine.State == States.Hover;
		}
		#endregion

		#region callbacks
		/// <summary>
		/// Listener for onBlockWindow. Its payload arrives as object and is converted to bool.
		/// </summary>
		private void ChangeBlockState(object newState)
		{
			this.blockedItem = ObjectHelper.TransformToType<bool>(newState);
		}

		/// <summary>
		/// Leaving the initial Show state triggers the view's show effect, whatever the target
		/// state is.
		/// </summary>
		protected virtual void Show_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnShow(true);
			}
		}

		/// <summary>
		/// Entering Normal or Hover also raises onNormalEvent or onHoverEvent before the view
		/// reacts. The other states raise no event.
		/// </summary>
		protected virtual void Normal_Enter()
		{
			UnityEventHelper.InvokeIfNotNull(this.onNormalEvent);

			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnNormal(true);
			}
		}

		protected void Normal_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnNormal(false);
			}
		}

		protected void Hover_Enter()
		{
			UnityEventHelper.InvokeIfNotNull(this.onHoverEvent);
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnHover(true);
			}
		}

		protected void Hover_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnHover(false);
			}
		}

		protected void Pressed_Enter()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnPress(true);
			}
		}

		protected void Pressed_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnPress(false);
			}
		}

		protected void Loading_Enter()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnLoading(true);
			}
		}

		protected void Loading_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnLoading(false);
			}
		}

		protected void Disabled_Enter()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnDisabled(true);
			}
		}

		protected void Disabled_Exit()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnDisabled(false);
			}
		}

		protected void Hide_Enter()
		{
			if (this.visualElementView != null)
			{
				this.visualElementView.VisualEffectOnHide(true);
			}
		}

		/// <summary>
		/// Disabled elements send nothing to the shared pointer listeners. Hover visuals are not
		/// changed here directly.
		/// </summary>
		public void OnPointerEnter(PointerEventData eventData)
		{
			if (this.GetCurrentState() == States.Disabled)
			{
				return;
			}

			UnityEventHelper.InvokeIfNotNull<object>(onPointerEnterStatic, this);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (this.GetCurrentState() == States.Disabled)
			{
				return;
			}

			UnityEventHelper.InvokeIfNotNull<object>(onPointerExitStatic, this);
		}

		/// <summary>
		/// Clicks go through Press, so blocked, Disabled or Loading elements ignore them.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
            Press();
		}
		#endregion

        #region ODIN ATTRIBUTES
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset. It fills the
        /// serialized cachedRectTransform that CachedRectTransform returns.
        /// </summary>
        private void Reset()
        {
            this.cachedRectTransform = this.GetComponent<RectTransform>();
        }
        #endregion
    }
}

/*
 * Drives one menu window: showing and hiding it, tracking which child element is selected, and
 * moving that selection with directional input or the mouse. Show runs Init once to build the
 * handler delegates and subscription lists, resets each element's visual state, picks a starting
 * selection, then binds block, back, mouse and per-controller direction events; Hide releases
 * those subscriptions and clears the selection. A directional move looks for the nearest element
 * whose facing edge lies past the current element's edge, breaking ties by distance between
 * positions. SearchElements fills the element arrays from children and picks a default first
 * element when none was set by hand.
 */
using HeurekaGames;

using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine.Events;
using UnityEngine;

namespace PixelCustomMenuSystem {
    /// <summary>
    /// The protected Show overload is the one that initializes and binds; the abstract Show is what
    /// other windows call, for example through otherWindowsToShow.
    /// </summary>
    public abstract class WindowController : MonoBehaviour {
        private const float CommonSpaceBetweenTitles = 10f;
        private const string groupName = "Common properties";
        private const string DebugVariablesGroup = groupName + "/Debug Variables";
        /// <summary>
        /// Tolerance for treating two edge distances as equal in GetCandidatesByEdgeDistance;
        /// distances within it are kept together as ties instead of one replacing the other.
        /// </summary>
        private const double FloatMargin = 0.0001;

        /// <summary>
        /// Flags value tested in BindBasicMovement; each set flag binds the same four direction
        /// handlers to that controller's events, so several controllers can drive one window.
        /// </summary>
        [Title("Controller For Movement", null, TitleAlignments.Left, false, true)]
        [HideLabel]
        [EnumToggleButtons]
        [SerializeField]
        [BoxGroup(groupName, true, true, 0)]
        protected ControllerNumber activeControllers = ControllerNumber.One;

        /// <summary>
        /// When true, BindBasicMovement also subscribes mouse enter and exit, so hovering changes
        /// the selection.
        /// </summary>
        [BoxGroup(groupName, true, true, 0)]
        [SerializeField]
        protected bool bindMouse = true;


        /// <summary>
        /// Selection used when the window opens or the current one becomes unusable, provided it is
        /// not disabled and its GameObject is active; otherwise the first usable navigable element
        /// is taken. SearchElements may overwrite it unless it was set by hand.
        /// </summary>
        [Space(CommonSpaceBetweenTitles)]
        [InfoBox("Nunca deberías usar esta clase Yoh!. Tienes que usar una de sus hijas.", InfoMessageType.Error, "CheckClassType")]
        [BoxGroup(groupName, true, true, 0)]
	    [SerializeField]
		protected VisualElementController firstElement;

		/// <summary>
		/// Shown with the same UIManager after this window and hidden whenever this window is
		/// hidden; their own Hide always runs with the default disableCanvas of true.
		/// </summary>
		[Space(CommonSpaceBetweenTitles)]
		[BoxGroup(groupName, true, true, 0)]
		[SerializeField]
        private WindowController[] otherWindowsToShow;

        /// <summary>
        /// Its press triggers Back; the mouse handlers give it Hover and Normal states but it is
        /// never stored as currentElement, and while it is Disabled, Back does nothing.
        /// </summary>
        [Space(CommonSpaceBetweenTitles)]
        [BoxGroup(groupName, true, true, 0)]
        [SerializeField]
        private VisualElementController backButton;


        /// <summary>
        /// Elements that directional movement and selection may land on, filled by SearchElements;
        /// AssignNewCurrentElement rejects anything not in this array.
        /// </summary>
        [FoldoutGroup(DebugVariablesGroup, false, 100)]
        [SerializeField]
        protected VisualElementController[] navigableElements;

        /// <summary>
        /// Every non-tab element; Show and Hide reset the visual state of each one.
        /// </summary>
        [SerializeField]
        [FoldoutGroup(DebugVariablesGroup, false, 100)]
        protected VisualElementController[] allEllements;

        /// <summary>
        /// Canvas space used for every edge and position conversion; its Canvas component is
        /// fetched in Init and its GameObject is activated in Show.
        /// </summary>
        [FoldoutGroup(DebugVariablesGroup, false, 100)]
        [SerializeField]
        private RectTransform canvasRectTransform;
        private Canvas parentCanvas;

        /// <summary>
        /// Camera passed to every canvas-space conversion.
        /// </summary>
        [SerializeField]
        [FoldoutGroup(DebugVariablesGroup, false, 100)]
        private Camera canvasCamera;

        /// <summary>
        /// Last first element picked automatically; while firstElement still equals it,
        /// SearchElements may replace firstElement, and once a different one is assigned that
        /// choice is kept.
        /// </summary>
        [FoldoutGroup(DebugVariablesGroup, false, 100)]
	    [SerializeField]
        private VisualElementController firstElementSaved;


        /// <summary>
        /// Bit values start at 1 &lt;&lt; 1, so One is 2, Two 4, Three 8, Four 16 and ALL 30; no
        /// member uses bit 0.
        /// </summary>
        [Flags]
        public enum ControllerNumber {
            One		= 1 << 1,
            Two		= 1 << 2,
            Three	= 1 << 3,
            Four	= 1 << 4,
            ALL		= One | Two | Three | Four
        }

        private enum Direction {
            Left,
            Right,
            Down,
            Up
        }

        /// <summary>
        /// Selection shown in Hover state; null after Hide, after the mouse leaves it, or once it
        /// is found disabled or inactive.
        /// </summary>
        protected VisualElementController currentElement;
        protected UIManager uiManager;
        protected WindowView windowView;

        public abstract void Show(UIManager manager);

        /// <summary>
        /// Init must run first because the delegates and subscription lists used by
        /// BindBasicMovement and Iterate are created there. Elements are reset before a selection
        /// is chosen, so Hover given to a newly chosen selection is not undone by the Normal reset.
        /// </summary>
        protected void Show(UIManager myUIManager, ActionConfig[] param) {
            Init();

            uiManager = myUIManager;
            if(windowView != null) {
                windowView.Show(parentCanvas, canvasRectTransform.gameObject);
            }
            else {
                gameObject.SetActive(true);
                parentCanvas.enabled = true;
                canvasRectTransform.gameObject.SetActive(true);
            }
            
            //Also show other windows...
            for(int i = 0; i < otherWindowsToShow.Length; i++) {
                otherWindowsToShow[i].Show(myUIManager);
            }

            for (int i = 0; i < allEllements.Length; i++)
            {
                if (allEllements[i] != null)
                {
                    // Disabled elements keep their state; others pass through Show and then settle
                    // on Normal. Breadcrumbs are cleared on every non-null element, disabled or
                    // not.
                    if (allEllements[i].GetCurrentState() != VisualElementController.States.Disabled)
                    {
                        allEllements[i].ChangeState(VisualElementController.States.Show);
                        allEllements[i].ChangeState(VisualElementController.States.Normal);
                    }
                    allEllements[i].ChangeBreadcrumbState(false);
                }
            }


            AssignNullOrDisabledCurrentElement();
            BindBasicMovement();
            Iterate(param);
        }

        /// <summary>
        /// With disableCanvas false the view hides without being given the canvas, or, when there
        /// is no WindowView, the canvas stays enabled. Hide does not call Init, so the null checks
        /// on parentCanvas and the lists let it run before the first Show.
        /// </summary>
        public virtual void Hide(bool disableCanvas = true) {
            if(windowView != null) {
                if(disableCanvas) {
                    windowView.Hide(parentCanvas);
                }
                else {
                    windowView.Hide(null);
                }
            }
            else {
                gameObject.SetActive(false);
                if(disableCanvas && parentCanvas != null) {
                    parentCanvas.enabled = false;
                }
            }

            //Also hide other windows...
            for(int i = 0; i < otherWindowsToShow.Length; i++) {
                otherWindowsToShow[i].Hide();
            }

            // Disabled elements keep their state, so a later Show still skips them.
            for(int i = 0; i < allEllements.Length; i++) {
                if(allEllements[i] != null && allEllements[i].GetCurrentState() != VisualElementController.States.Disabled)
                    allEllements[i].ChangeState(VisualElementController.States.Hide);
            }
            // With the selection cleared, the next Show or move chooses one again through
            // AssignNullOrDisabledCurrentElement.
            currentElement = null;

            // The lists hold the subscriptions recorded during Show and exist only after Init,
            // hence the checks.
            if(subscribedEvents != null) {
                subscribedEvents.UnsuscribeAndClear();
            }

            if(subscribedEventsWithParameter != null) {
                subscribedEventsWithParameter.UnsuscribeAndClear();
            }
        }

        public virtual void PreloadInfo() { }

        protected bool IsCurrentElement(VisualElementController element) {
            return currentElement == element;
        }

        public void ChangeBindMouse(bool newValue) {
            bindMouse = newValue;
        }


        //The following methods are used for movement/basic interactions.
        //They shouldn't be overriden in subclasses without knowing exactly what one is doing...
        protected virtual bool Init() {
            // The body runs once per instance: the first call creates the handlers and lists and
            // returns false, every later call returns true, so overrides can tell a first
            // initialization apart. Handlers are built once and reused, so each Show binds the
            // same delegate instances.
            if(init) {
                return true;
            }

            init = true;
            windowView = GetComponent<WindowView>();
            parentCanvas = canvasRectTransform.GetComponent<Canvas>();
            subscribedEvents = new List<EventAction>();
            subscribedEventsWithParameter = new List<EventAction<object>>();
                
            leftAction = () => Movement(Direction.Left);
            rightAction = () => Movement(Direction.Right);
            upAction = () => Movement(Direction.Up);
            downAction = () => Movement(Direction.Down);
            mouseInputAction = AssignNewCurrentElement;
            mouseExitAction = ExitElement;
            blockAction = BlockWindow;
            backAction = Back;

            return false;
        }
        /// <summary>
        /// Cached handlers created in Init; they stay null until then.
        /// </summary>
        private UnityAction leftAction, rightAction, upAction, downAction;
		private UnityAction<object> mouseInputAction, mouseExitAction, blockAction;
		private UnityAction backAction;

		protected List<EventAction> subscribedEvents;
        protected List<EventAction<object>> subscribedEventsWithParameter;

        /// <summary>
        /// Set through the block-window event; while true, movement, mouse enter and exit, new
        /// selections and the uiManager.Back call are ignored.
        /// </summary>
        protected bool blockedWindow;

        private bool init;


        /// <summary>
        /// Actions and events are paired by index, so each action goes to the event in the same
        /// position, e.g. downAction to a controller's Down event. Must run after Init, whose
        /// handlers and lists it uses.
        /// </summary>
        private void BindBasicMovement() {
		    subscribedEventsWithParameter.AddAndBindToAction(new[] { blockAction }, new[] { PixelCustomMenuSystem.WindowAction.onBlockWindow });

            if (backButton != null) {
				subscribedEvents.AddAndBindToAction(backAction, backButton.onPressEvent);
			}

            if(bindMouse) {
				subscribedEventsWithParameter.AddAndBindToAction(new[] { mouseInputAction, mouseExitAction }, 
					                                             new[] { InputAction.mouseEnter, InputAction.mouseExit });
			}

			if (activeControllers.Has(ControllerNumber.One)) {
				subscribedEvents.AddAndBindToAction(new[] { leftAction, rightAction, downAction, upAction}, 
					                                new[] { InputAction.onController1LeftEvent, InputAction.onController1RightEvent, InputAction.onController1DownEvent, InputAction.onController1UpEvent });
			}

			if (activeControllers.Has(ControllerNumber.Two)) {
				subscribedEvents.AddAndBindToAction(new[] { leftAction, rightAction, downAction, upAction },
													new[] { InputAction.onController2LeftEvent, InputAction.onController2RightEvent, InputAction.onController2DownEvent, InputAction.onController2UpEvent });
			}

			if (activeControllers.Has(ControllerNumber.Three)) {
				subscribedEvents.AddAndBindToAction(new[] { leftAction, rightAction, downAction, upAction },
					                                new[] { InputAction.onController3LeftEvent, InputAction.onController3RightEvent, InputAction.onController3DownEvent, InputAction.onController3UpEvent });
			}

			if (activeControllers.Has(ControllerNumber.Four)) {
				subscribedEvents.AddAndBindToAction(new[] { leftAction, rightAction, downAction, upAction },
													new[] { InputAction.onController4LeftEvent, InputAction.onController4RightEvent, InputAction.onController4DownEvent, InputAction.onController4UpEvent });
			}
        }

        /// <summary>
        /// Lists window actions and, in actionArray, the trigger and input events that should fire
        /// them; Iterate binds every listed action to every listed event.
        /// </summary>
        [Serializable]
        public class ActionConfig {
            [OnInspectorGUI("DrawColoredHeaderWindow", false)]
            [ValidateInput("NotNull", "Define alguna acción", InfoMessageType.Error)]
            [BoxGroup("WindowControllerActionConfig", false, false, 0)]
            [PropertyOrder(0)]
            public WindowControllerAction[] action;

            [HideLabel]
            [BoxGroup("WindowControllerActionConfig", false, false, 0)]
            [PropertyOrder(80)]
            public ActionArray actionArray;
        }
        /// <summary>
        /// Back is the only member; any other value reaching Iterate throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public enum WindowControllerAction {
            Back = 0
        }
        /// <summary>
        /// Binds backAction once per trigger event and once per input event of each config that
        /// names Back; a config naming Back twice binds it twice.
        /// </summary>
        private void Iterate(ActionConfig[] actionConfigs) {
            //Bind the events
            foreach(ActionConfig conf in actionConfigs) {
                //Loop through all the available window actions
                foreach(WindowControllerAction windowAction in conf.action) {
                    switch(windowAction) {
                        case WindowControllerAction.Back:
                            foreach(TriggerAction.TriggerActionTypes trigAction in conf.actionArray.triggerAction) {
                                subscribedEvents.AddAndBindToAction(backAction, trigAction.ToEvent());
                            }

                            foreach (InputAction.InputActionTypes inputAction in conf.actionArray.inputAction)
                            {
                                subscribedEvents.AddAndBindToAction(backAction, inputAction.ToEvent());
                            }

                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// The back button is reset to Normal before the blocked check, so its hover clears even
        /// when a blocked window ignores the request. Only an unblocked window plays the cancel
        /// sound and asks uiManager to go back.
        /// </summary>
        protected virtual void Back() {
            if(backButton != null && backButton.GetCurrentState() == VisualElementController.States.Disabled) {
                return;
            }

            if(backButton != null) {
                backButton.ChangeState(VisualElementController.States.Normal);
            }

            if(blockedWindow) {
                return;
            }

            SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuCancelOption);
		    uiManager.Back();
        }

        /// <summary>
        /// A press that finds no usable selection only picks one and does not also move; e.g. after
        /// the mouse leaves the current element, the next press reselects firstElement.
        /// </summary>
        private void Movement(Direction direction) {
            if(blockedWindow) {
                return;
            }

            if(AssignNullOrDisabledCurrentElement()) {
                return;
            }

            if(currentElement != null) {
                // Exact type check, so subclasses of NavegableSlider navigate normally. Left and
                // Right change a slider's value; Up and Down still move the selection.
                if(currentElement.GetType() == typeof(NavegableSlider)) {
                    if(direction == Direction.Left || direction == Direction.Right) {
                        if(direction == Direction.Right) {
                            ((NavegableSlider)currentElement).Increment();
                        }
                        else {
                            ((NavegableSlider)currentElement).Decrement();
                        }
                        return;
                    }
                }
            }

            // A null result means nothing lies in that direction, and the selection stays put.
            VisualElementController nextSearch = MakeSearch(direction);
            if(nextSearch != null) {
                AssignNewCurrentElement(nextSearch);
            }
        }

        /// <summary>
        /// Searches from element when given, otherwise from currentElement. Edge distance picks the
        /// nearest row or column; only ties there go on to the position distance test, and a tie
        /// surviving both throws, listing the tied elements. No candidates gives null.
        /// </summary>
        private VisualElementController MakeSearch(Direction direction, VisualElementController element = null) {
            VisualElementController searchElement = element ?? currentElement;
            VisualElementController[] candidates = SearchCandidatesByEdge(direction, searchElement);
            if(candidates.Length == 1)
                return candidates[0];
            if(candidates.Length > 1) {
                candidates = SearchCandidatesByCenterDistance(candidates, searchElement);
                if(candidates.Length == 1)
                    return candidates[0];
                if(candidates.Length > 1)
                    throw new Exception("Navegación ambigua entre los elementos: " + string.Join(",", candidates.Select(p => p.ToString()).ToArray()));
            }
            return null;
        }

        /// <summary>
        /// Return an array of candidates, that can be an empty array or an array with as elements as selection candidates are found
        /// </summary>
        private VisualElementController[] SearchCandidatesByEdge(Direction direction, VisualElementController elementParam) {
            // Pairs the current element's edge facing the move with the opposite edge of
            // candidates: moving Right compares the current right edge with each candidate's left
            // edge.
            RectTransform.Edge originSearchEdge, targetSearchEdge;
            switch(direction) {
                case Direction.Left:
                    originSearchEdge = RectTransform.Edge.Left;
                    targetSearchEdge = RectTransform.Edge.Right;
                    break;
                case Direction.Right:
                    originSearchEdge = RectTransform.Edge.Right;
                    targetSearchEdge = RectTransform.Edge.Left;
                    break;
                case Direction.Down:
                    originSearchEdge = RectTransform.Edge.Bottom;
                    targetSearchEdge = RectTransform.Edge.Top;
                    break;
                case Direction.Up:
                    originSearchEdge = RectTransform.Edge.Top;
                    targetSearchEdge = RectTransform.Edge.Bottom;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("direction", direction, null);
            }

            //Search the current edge position once
            float originEdgePosition = elementParam.CachedRectTransform.GetEdgeCanvasPosition(originSearchEdge, canvasRectTransform, canvasCamera);

            //Iterate the next elements to the required edge
            return GetCandidatesByEdgeDistance(navigableElements.Where(x => x.GetCurrentState() != VisualElementController.States.Disabled && x.gameObject.activeSelf).ToArray(), targetSearchEdge, originEdgePosition);
        }

        /// <summary>
        /// Keeps every element tied for the smallest gap. E.g. gaps 30, 20, 20.00005 and 50 give
        /// [A], then [B], then [B, C], and 50 changes nothing. Ties are measured against the best
        /// gap so far, and the tie test runs before the smaller-gap test.
        /// </summary>
        private VisualElementController[] GetCandidatesByEdgeDistance(VisualElementController[] targetElements, RectTransform.Edge targetSearchEdge, float originEdgePosition) {
            List<VisualElementController> candidates = new List<VisualElementController>();
            float closestCandidateElement = float.PositiveInfinity;
            foreach(var itElement in targetElements) {
                //Get the rectTransform > cache it if the retrieval is expensive
                RectTransform elementRectTransform = itElement.CachedRectTransform;
                float targetEdgePosition = elementRectTransform.GetEdgeCanvasPosition(targetSearchEdge, canvasRectTransform, canvasCamera);

                //Ignore elements positioned on the other direction to the one we are searching
                if(!IsValidElement(targetSearchEdge, originEdgePosition, targetEdgePosition))
                    continue;

                //Search proximity to the required edge
                float currentEdgeDistance = Mathf.Abs(targetEdgePosition - originEdgePosition);
                if(Math.Abs(currentEdgeDistance - closestCandidateElement) < FloatMargin) {
                    candidates.Add(itElement);
                }
                else if(currentEdgeDistance < closestCandidateElement) {
                    closestCandidateElement = currentEdgeDistance;
                    candidates.Clear();
                    candidates.Add(itElement);
                }
            }
            return candidates.ToArray();
        }

        /// <summary>
        /// Canvas y grows upward here: a Left or Bottom target edge (moving Right or Up) must lie
        /// beyond the origin, and a Right or Top one (moving Left or Down) before it. E.g. moving
        /// Right from a right edge at 100, a left edge at 120 qualifies and one at 80 does not;
        /// equal positions never qualify.
        /// </summary>
        private static bool IsValidElement(RectTransform.Edge targetSearchEdge, float originEdgePosition, float targetEdgePosition) {
            return ((targetSearchEdge == RectTransform.Edge.Left || targetSearchEdge == RectTransform.Edge.Bottom) && targetEdgePosition > originEdgePosition)
                || ((targetSearchEdge == RectTransform.Edge.Right || targetSearchEdge == RectTransform.Edge.Top) && targetEdgePosition < originEdgePosition);
        }

        /// <summary>
        /// Tie-breaker measuring between RectTransform positions, which are the pivots, in canvas
        /// space; ties use Mathf.Approximately rather than FloatMargin, and all tied elements are
        /// returned.
        /// </summary>
        private VisualElementController[] SearchCandidatesByCenterDistance(VisualElementController[] candidates, VisualElementController elementParam) {
            List<VisualElementController> possibleElements = new List<VisualElementController>();
            RectTransform currentElementTransform = elementParam.CachedRectTransform;
            Vector2 currentElementCenter = Vector2Helper.WorldToCanvasPosition(currentElementTransform.position, canvasRectTransform, canvasCamera);
            float closestElementToCenter = float.PositiveInfinity;
            foreach(var itElement in candidates) {
                RectTransform itElementTransform = itElement.CachedRectTransform;
                Vector2 itElementCenter = Vector2Helper.WorldToCanvasPosition(itElementTransform.position, canvasRectTransform, canvasCamera);
                float currentCenterDistance = Vector2.Distance(currentElementCenter, itElementCenter);
                if(Mathf.Approximately(currentCenterDistance, closestElementToCenter)) {
                    possibleElements.Add(itElement);
                }
                else if(currentCenterDistance < closestElementToCenter) {
                    closestElementToCenter = currentCenterDistance;
                    possibleElements.Clear();
                    possibleElements.Add(itElement);
                }
            }

            return possibleElements.ToArray();
        }

        /// <summary>
        /// Returns TRUE if it has assign an alternative element and FALSE otherwise
        /// </summary>
        /// <returns>TRUE = Assigned, FALSE = Not assigned</returns>
        protected bool AssignNullOrDisabledCurrentElement() {
            // The result is true whenever the selection was empty after dropping a disabled or
            // inactive one, even if no replacement was accepted, e.g. when the window is blocked
            // or no element is usable.
            bool nullOrDisabled = false;


            if (currentElement != null)
            {
                if (currentElement.GetCurrentState() == VisualElementController.States.Disabled || !currentElement.gameObject.activeSelf)
                {
                    currentElement = null;
                }
            }


            nullOrDisabled = currentElement == null;

            if (nullOrDisabled) {
                // firstElement still passes through AssignNewCurrentElement, so it must also be
                // Navegable and listed in navigableElements to be selected.
                if (firstElement != null && firstElement.GetCurrentState() != VisualElementController.States.Disabled && firstElement.gameObject.activeSelf) {
                    AssignNewCurrentElement(firstElement);
                }
                else {
                    AssignAlternativeElement();
                }
            }

            return nullOrDisabled;
        }

        /// <summary>
        /// Gives up when the array is missing or its first slot is empty; otherwise selects the
        /// first entry that is not disabled and whose GameObject is active, and leaves the
        /// selection empty if there is none.
        /// </summary>
        private void AssignAlternativeElement()
        {
            if (navigableElements == null)
            {
                return;
            }

            if (navigableElements.Length > 0 && navigableElements[0] == null)
            {
                return;
            }


            VisualElementController newSelectedElement = navigableElements.FirstOrDefault(x => x.GetCurrentState() != VisualElementController.States.Disabled && x.gameObject.activeSelf);
            if (newSelectedElement != null)
                AssignNewCurrentElement(newSelectedElement);
        }

        /// <summary>
        /// Keyboard and fallback path: the element must be Navegable and belong to this window's
        /// navigableElements, which also screens out mouse events from other windows' elements. The
        /// old selection returns to Normal before the new one turns Hover, so at most one element
        /// is hovered through this path.
        /// </summary>
        protected void AssignNewCurrentElement(VisualElementController newElement) {
            if(blockedWindow) {
                return;
            }
            if(!newElement.Navegable || !navigableElements.Contains(newElement))
                return;

            if(currentElement != null)
                currentElement.ChangeState(VisualElementController.States.Normal);
            currentElement = newElement;
            currentElement.ChangeState(VisualElementController.States.Hover);
        }

        /// <summary>
        /// Mouse-enter handler: the payload is converted to an element; disabled ones are ignored,
        /// and the back button only gets Hover without becoming the selection.
        /// </summary>
        private void AssignNewCurrentElement(object element) {
            if(blockedWindow) {
                return;
            }
            var transformedElement = element.TransformToType<VisualElementController>();

            if(transformedElement.GetCurrentState() == VisualElementController.States.Disabled) {
                return;
            }

            if(transformedElement == backButton) {
                backButton.ChangeState(VisualElementController.States.Hover);
            }
            else {
                AssignNewCurrentElement(transformedElement);
            }
        }

        /// <summary>
        /// Mouse-exit handler: leaving the selected element returns it to Normal and empties the
        /// selection, so the next directional press only reselects.
        /// </summary>
        private void ExitElement(object element) {
            if(blockedWindow) {
                return;
            }

            var transformedElement = element.TransformToType<VisualElementController>();

            if(transformedElement == backButton)
                backButton.ChangeState(VisualElementController.States.Normal);
            else if(transformedElement.TransformToType<VisualElementController>() == currentElement) {
                currentElement.ChangeState(VisualElementController.States.Normal);
                currentElement = null;
            }
        }

        /// <summary>
        /// Block-window handler; the payload is converted to bool and replaces blockedWindow, so a
        /// false payload unblocks.
        /// </summary>
        private void BlockWindow(object element) {
            blockedWindow = element.TransformToType<bool>();
        }

        /// <summary>
        /// Elements listed in nested WindowControllers' navigableElements, as those arrays
        /// currently stand, are excluded from both arrays; inactive children are included.
        /// </summary>
        protected void SearchElements()
        {
            var childElements = GetChildElements();


            navigableElements = GetComponentsInChildren<VisualElementController>(true).Where(p =>
            {
                return childElements.All(p2 => p2 != p);
            }).Where(x => x.Navegable).ToArray();


            allEllements = GetComponentsInChildren<VisualElementController>(true).Where(p =>
            {
                return childElements.All(p2 => p2 != p);
            }).Where(x => x.IsTab == false).ToArray();


            SetFirstElementIfNotOverride();
        }

        /// <summary>
        /// Runs only when there are navigable elements and firstElement still matches the last
        /// automatic pick, both starting null. Picks the leftmost elements, then among them the
        /// topmost, taking the first if several tie.
        /// </summary>
        private void SetFirstElementIfNotOverride() {
            if(navigableElements.Length <= 0 || firstElementSaved != firstElement) {
                return;
            }

            var possibleElements = GetCandidatesByEdgePosition(RectTransform.Edge.Left, navigableElements);
            possibleElements = GetCandidatesByEdgePosition(RectTransform.Edge.Top, possibleElements);
            firstElement = possibleElements[0];
            firstElementSaved = firstElement;
        }

        /// <summary>
        /// GetComponentsInChildren also returns this component, so it is removed; the set drops
        /// repeats. Returns the navigable elements of every nested window.
        /// </summary>
        private List<VisualElementController> GetChildElements() {
            var allLocalWindows = GetComponentsInChildren<WindowController>(true);
            var allLocalWindowsHashSet = new HashSet<WindowController>(allLocalWindows);
            allLocalWindowsHashSet.Remove(this);

			var allLocalWindowsArray = allLocalWindowsHashSet.ToArray();

            var navigableElements = new List<VisualElementController>();

            foreach (var itController in allLocalWindowsArray) {
                navigableElements.AddRange(itController.navigableElements);
            }
            return navigableElements;
        }

        /// <summary>
        /// Left and Bottom keep the smallest edge value, Right and Top the largest, starting from
        /// the matching infinity so any finite first edge is taken. E.g. Left edges 10, 50, 10 give
        /// [A], keep [A], then [A, C].
        /// </summary>
        private VisualElementController[] GetCandidatesByEdgePosition(RectTransform.Edge searchingEdge, VisualElementController[] potentialElements) {
            List<VisualElementController> candidates = new List<VisualElementController>();
            float searchingForElement = float.NegativeInfinity;
            if (searchingEdge == RectTransform.Edge.Left || searchingEdge == RectTransform.Edge.Bottom)
                searchingForElement = float.PositiveInfinity;

            foreach (VisualElementController itNavigableElement in potentialElements) {
				//Get the rectTransform > speed that up by caching that value
				RectTransform elementRectTransform = itNavigableElement.CachedRectTransform;

                float edgePosition = elementRectTransform.GetEdgeCanvasPosition(searchingEdge, canvasRectTransform, canvasCamera);
                if(Mathf.Approximately(edgePosition, searchingForElement)) {
                    candidates.Add(itNavigableElement);
                }
                else {
                    if(((searchingEdge == RectTransform.Edge.Left || searchingEdge == RectTransform.Edge.Bottom) && edgePosition < searchingForElement)) {
                        searchingForElement = edgePosition;
                        candidates.Clear();
                        candidates.Add(itNavigableElement);
                    }
                    else if(((searchingEdge == RectTransform.Edge.Right || searchingEdge == RectTransform.Edge.Top) && edgePosition > searchingForElement)) {
                        searchingForElement = edgePosition;
                        candidates.Clear();
                        candidates.Add(itNavigableElement);
                    }
                }
            }
            return candidates.ToArray();
        }
	}
}

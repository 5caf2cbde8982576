/*
 * Runs a tabbed panel in which each tab in tabs opens the window at the same index in windows.
 * Show binds tab presses to ChangePanelWindow, mouse enter and exit to hover styling, and the
 * configured right and left input actions to cycling tabs, then presses the first tab. pointer
 * holds the open tab, with -1 meaning none. Hide closes that tab's window and any extra windows
 * keyed to its index, then resets pointer. Subclasses can override PanelHide and
 * ChangePanelWindow.
 */
using System.Linq;
using UnityEngine.Events;
using UnityEngine;
using Sirenix.OdinInspector;
using PixelCustomMenuSystem;

namespace PixelCustomMenuSystem
{
    public class PanelWindowController : GenericWindowController
    {
        /// <summary>
        /// tabs must hold at least one element, because Show presses tabs[0].
        /// </summary>
        [BoxGroup("Class Parameters"), SerializeField] protected VisualElementController[] tabs;
        /// <summary>
        /// windows may be shorter than tabs or hold nulls. Such tabs still switch state but open no
        /// window.
        /// </summary>
        [BoxGroup("Class Parameters"), SerializeField] protected WindowController[] windows;

        UnityAction<object> mouseInputActionHover;
        UnityAction<object> mouseInputActionNormal;

        UnityAction rightPanelAction;
        UnityAction leftPanelAction;

        [Space(10), BoxGroup("Class Parameters"), SerializeField] private InputAction.InputActionTypes eventToRightTabs = InputAction.InputActionTypes.OnRightPanel;
        [BoxGroup("Class Parameters"), SerializeField] private InputAction.InputActionTypes eventToLeftTabs = InputAction.InputActionTypes.OnLeftPanel;

        /// <summary>
        /// Pairs a tab index with an extra window that is hidden whenever that tab is left or the
        /// panel is hidden.
        /// </summary>
        [System.Serializable]
        private struct ScreenIndexPair
        {
            public int index;
            public WindowController window;
        }

        [BoxGroup("Class Parameters"), SerializeField] ScreenIndexPair[] additionalWindowsToHide;

        /// <summary>
        /// Index of the open tab. -1 means none, so the first ChangePanelWindow after Show has
        /// nothing to close.
        /// </summary>
        protected int pointer = -1;

        public VisualElementController[] GetTabs()
        {
            return tabs;
        }

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            for (int i = 0; i < tabs.Length; i++)
            {
                int param = i;

                // param is a per-iteration copy, so each lambda opens its own tab.
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => ChangePanelWindow(param), tabs[param].onPressEvent);
                tabs[i].ChangeState(VisualElementController.States.Show);
                tabs[i].ChangeState(VisualElementController.States.Normal);
                tabs[i].ChangeBreadcrumbState(false);
            }

            tabs[0].Press();

            // The delegates come from Init, so each Show binds the same instances.
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, new UnityAction<object>[] { mouseInputActionHover, mouseInputActionNormal }, new UnityEvent<object>[] { InputAction.mouseEnter, InputAction.mouseExit });

            EventActionListHelper.AddAndBindToAction(subscribedEvents, new UnityAction[] { rightPanelAction, leftPanelAction }, new UnityEvent[] { InputActionHelper.ToEvent(eventToRightTabs),
                InputActionHelper.ToEvent(eventToLeftTabs)});
            
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);

            PanelHide();
        }

        protected override bool Init()
        {
            bool childInit = base.Init();

            // When base.Init returns true, the delegates are not created here and true is passed
            // on. Otherwise they are built and false is returned.
            if (childInit) return true;

            mouseInputActionHover = new UnityAction<object>(HoverTab);
            mouseInputActionNormal = new UnityAction<object>(NormalTab);

            rightPanelAction = new UnityAction(RightTab);
            leftPanelAction = new UnityAction(LeftTab);

            return false;
        }


        protected virtual void PanelHide()
        {
            for (int i = 0; i < tabs.Length; i++)
            {
                tabs[i].ChangeState(VisualElementController.States.Hide);
            }

            // Closes the open window without disabling its canvas. Setting pointer to -1 makes the
            // next Show start fresh.
            if (pointer >= 0 && null != windows && windows.Length > pointer && null != windows[pointer])
            {
                windows[pointer].Hide(false);
            }

            HideAdditionalWindow(pointer);

            pointer = -1;
        }

        private void HideAdditionalWindow(int actualPointer)
        {
            if (null == additionalWindowsToHide) return;

            for (int i = 0; i < additionalWindowsToHide.Length; i++)
            {
                // An index can match several entries, and all of them are hidden.
                if (additionalWindowsToHide[i].index == actualPointer) 
                {
                    additionalWindowsToHide[i].window.Hide(false);
                }
            }
        }

        protected virtual void ChangePanelWindow(int newPointer)
        {
            // The previous tab's extra windows and window are hidden, with the canvas disabled,
            // and the tab returns to Normal before pointer moves. The new tab's own state change
            // is left to its press handling.
            if (pointer >= 0)
            {
                if (null != windows && windows.Length > pointer && null != windows[pointer])
                {
                    HideAdditionalWindow(pointer);
                    windows[pointer].Hide(true);
                }

                tabs[pointer].ChangeState(VisualElementController.States.Normal);
            }

            pointer = newPointer;

            if (null != windows && windows.Length > pointer && null != windows[pointer])
            {
                windows[pointer].Show(uiManager);
            }

            // The tab-change sound plays on every call, including re-pressing the open tab.
            SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuChangeTab, string.Empty, string.Empty);
        }

        private void HoverTab(object element)
        {
            if (blockedWindow) return;

            var tab = ObjectHelper.TransformToType<VisualElementController>(element);

            // Mouse events arrive for any element, so only tabs are restyled, and only from Normal
            // to Hover. A pressed tab keeps its state.
            if (tabs.Contains(tab) && tab.GetCurrentState() == VisualElementController.States.Normal)
            {
                tab.ChangeState(VisualElementController.States.Hover);
            }
        }

        private void NormalTab(object element)
        {
            if (blockedWindow) return;

            var tab = ObjectHelper.TransformToType<VisualElementController>(element);

            if (tabs.Contains(tab) && tab.GetCurrentState() == VisualElementController.States.Hover)
            {
                tab.ChangeState(VisualElementController.States.Normal);
            }
        }

        private void RightTab()
        {
            if (blockedWindow) return;

            // Wraps around. From pointer -1 the right action opens tab 0.
            int newPointer = ConvertToValidValue(pointer + 1);

            tabs[newPointer].Press();
        }

        private void LeftTab()
        {
            if (blockedWindow) return;

            int newPointer = ConvertToValidValue(pointer - 1);

            tabs[newPointer].Press();
        }

        /// <summary>
        /// Wraps out-of-range indices: with 3 tabs, 3 becomes 0 and -1 becomes 2.
        /// </summary>
        protected int ConvertToValidValue(int newValue)
        {
            if (newValue >= tabs.Length)
            {
                return 0;
            }

            if (newValue < 0)
            {
                return tabs.Length - 1;
            }

            return newValue;
        }
    }
}

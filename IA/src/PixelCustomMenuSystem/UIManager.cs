/*
 * Base for menu managers that keep a stack of open windows. Awake creates the stack and the
 * subscription list, adds InputAction and TriggerAction if they are missing, and then calls the
 * subclass Init. Init may pass ActionConfig entries to Init(ActionConfig[]), which binds trigger
 * and input events to showing or preloading a window. Show hides the top window and pushes the new
 * one, while Back pops the top and reshows the one beneath. Every binding is kept in
 * subscribedEvents so OnDestroy can unsubscribe it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using System;

namespace PixelCustomMenuSystem
{
    public abstract class UIManager : MonoBehaviour
    {
        public enum UIManagerAction
        {
            ShowWindow,
            PreloadInfoOnWindow
        }

        /// <summary>
        /// One inspector entry: the actions to perform, the target window, and the trigger and
        /// input events that start them.
        /// </summary>
        [System.Serializable]
        public class ActionConfig
        {
            [ValidateInput("NotNull", "Define alguna acción", InfoMessageType.Error)]
            [BoxGroup("UIManagerActionConfig", false, false), PropertyOrder(0)]
            [OnInspectorGUI("DrawColoredHeader", false)]
            public UIManager.UIManagerAction[] action;

            [BoxGroup("UIManagerActionConfig", false, false), ShowIf("ShowWindowComponent")]
            [PropertyOrder(1)]
            public WindowController window;

            [BoxGroup("UIManagerActionConfig", false, false)]
            [PropertyOrder(80)]
            [HideLabel]
            public ActionArray actionArray;
        }

        /// <summary>
        /// The top of the stack is the window on screen. Windows below it stay hidden until Back
        /// reaches them.
        /// </summary>
        private System.Collections.Generic.Stack<WindowController> windowsStack;
        protected List<EventAction> subscribedEvents;
        protected abstract void Init();

        private void Awake()
        {
            windowsStack = new System.Collections.Generic.Stack<WindowController>();
            subscribedEvents = new List<EventAction>();

            if (gameObject.GetComponent<InputAction>() == null)
            {
                gameObject.AddComponent<InputAction>();
            }

            if (gameObject.GetComponent<TriggerAction>() == null)
            {
                gameObject.AddComponent<TriggerAction>();
            }   

            // Init is called last, so subclass code inside it can already use the window stack and
            // subscribedEvents.
            Init();
        }

        private void OnDestroy()
        {
            subscribedEvents.UnsuscribeAndClear();
        }

        protected void Init(ActionConfig[] actionConfigs)
        {
            Iterate(actionConfigs);
        }

        private void Iterate(ActionConfig[] actionConfigs)
        {
            for (int i = 0; i < actionConfigs.Length; i++)
            {
                ActionConfig actionConf = actionConfigs[i];

                // Each action of an entry is bound separately to every trigger and input event in
                // its actionArray. For example, two actions and three events give six bindings.
                for (int j = 0; j < actionConf.action.Length; j++)
                {
                    UIManagerAction temp = actionConf.action[j];

                    switch (temp)
                    {
                        case UIManagerAction.ShowWindow:

                            for (int triggerActionIndex = 0; triggerActionIndex < actionConf.actionArray.triggerAction.Length; triggerActionIndex++)
                            {
                                TriggerAction.TriggerActionTypes triggerAction = actionConf.actionArray.triggerAction[triggerActionIndex];

                                // The lambda captures actionConf, which is declared inside the
                                // loop, so each binding acts on its own entry's window.
                                subscribedEvents.AddAndBindToAction(() =>
                                {
                                    Show(actionConf.window);
                                }, triggerAction.ToEvent());
                            }

                            for (int inputActionIndex = 0; inputActionIndex < actionConf.actionArray.inputAction.Length; inputActionIndex++)
                            {
                                InputAction.InputActionTypes inputAction = actionConf.actionArray.inputAction[inputActionIndex];

                                subscribedEvents.AddAndBindToAction(() =>
                                {
                                    Show(actionConf.window);
                                }, inputAction.ToEvent());
                            }

                            break;
                        case UIManagerAction.PreloadInfoOnWindow:
                            for (int triggerActionIndex = 0; triggerActionIndex < actionConf.actionArray.triggerAction.Length; triggerActionIndex++)
                            {
                                TriggerAction.TriggerActionTypes triggerAction = actionConf.actionArray.triggerAction[triggerActionIndex];

                                subscribedEvents.AddAndBindToAction(() =>
                                {
                                    Preload(actionConf.window);

                                }, triggerAction.ToEvent());
                            }

                            for (int inputActionIndex = 0; inputActionIndex < actionConf.actionArray.inputAction.Length; inputActionIndex++)
                            {
                                InputAction.InputActionTypes inputAction = actionConf.actionArray.inputAction[inputActionIndex];

                                subscribedEvents.AddAndBindToAction(() =>
                                {
                                    Preload(actionConf.window);

                                }, inputAction.ToEvent());
                            }

                            break;

                        default:
                            // An action value not handled above throws during binding, and the
                            // remaining entries are never bound.
                            throw new ArgumentOutOfRangeException();
                    }

                }
            }
        }

        /// <summary>
        /// Hides the current top window before pushing. For example, with stack [A], Show(B) hides
        /// A and leaves [A, B] with B shown. Showing a window that is already on the stack pushes
        /// it a second time.
        /// </summary>
        public void Show(WindowController window)
        {
            if (windowsStack.Count > 0)
            {
                windowsStack.Peek().Hide(true);
            }

            windowsStack.Push(window);
            window.Show(this);
        }

        /// <summary>
        /// Only asks the window to preload its info; the stack is left untouched.
        /// </summary>
        public void Preload(WindowController window)
        {
            window.PreloadInfo();
        }

        /// <summary>
        /// Normally keeps the last window. With [A, B], Back hides B and reshows A, and with [A] it
        /// does nothing. removeAllStack lets even the last window be popped. On an empty stack, Pop
        /// throws.
        /// </summary>
        public void Back(bool removeAllStack = false)
        {
            if (windowsStack.Count > 1 || removeAllStack)
            {
                windowsStack.Pop().Hide(true);

                if (windowsStack.Count > 0)
                {
                    windowsStack.Peek().Show(this);
                }
            }
        }

        /// <summary>
        /// Returns the live stack, so any change the caller makes affects this manager's
        /// navigation.
        /// </summary>
        public Stack<WindowController> GetUIManagerStack()
        {
            return windowsStack;
        }
    }
}

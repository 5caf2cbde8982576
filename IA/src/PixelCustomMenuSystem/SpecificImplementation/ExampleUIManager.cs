/*
 * Extends UIManager's action configuration with a list of manager actions for each config entry.
 * After the base Init has run, it goes through each config and, for ShowWindowX, subscribes Show
 * on that config's window to every trigger event and input event the config lists. The
 * subscriptions go into the base class's subscribedEvents list through EventActionListHelper.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ExampleUIManager : UIManager
    {
        public enum XManagerAction
        {
            ShowWindowX
        }

        //CONFIG============================================================
        private const string InitActionConfig = "UIManagerActionConfig";
        [SerializeField] ActionConfig[] actionConfig;


        protected override void Init()
        {
            base.Init(actionConfig);

            Iterate(actionConfig);
        }

        /// <summary>
        /// Each lambda captures the foreach variable actionConf, which is a new variable on each
        /// pass, so every subscription shows its own config's window. A config with three trigger
        /// types and two input types adds five subscriptions for each ShowWindowX entry.
        /// </summary>
        void Iterate(ActionConfig[] actionConfigs)
        {
            foreach (ActionConfig actionConf in actionConfigs)
            {
                foreach (XManagerAction managerAction in actionConf.xManagerAction)
                {
                    switch (managerAction)
                    {
                        case XManagerAction.ShowWindowX:
                            foreach (TriggerAction.TriggerActionTypes actionTrigger in actionConf.actionArray.triggerAction)
                            {
                                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => Show(actionConf.window), actionTrigger.ToEvent());
                            }

                            foreach (InputAction.InputActionTypes actionInput in actionConf.actionArray.inputAction)
                            {
                                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => Show(actionConf.window), actionInput.ToEvent());
                            }

                            break;
                        default:
                            // ShowWindowX is the only member now, so this is reached only by a
                            // value outside the enum, such as a bad serialized integer.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        [Serializable]
        public class ActionConfig : UIManager.ActionConfig
        {
            /// <summary>
            /// Groups the field in the Odin inspector box named by InitActionConfig, placed at
            /// order 5.
            /// </summary>
            [BoxGroup(groupName: InitActionConfig)][PropertyOrder(5)] public XManagerAction[] xManagerAction;
        }
    }
}

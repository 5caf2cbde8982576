// Stand-in for BehaviorDesigner.Runtime's tree components: a BehaviorTree holds a root task (set
// through GetBehaviorSource().RootTask, as the editor's serialized tree would, or a copy of its
// ExternalBehavior asset's tree taken when it starts) and runs it one tick per frame while enabled.
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorSource
    {
        public Task RootTask { get; set; }
    }

    // A tree kept as an asset; each BehaviorTree using it runs a copy of its own.
    public class ExternalBehavior : ScriptableObject
    {
        readonly BehaviorSource source = new BehaviorSource();

        public BehaviorSource GetBehaviorSource() { return source; }
    }

    public abstract class Behavior : MonoBehaviour
    {
        // Each instance of a tree has its own tasks: a copy does not share them.
        [System.NonSerialized]
        readonly BehaviorSource source = new BehaviorSource();
        bool awoken, executing;

        // When the root ends, start it again on the next tick.
        public bool RestartWhenComplete { get; set; }

        public BehaviorSource GetBehaviorSource() { return source; }

        public ExternalBehavior ExternalBehavior { get; set; }

        void EnableBehavior()
        {
            if (source.RootTask == null && ExternalBehavior != null && ExternalBehavior.GetBehaviorSource().RootTask != null)
                source.RootTask = ExternalBehavior.GetBehaviorSource().RootTask.Copy();
            if (source.RootTask == null || executing)
                return;
            if (!awoken)
            {
                awoken = true;
                source.RootTask.Init(this);
            }
            executing = true;
        }

        void DisableBehavior()
        {
            if (!executing)
                return;
            executing = false;
            source.RootTask.Abort();
            source.RootTask.Complete();
        }

        protected virtual void Start() { EnableBehavior(); }

        protected virtual void OnEnable() { if (awoken) EnableBehavior(); }

        protected virtual void OnDisable() { DisableBehavior(); }

        protected virtual void Update()
        {
            if (!executing)
                return;
            if (source.RootTask.Tick() != TaskStatus.Running && !RestartWhenComplete)
                DisableBehavior();
        }
    }

    public class BehaviorTree : Behavior { }
}

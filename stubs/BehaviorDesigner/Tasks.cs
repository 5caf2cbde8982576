// Stand-in for BehaviorDesigner.Runtime.Tasks: the task classes a behavior tree is made of, with a
// small runner (Sequence, Selector and a looping Decorator) driven by BehaviorTree's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
        public virtual void OnBehaviorComplete() { }
        public virtual void OnDrawGizmos() { }

        protected T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // Runner state.
        internal bool running;

        internal virtual void Init(Behavior owner)
        {
            gameObject = owner.gameObject;
            transform = owner.transform;
            OnAwake();
        }

        // Runs this task for one tick: OnStart when it begins, then its update; OnEnd when it ends.
        internal TaskStatus Tick()
        {
            if (!running)
            {
                running = true;
                BeginRun();
                OnStart();
            }
            TaskStatus status = Step();
            if (status != TaskStatus.Running)
            {
                running = false;
                OnEnd();
            }
            return status;
        }

        internal virtual void BeginRun() { }

        internal virtual TaskStatus Step() { return OnUpdate(); }

        // Ends this task (and its running children) without a result, as when the tree stops.
        internal virtual void Abort()
        {
            if (running)
            {
                running = false;
                OnEnd();
            }
        }

        internal virtual void Complete() { OnBehaviorComplete(); }

        // A fresh copy of this task (and its children) with its field values, not yet run.
        internal virtual Task Copy()
        {
            Task copy = (Task)MemberwiseClone();
            copy.running = false;
            return copy;
        }
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }

    public abstract class ParentTask : Task
    {
        protected List<Task> children = new List<Task>();
        internal int childIndex;

        public void AddChild(Task child) { children.Add(child); }

        // Asked before a child runs; a parent stops running children once it returns false.
        public virtual bool CanExecute() { return true; }

        internal override void BeginRun() { childIndex = 0; }

        internal override void Init(Behavior owner)
        {
            base.Init(owner);
            foreach (Task child in children)
                child.Init(owner);
        }

        internal override void Abort()
        {
            foreach (Task child in children)
                child.Abort();
            base.Abort();
        }

        internal override void Complete()
        {
            foreach (Task child in children)
                child.Complete();
            base.Complete();
        }

        internal override Task Copy()
        {
            ParentTask copy = (ParentTask)base.Copy();
            copy.children = children.ConvertAll(child => child.Copy());
            return copy;
        }
    }

    // One child, run again and again while CanExecute holds (at most once per tick); the result is
    // the child's last one, or Failure when it never ran.
    public class Decorator : ParentTask
    {
        TaskStatus lastChildStatus;

        internal override void BeginRun() { lastChildStatus = TaskStatus.Failure; }

        internal override TaskStatus Step()
        {
            if (children.Count == 0)
                return TaskStatus.Failure;
            Task child = children[0];
            if (!child.running && !CanExecute())
                return lastChildStatus;
            TaskStatus status = child.Tick();
            if (status != TaskStatus.Running)
                lastChildStatus = status;
            return TaskStatus.Running;
        }
    }

    public abstract class Composite : ParentTask
    {
        // The child result that ends the composite at once.
        protected abstract TaskStatus StopOn { get; }

        internal override TaskStatus Step()
        {
            while (childIndex < children.Count && CanExecute())
            {
                TaskStatus status = children[childIndex].Tick();
                if (status == TaskStatus.Running)
                    return TaskStatus.Running;
                if (status == StopOn)
                    return status;
                childIndex++;
            }
            return StopOn == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    // Runs its children in order until one fails.
    public class Sequence : Composite
    {
        protected override TaskStatus StopOn { get { return TaskStatus.Failure; } }
    }

    // Runs its children in order until one succeeds.
    public class Selector : Composite
    {
        protected override TaskStatus StopOn { get { return TaskStatus.Success; } }
    }

    // Editor attributes: descriptive only.
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { }
    }
}

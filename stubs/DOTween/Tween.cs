// Stand-in for DOTween (DG.Tweening): a small working tween engine. Each tween waits its delay,
// reads its start value when it starts, moves to the end value over its duration with the
// default ease (out-quad) as the engine stand-in's frames advance, then calls OnComplete and
// dies. Sequences run their appended tweens one after the other.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float delay;
        internal float duration;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal float position; // time run so far, delay included
        internal bool started;
        internal bool completed;
        internal bool killed;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenManager.Add(this);
        }

        public bool IsActive() { return !killed; }

        public void Kill()
        {
            if (killed) return;
            killed = true;
            TweenManager.Remove(this);
        }

        // Reads the start values the first time the tween runs after its delay.
        internal abstract void Begin();

        // Applies the position at the given fraction (0..1) of the duration.
        internal abstract void Apply(float fraction);

        internal float Length { get { return delay + duration; } }

        // Advances by dt seconds.
        internal void Step(float dt)
        {
            if (killed || completed) return;
            position += dt;
            if (position < delay) return;
            if (!started)
            {
                started = true;
                Begin();
            }
            float fraction = duration <= 0f ? 1f : Mathf.Clamp01((position - delay) / duration);
            Apply(fraction);
            if (fraction < 1f) return;

            completed = true;
            if (onComplete != null) onComplete();
            if (parent == null) Kill();
        }
    }

    public class Tweener : Tween
    {
        // Called when the tween starts: reads the start value and returns what sets the value
        // for an eased fraction.
        readonly System.Func<System.Action<float>> begin;
        readonly bool eased;
        System.Action<float> setter;

        internal Tweener(object target, float duration, System.Func<System.Action<float>> begin, bool eased = true)
            : base(target, duration)
        {
            this.begin = begin;
            this.eased = eased;
        }

        internal override void Begin() { setter = begin(); }

        internal override void Apply(float fraction)
        {
            // Default ease of the library: out-quad. Shakes run linear.
            setter(eased ? 1f - (1f - fraction) * (1f - fraction) : fraction);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(null, 0f) { }

        public Sequence Append(Tween t)
        {
            TweenManager.Remove(t);
            t.parent = this;
            children.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.Length;
            return this;
        }

        internal override void Begin() { }

        internal override void Apply(float fraction)
        {
            float time = fraction * duration;
            foreach (var child in children)
            {
                Tween t = child.Value;
                if (t.killed || t.completed || time < child.Key) continue;
                // Catch the child up to the sequence's time.
                t.Step(time - child.Key - t.position);
            }
        }
    }

    // Runs the live tweens once a frame from a hidden object that survives scene loads.
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Clear() { tweens.Clear(); }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed) t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        internal static void KillTarget(object target)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (Equals(t.target, target) || Equals(t.id, target)) t.Kill();
            }
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        void Update() { TweenManager.Update(); }

        // Gone with the world it ran in (the engine's reset): so are its tweens.
        void OnDestroy() { TweenManager.Clear(); }
    }
}

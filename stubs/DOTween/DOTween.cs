// Stand-in for DOTween (DG.Tweening): the DOTween entry points, the tween settings and the
// getter/setter delegates the game passes to DOTween.To.
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float start = getter();
                return f => setter(start + (endValue - start) * f);
            });
        }

        public static Sequence Sequence() { return new Sequence(); }

        // Kills the tweens whose target or id is the given object.
        public static void Kill(object targetOrId) { TweenManager.KillTarget(targetOrId); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // true: runs on unscaled time, so it plays while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }
}

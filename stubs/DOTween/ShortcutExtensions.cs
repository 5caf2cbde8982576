// Stand-in for DOTween (DG.Tweening): the DO* shortcuts the game calls on engine objects.
// Each reads its start value when the tween starts and writes the moved value back.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return f => target.localScale = Vector3.LerpUnclamped(start, endValue, f);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return f => target.localPosition = Vector3.LerpUnclamped(start, endValue, f);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.localPosition.x;
                return f =>
                {
                    Vector3 p = target.localPosition;
                    p.x = start + (endValue - start) * f;
                    target.localPosition = p;
                };
            });
        }

        // Shakes the local position around where it was when the shake started and puts it back
        // there at the end. About vibrato moves a second; each turns back on the last one give or
        // take randomness degrees; fadeOut shrinks them to nothing by the end.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                int steps = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
                var offsets = new Vector3[steps];
                float angle = Random.Range(0f, 360f);
                for (int i = 0; i < steps; i++)
                {
                    float size = strength * (fadeOut ? 1f - (float)i / steps : 1f);
                    offsets[i] = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0f) * size;
                    angle += 180f + Random.Range(-randomness, randomness);
                }
                return f =>
                {
                    Vector3 p = f >= 1f ? start : start + offsets[Mathf.Min(steps - 1, (int)(f * steps))];
                    if (snapping) p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
                    target.localPosition = p;
                };
            }, false);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Tweener t = target.transform.DOShakePosition(duration, strength, vibrato, randomness, false, fadeOut);
            t.target = target;
            return t;
        }

        // Kills every tween started on this target.
        public static void DOKill(this Component target)
        {
            TweenManager.KillTarget(target);
        }
    }
}

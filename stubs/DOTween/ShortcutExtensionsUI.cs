// Stand-in for DOTween (DG.Tweening): the DO* shortcuts the game calls on UI and text objects.
// Each reads its start value when the tween starts and writes the moved value back.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.alpha;
                return f => target.alpha = start + (endValue - start) * f;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return f =>
                {
                    Color c = target.color;
                    c.a = start + (endValue - start) * f;
                    target.color = c;
                };
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return f => target.color = new Color(
                    start.r + (endValue.r - start.r) * f,
                    start.g + (endValue.g - start.g) * f,
                    start.b + (endValue.b - start.b) * f,
                    start.a + (endValue.a - start.a) * f);
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.fillAmount;
                return f => target.fillAmount = start + (endValue - start) * f;
            });
        }

        // Types the new text over the old one from the left while the rest of the old one shrinks
        // away.
        public static Tweener DOText(this TMPro.TMP_Text target, string endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                string start = target.text ?? "";
                string end = endValue ?? "";
                return f =>
                {
                    int n = Mathf.Clamp(Mathf.RoundToInt(end.Length * f), 0, end.Length);
                    int keep = Mathf.Min(start.Length - n, Mathf.RoundToInt(start.Length * (1f - f)));
                    target.text = end.Substring(0, n) + (keep > 0 ? start.Substring(n, keep) : "");
                };
            });
        }
    }
}

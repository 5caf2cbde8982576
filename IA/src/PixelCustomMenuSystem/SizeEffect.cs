/*
 * Scales RectTransforms to target scales with DOTween, can preset a starting scale in Init, and
 * kills the tweens in End.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class SizeEffect : VisualEffect
    {
        [SerializeField]
        RectTransform[] rectTransform;

        /// <summary>
        /// Parallel to rectTransform: entry i is the localScale target for transform i.
        /// </summary>
        [SerializeField]
        Vector3[] finalSize;
        [SerializeField]
        Vector3?[] initSize;

        private List<Tweener> tweeners;

        /// <summary>
        /// Creates the tween list, so it must run before Start; a null initSize array or a null
        /// entry leaves that transform's scale untouched.
        /// </summary>
        public override void Init()
        {
            tweeners = new List<Tweener>();

            for (int i = 0; i < rectTransform.Length; i++)
            {
                if (initSize != null)
                {
                    if (initSize[i] != null)
                    {
                        rectTransform[i].localScale = (Vector3)initSize[i];
                    }
                }
            }
        }

        public override void Start()
        {
            for (int i = 0; i < rectTransform.Length; i++)
            {
                tweeners.Add(rectTransform[i].DOScale(finalSize[i], duration).SetDelay(startDelay).SetUpdate(true));
            }
        }

        public override void End()
        {
            tweeners.ForEach(t => t.Kill());
            tweeners.Clear();
        }
    }
}

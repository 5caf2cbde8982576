/*
 * Moves RectTransforms to target local positions with DOTween, can place them at a start position
 * in Init, and kills the tweens in End.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class TranslationEffect : VisualEffect
    {
        [SerializeField]
        RectTransform[] rectTransform;

        /// <summary>
        /// Parallel to rectTransform; the targets are local positions, to match DOLocalMove.
        /// </summary>
        [SerializeField]
        Vector3[] destinationPosition;
        [SerializeField]
        Vector3?[] initialPosition;

        private List<Tweener> tweeners;

        /// <summary>
        /// Must run before Start because it creates the tween list; a null initialPosition array or
        /// a null entry keeps the current position.
        /// </summary>
        public override void Init()
        {
            tweeners = new List<Tweener>();

            for (int i = 0; i < rectTransform.Length; i++)
            {
                if (initialPosition != null)
                {
                    if (initialPosition[i] != null)
                    {
                        rectTransform[i].localPosition = (Vector3)initialPosition[i];
                    }
                }
            }
        }

        public override void Start()
        {
            for (int i = 0; i < rectTransform.Length; i++)
            {
                tweeners.Add(rectTransform[i].DOLocalMove(destinationPosition[i], duration).SetDelay(startDelay).SetUpdate(true));
            }
        }

        /// <summary>
        /// Killing leaves each transform wherever its tween had reached; nothing snaps to the
        /// destination.
        /// </summary>
        public override void End()
        {
            tweeners.ForEach(t => t.Kill());
            tweeners.Clear();
        }
    }
}

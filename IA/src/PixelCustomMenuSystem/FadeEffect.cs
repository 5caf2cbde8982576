/*
 * Fades CanvasGroups to target alphas with DOTween, can preset their starting alpha in Init, and
 * kills the running fades in End.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class FadeEffect : VisualEffect
    {
        [SerializeField]
        CanvasGroup[] canvasGroup;

        /// <summary>
        /// Parallel to canvasGroup: entry i is the target alpha for group i.
        /// </summary>
        [SerializeField]
        float[] endValue;
        [SerializeField]
        float?[] initValue;

        private List<Tweener> tweeners;

        /// <summary>
        /// Also creates the tween list, so it must run before Start; a null initValue array or a
        /// null entry leaves that group's alpha as it is.
        /// </summary>
        public override void Init()
        {
            tweeners = new List<Tweener>();
            for (int i = 0; i < canvasGroup.Length; i++)
            {
                if (initValue != null)
                {
                    if (initValue[i] != null)
                    {
                        canvasGroup[i].alpha = (float)initValue[i];
                    }
                }
            }
        }

        public override void Start()
        {
            for (int i = 0; i < canvasGroup.Length; i++)
            {
                tweeners.Add(canvasGroup[i].DOFade(endValue[i], duration).SetDelay(startDelay).SetUpdate(true));
            }
        }

        public override void End()
        {
            tweeners.ForEach(t => t.Kill());
            tweeners.Clear();
        }
    }
}

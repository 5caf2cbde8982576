/*
 * Tweens Image and TextMeshPro colours to target colours with DOTween after the inherited delay,
 * and stops all running tweens in End.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class RecolorEffect : VisualEffect
    {
        /// <summary>
        /// Each colour array runs parallel to its element array; either element array may be null,
        /// in which case it is skipped.
        /// </summary>
        public Image[] elementImage;
        public Color[] newImageColor;
        public TextMeshProUGUI[] text;
        public Color[] newTextColor;

        private List<Tweener> tweeners;

        public override void Init()
        {
            tweeners = new List<Tweener>();
        }

        public override void Start()
        {
            if (elementImage != null)
            {
                for (int i = 0; i < elementImage.Length; i++)
                {
                    // SetUpdate(true) makes the tween ignore Time.timeScale, so it still plays
                    // while timeScale is 0.
                    tweeners.Add(elementImage[i].DOColor(newImageColor[i], duration).SetDelay(startDelay).SetUpdate(true));
                }
            }
            if (text != null)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    tweeners.Add(text[i].DOColor(newTextColor[i], duration).SetDelay(startDelay).SetUpdate(true));
                }
            }
        }

        public override void End()
        {
            tweeners.ForEach(t => t.Kill());
            tweeners.Clear();
        }
    }
}

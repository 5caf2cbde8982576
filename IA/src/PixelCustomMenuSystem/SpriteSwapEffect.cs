/*
 * Swaps Image sprites instantly in Start, tweens TextMeshPro text colours with DOTween, and kills
 * the colour tweens in End.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class SpriteSwapEffect : VisualEffect
    {
        public Image[] elementImage;
        public Sprite[] newSprites;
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
                    // Sprites change at once, with no delay or duration.
                    elementImage[i].sprite = newSprites[i];
                }
            }
            if (text != null)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    // This colour tween has no SetUpdate(true), so it runs on scaled time and
                    // stalls while Time.timeScale is 0.
                    tweeners.Add(text[i].DOColor(newTextColor[i], duration).SetDelay(startDelay));
                }
            }
        }

        /// <summary>
        /// Only the colour tweens are killed; the swapped sprites stay in place.
        /// </summary>
        public override void End()
        {
            tweeners.ForEach(t => t.Kill());
            tweeners.Clear();
        }
    }
}

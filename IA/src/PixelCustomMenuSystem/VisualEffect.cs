/*
 * Abstract base for the menu's visual effects: subclasses implement Init, Start and End and share
 * a start delay and a duration set in the inspector.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PixelCustomMenuSystem
{
    // This class is for our code, which other classes will extend.
    [Serializable]
    public abstract class VisualEffect : IVisualEffect
    {
        [HideIf("HideDelay"), SerializeField]
        protected float startDelay;
        [HideIf("HideDuration"), SerializeField]
        protected float duration;

        public abstract void Init();

        public abstract void Start();

        public abstract void End();

        #region HideMethods

        /// <summary>
        /// Odin HideIf predicates; the exact type comparison hides delay and duration only for
        /// EnableEffect and SpriteSwapEffect themselves, not for their subclasses.
        /// </summary>
        private bool HideDelay()
        {
            return GetType() == typeof(EnableEffect) || GetType() == typeof(SpriteSwapEffect);
        }

        private bool HideDuration()
        {
            return GetType() == typeof(EnableEffect) || GetType() == typeof(SpriteSwapEffect);
        }
        #endregion
    }
}

/*
 * Shows and hides a menu window. Awake initialises the window-level show and hide effects. Show
 * activates the window and its canvas, starts the show effects, switches every child
 * VisualElementView from hide to show, and cancels any pending hide. Hide does the reverse for the
 * effects, then starts a coroutine that deactivates the window and disables the canvas after
 * timeToHide seconds. The single coroutine field lets a later Show or Hide cancel the pending
 * deactivation.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Video;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace PixelCustomMenuSystem
{
    public class WindowView : SerializedMonoBehaviour
	{
        [TitleAttribute("On Show", null, TitleAlignments.Left, true, true)]
		[SerializeField] IVisualEffect[] visualElementsShow;

		[TitleAttribute("On Hide", null, TitleAlignments.Left, true, true)]
		[SerializeField] IVisualEffect[] visualElementsHide;

        [Space(10)]
        [SerializeField] VisualElementView[] visualElements;

		[SerializeField] float timeToHide;

		/// <summary>
		/// Handle to the pending DelayHide so that Show, a repeated Hide or OnDestroy can stop it.
		/// </summary>
		Coroutine coroutine;

		void Awake()
		{
			if(visualElementsShow != null)
			{
				for(int i = 0; i < visualElementsShow.Length; i++)
				{
					visualElementsShow[i].Init();
				}
			}

			if(visualElementsHide != null)
			{
				for(int i = 0; i < visualElementsHide.Length; i++)
				{
					visualElementsHide[i].Init();
				}
			}
		}

        public void Show(Canvas canvas, GameObject canvasGO)
        {
            this.gameObject.SetActive(true);
			canvas.enabled = true;
			canvasGO.SetActive(true);

			if(visualElementsShow != null)
			{
				for(int i = 0; i < visualElementsShow.Length; i++)
				{
					visualElementsShow[i].Start();
				}
			}
            
            for(int i = 0; i < visualElements.Length; i++)
            {
                visualElements[i].VisualEffectOnShow();
                visualElements[i].VisualEffectOnHide(false);
            }

            // Stopping here prevents an earlier Hide from deactivating the window after it has
            // been shown again within timeToHide.
            if(coroutine != null)
			{
				StopCoroutine(coroutine);
			}
        }

		public void Hide(Canvas canvas)
        {
			if(visualElementsHide != null)
			{
				for(int i = 0; i < visualElementsHide.Length; i++)
				{
					visualElementsHide[i].Start();
				}
			}
            
            for(int i = 0; i < visualElements.Length; i++)
            {
                visualElements[i].VisualEffectOnShow(false);
                visualElements[i].VisualEffectOnHide();
            }

			if(coroutine != null)
			{
				StopCoroutine(coroutine);
			}

			// Restarting the coroutine resets the timer. With timeToHide 0.5, Hide calls at 0 s
			// and 0.3 s deactivate the window at 0.8 s.
			coroutine = StartCoroutine(DelayHide(canvas));
		}

		IEnumerator DelayHide(Canvas canvas)
		{
			yield return new WaitForSeconds(timeToHide);
			this.gameObject.SetActive(false);
			// The null check runs after the wait. Only the Canvas component is disabled here; the
			// canvasGO activated in Show is left active.
			if(canvas != null)
			{
				canvas.enabled = false;
			}
		}

		void OnDestroy()
		{
			if(coroutine != null)
			{
				StopCoroutine(coroutine);
			}
		}
    }
}

/*
 * Shows the variant of a UI element that matches the current input platform, either by swapping
 * the sprite on one Image or by activating one GameObject out of a set. On enable it applies the
 * current platform at once and then subscribes to platform changes. On disable it unsubscribes, so
 * it reacts only while it is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PixelCustomMenuSystem
{
    public class ContextualElement : MonoBehaviour
    {
        private enum ContextualType
        {
            Image, GameObject
        }

        [SerializeField]
        private ContextualType contextualType;
        /// <summary>
        /// Indexed by platform value, in the order given by the info box.
        /// </summary>
        [SerializeField, ShowIf("GameobjectType"), InfoBox("PS4, Xbox, PC")]
        private GameObject[] gameObjects;
        [SerializeField, ShowIf("ImageType"), InfoBox("PS4, Xbox, PC")]
        private Sprite[] images;
        [SerializeField, ShowIf("ImageType")]
        private Image targetImage;
        /// <summary>
        /// Delegate cached once in Awake, so the same instance is subscribed on every OnEnable.
        /// </summary>
        private UnityAction<int> changeToPlatform;
        private List<EventAction<int>> subscribedEventsWithParameter;

        /// <summary>
        /// Odin ShowIf predicates that decide which arrays appear in the inspector.
        /// </summary>
        private bool GameobjectType()
        {
            return contextualType == ContextualType.GameObject;
        }

        private bool ImageType()
        {
            return contextualType == ContextualType.Image;
        }

        #region MonoBehaviours

        private void Awake()
        {
            changeToPlatform = ChangeToPlatform;
            subscribedEventsWithParameter = new List<EventAction<int>>();
        }

        private void OnEnable()
        {
            ChangeToPlatform((int)InputAction.platformType);
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, changeToPlatform, InputAction.changePlatformType);
        }

        private void OnDisable()
        {
            EventActionListHelper.UnsuscribeAndClear(subscribedEventsWithParameter);
        }


        #endregion

        #region Auxiliar methods

        private void ChangeToPlatform(int index)
        {
            // The bounds check reads the array for the active mode: gameObjects by default, or
            // images in Image mode.
            var arrayToCheck = gameObjects.Select(g => (System.Object)g).ToList();
            if (contextualType == ContextualType.Image)
            {
                arrayToCheck = images.Select(g => (System.Object)g).ToList();
            }

            // An index past the end or a null slot leaves the element as it is; for example, index
            // 2 with two entries gives Count 2 <= 2 and returns.
            if (arrayToCheck.Count <= index || arrayToCheck[index] == null)
            {
                return;
            }

            switch (contextualType)
            {
                case ContextualType.Image:
                    targetImage.sprite = images[index];
                    break;
                case ContextualType.GameObject:
                    // Every non-null object is switched off before the chosen one is switched on,
                    // so at most one stays active.
                    for (int i = 0; i < gameObjects.Length; i++)
                    {
                        if (gameObjects[i] != null)
                        {
                            gameObjects[i].SetActive(false);
                        }
                    }
                    gameObjects[index].SetActive(true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }



        #endregion
    }
}

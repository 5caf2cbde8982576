/*
 * Builds and drives a scrollable grid of profile frames the player can pick from. PreloadInfo
 * creates one element for each frame sprite. It fills two parallel arrays of loaders and visual
 * controllers that Show and UpdateInfo later index by the same position, so it must run before
 * Show. Show loads each element's sprite and state, binds hover and press handlers, and lights a
 * breadcrumb on owned frames that are not yet in the visited list. Hovering marks a frame as
 * visited and scrolls the grid to its row. Pressing an available frame stores it as the selection
 * and saves.
 */
using PixelCustomMenuSystem;
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ProfileFrameWindow : GenericWindowController
    {
        #region Inspector

        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private GameObject frameElement;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private Transform elementsParent;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private ProfileInfoScriptable profileAssetsContainer;
        /// <summary>
        /// Raised by DelayRecalculate and cleared by the next LateUpdate, which then refreshes the
        /// navigable elements once.
        /// </summary>
        bool exitRecalculate = false;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private Scrollbar scroll;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)]
        private int elementsPerRow;

        [SerializeField]
        private PanelWindowController profileTabWindow;

        #endregion

        #region Constants

        /// <summary>
        /// Scrollbar value that Show resets to; SetScroll also uses it for the top rows.
        /// </summary>
        private const int scrollFixedRange = 1;

        #endregion

        #region Variables

        private Coroutine scrollCoroutine;
        private ElementLoader[] elementsLoaders;
        private VisualElementController[] elementsVisualControllers;
        /// <summary>
        /// Loader of the chosen frame. UpdateInfo sets it from the saved FrameSelected index, and
        /// SelectElement swaps it, so it must be set before any press.
        /// </summary>
        private ElementLoader selectedLoader;
        #endregion

        #region Show/Hide Methods
        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            UpdateInfo();
            scroll.value = scrollFixedRange;
            // When no navigable elements are known yet, the refresh is put off by 0.1 seconds,
            // through DelayRecalculate and then LateUpdate.
            if (navigableElements.Length == 0)
            {
                Invoke("DelayRecalculate", 0.1f);
            }

            for (int i = 0; i < elementsVisualControllers.Length; i++)
            {
                // The loop variable is copied because a lambda that captured i itself would see
                // its final value when the event fires.
                int j = i;
                subscribedEvents.AddAndBindToAction(() => OnHoverElement(j), elementsVisualControllers[j].onHoverEvent);
                // Every breadcrumb is turned off first, so only frames the loop below finds
                // unvisited end up lit.
                elementsVisualControllers[i].ChangeBreadcrumbState(false);
            }
            foreach(string itemId in SaveDataManager.Data.GetItemsByCatalogName("Frame"))
            {
                bool breadCrump = true;
                // An owned frame keeps its breadcrumb unless a visited entry exists with catalog
                // "Frame" and the same id.
                foreach (CatalogitemBreadcrump visitedItem in SaveDataManager.Data.visitedItems)
                {
                    if (visitedItem.CatalogVersion != "Frame") continue;
                    if (visitedItem.ItemId == itemId)
                    {
                        breadCrump = false;
                        break;
                    }
                }
                if (breadCrump)
                {
                    elementsVisualControllers[SaveDataManager.Data.GetIndexFromItemID(itemId, "Frame")].ChangeBreadcrumbState(true);
                }
            }
        }
        public override void PreloadInfo()
        {
            // Both arrays are sized to the sprite count, so index i refers to the same created
            // element in each.
            elementsLoaders = new ElementLoader[profileAssetsContainer.FrameSprites.Length];
            elementsVisualControllers = new VisualElementController[profileAssetsContainer.FrameSprites.Length];

            for (int i = 0; i < profileAssetsContainer.FrameSprites.Length; i++)
            {
                GameObject go = Instantiate(frameElement, Vector3.zero, Quaternion.identity, elementsParent);
                // Instantiate places the copy at the world origin, so its local position and scale
                // are reset to sit inside the parent.
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                elementsLoaders[i] = go.GetComponent<ElementLoader>();
                elementsVisualControllers[i] = go.GetComponent<VisualElementController>();
            }
        }
        #endregion

        #region Private Methods

        void UpdateInfo()
        {
            List<string> itemsClient = SaveDataManager.Data.GetItemsByCatalogName("Frame");

            for (int i = 0; i < profileAssetsContainer.FrameSprites.Length; i++)
            {
                ElementLoader loader = elementsLoaders[i];

                bool isInInventory = false;
                bool isThisAssetSelected = false;

                // Index 0 is never flagged, so the first frame always loads as available and
                // pressable. For other indices the id is "frame" plus the index padded to three
                // digits; for example, 7 gives "frame007". The flag passed as isInInventory is set
                // when that id is absent from the player's Frame items.
                if (i != 0)
                {
                    string index = i.ToString("D3");
                    if (!itemsClient.Contains("frame" + index))
                    {
                        isInInventory = true;
                    }
                }

                if (SaveDataManager.Data.ProfileInfo.FrameSelected == i)
                {
                    selectedLoader = loader;
                    isThisAssetSelected = true;
                }

                loader.LoadElement(profileAssetsContainer.FrameSprites[i], isInInventory, isThisAssetSelected);

                VisualElementController visualElementController = elementsVisualControllers[i];
                // Row of this element: with 4 per row, index 9 is row 2. Hovering the element asks
                // SetScroll to bring that row into view.
                int tempVarForScroll = i / elementsPerRow;
                subscribedEvents.AddAndBindToAction(
                    () => SetScroll(tempVarForScroll), 
                    visualElementController.onHoverEvent
                );

                // A press handler is bound only when the flag passed as isInInventory is false, so
                // flagged frames react to hover but not to press.
                if (!isInInventory)
                {
                    int tempVar = i;
                    subscribedEvents.AddAndBindToAction(
                        () => SelectElement(tempVar, loader), 
                        visualElementController.onPressEvent
                    );
                }

            }
        }

        private void DelayRecalculate()
        {
            exitRecalculate = true;
        }

        void LateUpdate()
        {
            if(exitRecalculate == true)
            {
                exitRecalculate = false;

                // After the search, each found element is set to Show and then Normal, and
                // firstElement gets focus if it exists.
                SearchElements();

                for(int i = 0; i < allEllements.Length; i++)
                {
                    if(allEllements[i] != null)
                    {
                        allEllements[i].ChangeState(VisualElementController.States.Show);
                        allEllements[i].ChangeState(VisualElementController.States.Normal);
                    }
                }
                if(firstElement != null)
                {
                    AssignNewCurrentElement(firstElement);
                }
            }
        }

        private void OnHoverElement(int index)
        {
            // Obtener el ID del elemento actual
            string itemId = SaveDataManager.Data.GetItemIDFromIndex(index, "Frame", -1);

            // Frames whose id is not in the inventory are skipped, so hovering them leaves the
            // visited list unchanged.
            if (!SaveDataManager.Data.IsInInventory("Frame", itemId))
                return;

            CatalogitemBreadcrump itemBreadcrump = new CatalogitemBreadcrump(itemId, "Frame");
            foreach (string itemIdClient in SaveDataManager.Data.GetItemsByCatalogName("Frame"))
            {
                if (itemId == itemIdClient)
                {
                    // Contains compares against a newly built entry, so a match depends on how
                    // CatalogitemBreadcrump defines equality. An already visited frame exits here
                    // without saving.
                    if (SaveDataManager.Data.visitedItems.Contains(itemBreadcrump))
                        break;
                    else
                        SaveDataManager.Data.visitedItems.Add(itemBreadcrump);

                    SaveDataManager.Save();

                    // Cambiamos el estado del gameObject de ver la pestaña
                    elementsVisualControllers[index].ChangeBreadcrumbState(false);

                    // Once no Frame items remain to visit, the breadcrumb on the profile tab at
                    // index 2 is cleared as well.
                    if (!SaveDataManager.Data.HasThisCatalogItemsToVisit("Frame"))
                    {
                        profileTabWindow.GetTabs()[2].ChangeBreadcrumbState(false);
                    }

                    break;
                }
            }
        }

        private void SelectElement(int index, ElementLoader newLoader)
        {
            // The old selection is cleared before the new one is marked. Then the index is saved
            // and onChangeAvatarOrFrame is raised through InvokeIfNotNull.
            selectedLoader.ChangeSelected(false);
            selectedLoader = newLoader;
            selectedLoader.ChangeSelected(true);

            SaveDataManager.Data.ProfileInfo.FrameSelected = index;
            SaveDataManager.Save();
            UnityEventHelper.InvokeIfNotNull(WindowAction.onChangeAvatarOrFrame);
        }

        private void SetScroll(int param)
        {
            // Skipped when the scrollbar is missing or inactive, or when MouseInput reports that
            // the mouse is moving.
            if (scroll == null || !scroll.gameObject.activeSelf || MouseInput.MouseIsMoving())
                return;

            // The target is one row above the hovered row. Rows 0 and 1 give 1, and values fall
            // toward 0 further down. With 20 elements at 4 per row, maxRows is 5. Row 2 gives 1 -
            // 1/3 ≈ 0.667, while row 4 reaches the last branch and gives 0.001. When maxRows is 2
            // or less, the middle branch cannot match, so there is no division by zero.
            int maxRows = (navigableElements.Length / elementsPerRow);
            float desiredScrollValue = param - 1;
            float value;

            if (desiredScrollValue < 0)
            {
                value = 1f;
            }
            else if (desiredScrollValue < maxRows - 2)
            {
                value = (desiredScrollValue) / (maxRows - 2);
                value = 1 - value;
            }
            else
            {
                value = 0.001f;
            }

            // Any running scroll is stopped so two coroutines never fight over the scrollbar
            // value.
            if (scrollCoroutine != null)
                StopCoroutine(scrollCoroutine);

            scrollCoroutine = StartCoroutine(SmoothScroll(value, 0.3f, scroll));
        }

        static IEnumerator SmoothScroll(float aValue, float aTime, Scrollbar scroll)
        {
            float scrollPos = scroll.value;
            // t grows by frame time divided by aTime, so the move takes about 0.3 seconds as
            // called. The value is set exactly at the end because the loop stops before t reaches
            // 1.
            for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
            {
                float newPos = Mathf.Lerp(scrollPos, aValue, t);
                scroll.value = newPos;
                yield return null;
            }
            scroll.value = aValue;
        }
        #endregion
    }
}

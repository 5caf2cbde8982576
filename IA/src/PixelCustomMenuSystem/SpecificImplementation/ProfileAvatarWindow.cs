/*
 * Builds and runs the avatar picker of the profile window. PreloadInfo clones one element per
 * sprite in profileAssetsContainer.AvatarSprites into two parallel arrays indexed by sprite index.
 * Show then loads each element through UpdateInfo, binds hover handlers, and lights a breadcrumb
 * on every Avatar catalog item not yet in visitedItems. Hovering an element marks it visited and
 * saves, and when the mouse is still it also scrolls the grid toward the hovered row. Pressing a
 * bound element stores its index as the selected avatar. When the navigable list is still empty at
 * Show, a delayed flag makes LateUpdate rebuild it once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ProfileAvatarWindow : GenericWindowController
    {
        [Space(10)]
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] GameObject avatarElement;
        [Space(10)]
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] Transform elementsParent;
        [Space(10)]
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] ProfileInfoScriptable profileAssetsContainer;
        [Space(10)]
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] Scrollbar scroll;
        [Space(10)]
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField] int elementsPerRow;
        [SerializeField] PanelWindowController profileTabWindow;

        private bool exitRecalculate = false;

        /// <summary>
        /// Subtracted from the hovered row before SetScroll maps it to a bar value, so the first
        /// two rows both keep the bar at 1.0.
        /// </summary>
        private const int scrollFixedRange = 1;
        private Coroutine scrollCoroutine = null;

        private ElementLoader[] elementsLoaders;
        private VisualElementController[] elementsVisualControllers;
        private ElementLoader selectedLoader;


        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            // UpdateInfo indexes the arrays built by PreloadInfo, so PreloadInfo must have run
            // before the first Show.
            UpdateInfo();

            scroll.value = 1;

            // With no navigable elements yet, the rebuild waits 0.1 seconds through
            // DelayRecalculate and then happens in LateUpdate.
            if (navigableElements.Length == 0)
            {
                Invoke("DelayRecalculate", 0.1f);
            }

            for (int i = 0; i < elementsVisualControllers.Length; i++)
            {
                int tempVar = i;

                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnHoverElement(tempVar),
                                                                           elementsVisualControllers[tempVar].onHoverEvent);

                // Every breadcrumb is cleared first. The loop below switches back on only the ones
                // for unvisited Avatar items.
                elementsVisualControllers[i].ChangeBreadcrumbState(false);
            }

            List<string> itemsIds = SaveDataManager.Data.GetItemsByCatalogName("Avatar");
            for (int i = 0; i < itemsIds.Count; i++)
            {
                // An item counts as visited only if visitedItems has an entry with CatalogVersion
                // "Avatar" and the same ItemId. Entries from other catalogs are skipped.
                bool toVisit = true;
                foreach (CatalogitemBreadcrump item in SaveDataManager.Data.visitedItems)
                {
                    if (item.CatalogVersion != "Avatar")
                    {
                        continue;
                    }

                    if (item.ItemId == itemsIds[i])
                    {
                        toVisit = false;
                        break;
                    }
                }

                if (toVisit)
                {
                    int itemIndex = SaveDataManager.Data.GetIndexFromItemID(itemsIds[i], "Avatar");
                    elementsVisualControllers[itemIndex].ChangeBreadcrumbState(true);
                }
            }

        }

        public override void PreloadInfo()
        {
            // Both arrays are sized to the sprite count and filled in step, so index i in either
            // refers to the same clone and the same sprite.
            elementsLoaders = new ElementLoader[profileAssetsContainer.AvatarSprites.Length];
            elementsVisualControllers = new VisualElementController[profileAssetsContainer.AvatarSprites.Length];

            for (int i = 0; i < profileAssetsContainer.AvatarSprites.Length; ++i)
            {
                GameObject avatarClone = Instantiate(avatarElement, Vector3.zero, Quaternion.identity, elementsParent);
                // Instantiate with a parent places the clone at the world origin. Resetting the
                // local position and scale puts it at the parent's origin at unit scale.
                avatarClone.transform.localPosition = Vector3.zero;
                avatarClone.transform.localScale = Vector3.one;

                elementsLoaders[i] = avatarClone.GetComponent<ElementLoader>();
                elementsVisualControllers[i] = avatarClone.GetComponent<VisualElementController>();
            }
        }

        private void UpdateInfo()
        {
            var ownedAvatars = SaveDataManager.Data.GetItemsByCatalogName("Avatar");

            for (int i = 0; i < profileAssetsContainer.AvatarSprites.Length; ++i)
            {
                ElementLoader loader = elementsLoaders[i];
                bool isOwned = false;
                bool isSelected = false;

                // if it's the default avatar always show it
                if (i != 0)
                {
                    // D3 pads to three digits, so sprite 7 is looked up as "avatar007". Sprite 0
                    // skips the lookup entirely.
                    string itemNumber = i.ToString("D3");
                    if (!ownedAvatars.Contains("avatar" + itemNumber))
                    {
                        isOwned = true;
                    }
                }

                // Remembers the loader matching the saved AvatarSelected, so that SelectElement
                // can later clear its selected mark.
                if (SaveDataManager.Data.ProfileInfo.AvatarSelected == i)
                {
                    selectedLoader = loader;
                    isSelected = true;
                }

                loader.LoadElement(profileAssetsContainer.AvatarSprites[i], isOwned, isSelected);

                VisualElementController controller = elementsVisualControllers[i];

                // Integer division gives the row: with elementsPerRow 4, element 9 is in row 2.
                int tempVarForScroll = i / elementsPerRow;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => SetScroll(tempVarForScroll),
                                                                           controller.onHoverEvent);

                // The press handler is bound only while isOwned stays false, which always holds
                // for index 0.
                if (!isOwned)
                {
                    int tempVar = i;
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => SelectElement(tempVar, loader),
                                                                               controller.onPressEvent);
                }
            }
        }

        private void DelayRecalculate()
        {
            exitRecalculate = true;
        }

        /// <summary>
        /// Performs the deferred rebuild once, clearing the flag first. It searches the navigable
        /// elements again and sets each non-null element to Show and then Normal. It then moves
        /// focus to firstElement when there is one.
        /// </summary>
        void LateUpdate()
        {
            if (!exitRecalculate)
                return;

            exitRecalculate = false;

            SearchElements();

            for (int i = 0; i < allEllements.Length; i++)
            {
                if (allEllements[i] != null)
                {
                    allEllements[i].ChangeState(VisualElementController.States.Show);
                    allEllements[i].ChangeState(VisualElementController.States.Normal);
                }
            }

            if (firstElement != null)
                AssignNewCurrentElement(firstElement);
        }

        /// <summary>
        /// Marks a hovered avatar as visited, at most once. The avatar must be in the inventory and
        /// among the Avatar catalog ids. The save and the element's breadcrumb are updated
        /// together. Once no Avatar item is left to visit, the breadcrumb on profile tab 1 is
        /// cleared as well.
        /// </summary>
        private void OnHoverElement(int index)
        {
            var item = SaveDataManager.Data.GetItemIDFromIndex(index, "Avatar");

            if (!SaveDataManager.Data.IsInInventory("Avatar", item))
            {
                return;
            }
            CatalogitemBreadcrump catalogitem = new CatalogitemBreadcrump(item, "Avatar");

            

            var itemsIds = SaveDataManager.Data.GetItemsByCatalogName("Avatar");

            foreach (string id in itemsIds)
            {
                if (item == id)
                {
                    if (SaveDataManager.Data.visitedItems.Contains(catalogitem)) break;

                    SaveDataManager.Data.visitedItems.Add(catalogitem);

                    SaveDataManager.Save();

                    elementsVisualControllers[index].ChangeBreadcrumbState(false);

                    if (!SaveDataManager.Data.HasThisCatalogItemsToVisit("Avatar"))
                        profileTabWindow.GetTabs()[1].ChangeBreadcrumbState(false);


                    break;

                }
            }
        }

        /// <summary>
        /// Moves the selected mark from the current loader to the pressed one, saves the index,
        /// then raises onChangeAvatarOrFrame.
        /// </summary>
        private void SelectElement(int index, ElementLoader newLoader)
        {
            selectedLoader.ChangeSelected(false);

            selectedLoader = newLoader;
            selectedLoader.ChangeSelected(true);

            SaveDataManager.Data.ProfileInfo.AvatarSelected = index;
            SaveDataManager.Save();

            UnityEventHelper.InvokeIfNotNull(WindowAction.onChangeAvatarOrFrame);
        }

        /// <summary>
        /// Skips while the mouse moves. Example: 24 navigable elements at 4 per row give 6 rows.
        /// Row 3 gives rowIndex 2, and 2 / (6 - 2) = 0.5, so the bar goes to 0.5. Rows 0 and 1 give
        /// 1.0, and rows from 5 on give 0.001. With 2 rows or fewer the middle branch cannot be
        /// taken, so it never divides by zero. Integer division drops a partial last row from
        /// rowsCount.
        /// </summary>
        private void SetScroll(int param)
        {
            if (scroll == null || !scroll.gameObject.activeSelf || MouseInput.MouseIsMoving())
                return;

            int rowsCount = navigableElements.Length / elementsPerRow;

            float rowIndex = param - scrollFixedRange;
            float scrollPosition;

            if (rowIndex < 0)
            {
                scrollPosition = 1.0f;
            }
            else if (rowIndex < rowsCount - 2)
            {
                scrollPosition = rowIndex / (rowsCount - 2);
                scrollPosition = 1.0f - scrollPosition;
            }
            else
            {
                scrollPosition = 0.001f;
            }

            // Stops any running animation so that two lerps never write the bar at once.
            if (scrollCoroutine != null)
                StopCoroutine(scrollCoroutine);

            scrollCoroutine = StartCoroutine(SmoothScroll(scrollPosition, 0.3f, scroll));
        }

        private static IEnumerator SmoothScroll(float aValue, float aTime, Scrollbar scroll)
        {
            float scrollPos = scroll.value;

            // t grows by frame time over aTime, so the move takes about aTime seconds. The loop
            // stops short of the target, so the final assignment sets it exactly.
            for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
            {
                float newPos = Mathf.Lerp(scrollPos, aValue, t);
                scroll.value = newPos;
                yield return null;
            }

            scroll.value = aValue;
        }
    }
}

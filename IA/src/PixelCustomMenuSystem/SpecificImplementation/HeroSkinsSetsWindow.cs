/*
 * Lists the skin sets for one piece of the current hero, equips owned sets, buys locked ones, and
 * keeps the "not yet visited" breadcrumbs in line with the save data. Show stores the piece
 * number, binds the back and hover handlers, and subscribes to the server sync events that Hide
 * removes again; ShowCorrespondingElements then fills the slots. A purchase runs through
 * ChecksBuy, the check callbacks, a confirm popup, Buy and BuyCallback, and ends in SyncReturn,
 * which unlocks the slot and binds Equip to it. The buying fields carry that one purchase across
 * these callbacks.
 */
using I2.Loc;
using PixelCustomMenuSystem;
using Sirenix.OdinInspector;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroSkinsSetsWindow : GenericWindowController
    {
        private const string skinsPath = "HeroSkins/";

        /// <summary>
        /// Slots share an index with sets: set i is drawn in pieces[i] and pressed through
        /// visualElements[i], so both arrays need at least as many entries as the largest set index
        /// shown.
        /// </summary>
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private MenuSpawnedElement[] pieces;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private VisualElementController[] visualElements;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private GenericWindowController piecesWindow;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private VisualElementController parentBackButton;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private GameObject showPriceGameObject;
        [SerializeField, BoxGroup("Class Parameters"), Space(10)] private TextMeshProUGUI priceText;
        [SerializeField] private PanelWindowController heroTabWindow;

        /// <summary>
        /// Guards Hide and Back so that repeated calls after the window has closed do nothing.
        /// </summary>
        private bool showing = false;
        private int selectedPieceNumber;

        /// <summary>
        /// buying is set when the server purchase is sent and read in SyncReturn; buySuccess holds
        /// the result that BuyCallback recorded.
        /// </summary>
        private bool buying;
        private bool buySuccess;
        /// <summary>
        /// State of the purchase in progress, filled by ChecksBuy and cleared by EndBuy.
        /// </summary>
        private MenuSpawnedElement buyingMenuSpawnedElement;
        private VisualElementController buyingPiece;
        private string buyingPieceName;
        private int buyingIndex;

        private MenuSpawnedElement selectedItem;

        public void Show(UIManager uiManager, int pieceNumber)
        {
            showing = true;
            selectedPieceNumber = pieceNumber;

            base.Show(uiManager);

            // A hero change closes this window the same way the back action does.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, Back, WindowAction.onChangeHeroAtHeroWindow);

            // The parent window's back button is disabled and hidden while this window is open;
            // Hide restores it.
            parentBackButton.ChangeState(VisualElementController.States.Disabled);
            parentBackButton.gameObject.SetActive(false);

            // These sync events complete a purchase, so they are removed in Hide to keep a closed
            // window from reacting.
            SaveDataManager.Server.OnSyncSuccessEvent += SyncReturn;
            SaveDataManager.Server.OnSyncErrorEvent += SyncError;

            ShowCorrespondingElements();

            for (int i = 0; i < visualElements.Length; i++)
            {
                // The loop variable is copied so each lambda keeps its own index instead of the
                // value i holds after the loop.
                int temp = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnHoverElement(temp), visualElements[i].onHoverEvent);
            }
        }

        public override void Hide(bool disableCanvas = true)
        {
            // Returning early keeps a second Hide from unsubscribing twice and from re-enabling
            // the parent back button again.
            if (!showing) return;
            showing = false;

            // Cleared so that the next Show does not try to deselect an element left over from
            // this showing.
            selectedItem = null;

            SaveDataManager.Server.OnSyncSuccessEvent -= SyncReturn;
            SaveDataManager.Server.OnSyncErrorEvent -= SyncError;

            base.Hide(disableCanvas);

            parentBackButton.ChangeState(VisualElementController.States.Normal);
            parentBackButton.gameObject.SetActive(true);
        }

        protected override void Back()
        {
            if (blockedWindow) return;
            if (!showing) return;

            // Back leads to the pieces window, the level above this one.
            Hide();
            piecesWindow.Show(uiManager);
        }

        private void OnHoverElement(int index)
        {
            // Only skins already in the inventory are marked visited on hover; locked ones keep
            // their breadcrumb.
            string itemID = SaveDataManager.Data.GetItemIDFromIndex(index, "Skin", selectedPieceNumber);
            if (!SaveDataManager.Data.IsInInventory("Skin", itemID)) return;

            var itemBreadcrump = new CatalogitemBreadcrump(itemID, "Skin");
            foreach (var itemSkinName in SaveDataManager.Data.GetItemsByCatalogName("Skin"))
            {
                if (itemID == itemSkinName)
                {
                    // An already visited item leaves the state unchanged, so the save happens only
                    // on the first hover.
                    if (SaveDataManager.Data.visitedItems.Contains(itemBreadcrump)) break;

                    SaveDataManager.Data.visitedItems.Add(itemBreadcrump);
                    SaveDataManager.Save();

                    visualElements[index].ChangeBreadcrumbState(false);
                    // Once no skin is left to visit, the breadcrumb on tab 3 of the hero tab
                    // window is cleared too; HeroTabWindow sets that same tab.
                    if (!SaveDataManager.Data.HasThisCatalogItemsToVisit("Skin")) heroTabWindow.GetTabs()[3].ChangeBreadcrumbState(false);

                    break;
                }
            }
        }

        private void ShowCorrespondingElements()
        {
            // Every slot is hidden first, and only slots filled below are shown again, so skipped
            // sets stay hidden.
            for (int i = 0; i < pieces.Length; i++)
                pieces[i].gameObject.SetActive(false);

            var playFabItemNames = SaveDataManager.Data.GetItemsByCatalogName("Skin");
            HeroSkinning currentHeroSkinning = Menu3DHeroWindow.GetCurrentHeroSkinning();

            int setsCount = currentHeroSkinning.Pieces[selectedPieceNumber].Sets.Count;
            for (int i = 0; i < setsCount; i++)
            {
                // Sets 3 and 5 are always skipped, as is any set without a sprite.
                if (i == 3 || i == 5) continue;

                if (currentHeroSkinning.Pieces[selectedPieceNumber].Sets[i].SetSprite == null)
                {
                    continue;
                }

                string heroName = HeroNames.GetHeroByIndex(HeroPanelWindowController.GetCurrentHeroIndex()).ToString();
                // The item ID is hero name, piece type, "Piece" and the set index padded to three
                // digits, so set 7 ends in "Piece007".
                string pieceName = heroName + currentHeroSkinning.Pieces[selectedPieceNumber].type + "Piece" + i.ToString("D3");

                // Set 0 is always treated as owned; other sets count as owned when their item ID
                // is in the skin item list.
                if (playFabItemNames.Contains(pieceName) || i == 0)
                {
                    pieces[i].InitValues(currentHeroSkinning.Pieces[selectedPieceNumber].Sets[i].SetSprite, 
                        ScriptLocalization.Get(skinsPath + currentHeroSkinning.HeroSetNames[i]), false, false);
                    int temp = i;
                    MenuSpawnedElement tempMenuElement = pieces[i];
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => Equip(currentHeroSkinning, temp, heroName, tempMenuElement), visualElements[i].onPressEvent);
                }
                else
                {
                    pieces[i].InitValues(currentHeroSkinning.Pieces[selectedPieceNumber].Sets[i].SetSprite, 
                        ScriptLocalization.Chest.Buy, true, false);
                    VisualElementController tempVisualElement = visualElements[i];
                    MenuSpawnedElement tempMenuElement = pieces[i];
                    int temp = i;
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => ChecksBuy(tempVisualElement, tempMenuElement, pieceName, temp), visualElements[i].onPressEvent);
                }

                // The set recorded in the save data for this piece type starts highlighted.
                if (IsSelectedPiece(currentHeroSkinning.Pieces[selectedPieceNumber].type, i, heroName)) ChangeSelectedItem(pieces[i]);
                // The price display shows set 1's catalog price under the "DI" key, read whenever
                // set 1 is listed.
                if (i == 1) ShowPrice(true, CatalogHelper.GetItemByID("Skin", pieceName).VirtualCurrencyPrices["DI"].ToString());

                pieces[i].gameObject.SetActive(true);
            }

            // All breadcrumbs are cleared first, then lit again only for unvisited items of this
            // piece type.
            foreach (VisualElementController visualElement in visualElements)
                visualElement.ChangeBreadcrumbState(false);

            foreach (var pieceName in SaveDataManager.Data.GetItemsByCatalogName("Skin"))
            {
                var notVisited = true;
                foreach (var item in SaveDataManager.Data.visitedItems)
                {
                    if (item.CatalogVersion != "Skin") continue;
                    if (item.ItemId == pieceName)
                    {
                        notVisited = false;
                        break;
                    }
                }

                // The piece number is cast to SkinType, and that type's name must appear in the
                // item ID for the item to count here.
                var part = ((HeroSkinning.SkinType)selectedPieceNumber).ToString(); 
                if (!pieceName.Contains(part)) continue;

                if (notVisited)
                {
                    // An index of -1 means no slot matches, and the item is skipped.
                    var index = SaveDataManager.Data.GetIndexFromItemID(pieceName, "SkinSet");
                    if (index != -1)
                    {
                        visualElements[index].ChangeBreadcrumbState(true);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the same save-data fields that Equip writes, so the two switches must stay in
        /// step; an unlisted type throws.
        /// </summary>
        private bool IsSelectedPiece(HeroSkinning.SkinType type, int index, string heroName)
        {
            switch (type)
            {
                case HeroSkinning.SkinType.Head:
                    return SaveDataManager.Data.Players[0][heroName].Skins.HeadPiece == index;
                case HeroSkinning.SkinType.Chest:
                    return SaveDataManager.Data.Players[0][heroName].Skins.ChestPiece == index;
                case HeroSkinning.SkinType.Arms:
                    return SaveDataManager.Data.Players[0][heroName].Skins.ArmsPiece == index;
                case HeroSkinning.SkinType.Legs:
                    return SaveDataManager.Data.Players[0][heroName].Skins.LegPiece == index;
                case HeroSkinning.SkinType.Item:
                    return SaveDataManager.Data.Players[0][heroName].Skins.ItemPiece == index;
                case HeroSkinning.SkinType.Body:
                    return SaveDataManager.Data.Players[0][heroName].Skins.BodyPiece == index;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Updates the live HeroSkinning first, then writes the set index into the save-data field
        /// for this piece type and saves.
        /// </summary>
        private void Equip(HeroSkinning heroSkinning, int index, string heroName, MenuSpawnedElement newItem)
        {
            ChangeSelectedItem(newItem);

            heroSkinning.SetPiece(heroSkinning.Pieces[selectedPieceNumber].type, index);
            switch (heroSkinning.Pieces[selectedPieceNumber].type)
            {
                case HeroSkinning.SkinType.Head:
                    SaveDataManager.Data.Players[0][heroName].Skins.HeadPiece = index;
                    break;
                case HeroSkinning.SkinType.Chest:
                    SaveDataManager.Data.Players[0][heroName].Skins.ChestPiece = index;
                    break;
                case HeroSkinning.SkinType.Arms:
                    SaveDataManager.Data.Players[0][heroName].Skins.ArmsPiece = index;
                    break;
                case HeroSkinning.SkinType.Legs:
                    SaveDataManager.Data.Players[0][heroName].Skins.LegPiece = index;
                    break;
                case HeroSkinning.SkinType.Item:
                    SaveDataManager.Data.Players[0][heroName].Skins.ItemPiece = index;
                    break;
                case HeroSkinning.SkinType.Body:
                    SaveDataManager.Data.Players[0][heroName].Skins.BodyPiece = index;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            SaveDataManager.Save();
        }

        private void ShowPrice(bool show, string price = "")
        {
            showPriceGameObject.SetActive(show);
            if (show) priceText.text = price;
        }

        /// <summary>
        /// Only a locked slot starts a purchase; the window is blocked and the slot shows loading
        /// until EndBuy runs.
        /// </summary>
        private void ChecksBuy(VisualElementController visualPiece, MenuSpawnedElement spawnedElement, string pieceName, int index)
        {
            if (!spawnedElement.IsLocked()) return;

            WindowAction.onBlockWindow?.Invoke(true);
            buyingIndex = index;
            buyingPiece = visualPiece;
            buyingPieceName = pieceName;
            buyingMenuSpawnedElement = spawnedElement;
            buyingPiece.ChangeState(VisualElementController.States.Loading);

            // The handlers are added on each attempt and removed in both callbacks, so each
            // attempt gets exactly one callback.
            WoRTools.allChecksOk += ChecksBuyOK;
            WoRTools.chechFail += ChecksBuyError;
            WoRTools.AllChecks(new bool[]
                {
                    true,
                    true,
                    true,
                    true,
                    false
                },
                false
            );
        }

        private void ChecksBuyError(int error)
        {
            WoRTools.allChecksOk -= ChecksBuyOK;
            WoRTools.chechFail -= ChecksBuyError;

            // Error 1 offers a reconnect that loads the "InitReduced" scene, and cancelling ends
            // the purchase; any other error ends it at once.
            if (error == 1)
            {
                GameAction.onEnableDisplayPopup?.Invoke(new PopupManager.DisplayInfo(
                    ScriptLocalization.Popups.TryReconect,
                    ScriptLocalization.UIButtons.GeneralAccept,
                    ScriptLocalization.UIButtons.GeneralCancel,
                    () => { SceneManager.LoadScene("InitReduced"); },
                    EndBuy));
            }
            else
                EndBuy();
        }

        private void ChecksBuyOK()
        {
            WoRTools.allChecksOk -= ChecksBuyOK;
            WoRTools.chechFail -= ChecksBuyError;

            BuyPopup();
        }

        /// <summary>
        /// Accepting sends the purchase, while cancelling only ends it.
        /// </summary>
        private void BuyPopup()
        {
            GameAction.onEnableDisplayPopup?.Invoke(new PopupManager.DisplayInfo(
                ScriptLocalization.Popups.BuyMessage,
                ScriptLocalization.UIButtons.GeneralAccept,
                ScriptLocalization.UIButtons.GeneralCancel,
                Buy,
                EndBuy));
        }

        /// <summary>
        /// Unblocks the window, returns the slot to hover state and clears the purchase fields; it
        /// runs on cancel, on check failure and after the sync.
        /// </summary>
        private void EndBuy()
        {
            WindowAction.onBlockWindow?.Invoke(false);
            buyingPiece.ChangeState(VisualElementController.States.Hover);

            buyingPiece = null;
            buyingMenuSpawnedElement = null;
            buyingPieceName = string.Empty;
            buyingIndex = 0;
        }

        private void Buy()
        {
            buying = true;

            // Requests one unit of the item; the result comes back through BuyCallback.
            SaveDataManager.Server.Buy("Skin", buyingPieceName, 1, BuyCallback);
        }

        private void BuyCallback(PlayFabCallback<BuyCallbackData> callback)
        {
            // A success is only recorded here; the slot is updated once a server sync arrives in
            // SyncReturn. A failure shows the error alert right away.
            if (callback.isSuccess && callback.success != null) buySuccess = callback.success.IsBuyed;
            else BuyError();
        }

        private static void BuyError()
        {
            GameAction.onEnableAlertPopup?.Invoke(new PopupManager.AlertInfo(ScriptLocalization.Popups.BuyError, 3f));
        }

        private void SyncReturn()
        {
            // Syncs that arrive when no purchase is pending are ignored.
            if (buying)
            {
                buying = false;

                if (!buySuccess)
                {
                    BuyError();
                }
                else
                {
                    HeroSkinning currentHeroSkinning = Menu3DHeroWindow.GetCurrentHeroSkinning();

                    // The bought slot is unlocked, named after its set, and bound to Equip using
                    // copies of the purchase fields, because EndBuy clears them next.
                    buyingMenuSpawnedElement.ChangeLock(false);
                    buyingMenuSpawnedElement.ChangeName(ScriptLocalization.Get(skinsPath + currentHeroSkinning.HeroSetNames[buyingIndex]));
                    string heroName = HeroNames.GetHeroByIndex(HeroPanelWindowController.GetCurrentHeroIndex()).ToString();
                    int temp = buyingIndex;
                    MenuSpawnedElement tempMenuSpawnedElement = buyingMenuSpawnedElement;
                    EventActionListHelper.AddAndBindToAction(subscribedEvents, () => Equip(currentHeroSkinning, temp, heroName, tempMenuSpawnedElement), visualElements[temp].onPressEvent);
                }
                EndBuy();
            }
        }

        /// <summary>
        /// A sync error takes the same path as a success, and buySuccess decides the outcome.
        /// </summary>
        private void SyncError(string arg1, string arg2)
        {
            SyncReturn();
        }

        /// <summary>
        /// Removes the highlight from the previous selection before highlighting the new one, so
        /// only one slot is marked at a time.
        /// </summary>
        private void ChangeSelectedItem(MenuSpawnedElement newItem)
        {
            if (selectedItem != null) selectedItem.ChangeSelectedItem(false);
            selectedItem = newItem;
            selectedItem.ChangeSelectedItem(true);
        }
    }
}

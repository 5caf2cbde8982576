/*
 * Lists the current hero's skin pieces, each with the sprite of its equipped set and a localized
 * piece name. Slots whose skin item has no visited record get a breadcrumb mark. Pressing a slot
 * hides this window, remembers the slot and opens setsWindow for that piece. The next Show
 * reselects the remembered slot if it is still active. Hero changes rebuild the list with hover
 * checking, so a highlighted slot beyond the new hero's piece count is cleared.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    using System;

    public class HeroSkinsPiecesWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField][Space(10)] private MenuSpawnedElement[] pieces;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField][Space(10)]private VisualElementController[] visualElements;
        [BoxGroup("Class Parameters", true, true)]
        [SerializeField][Space(10)] private HeroSkinsSetsWindow setsWindow;

        private PanelWindowController heroTabWindow;
        private const string heroPath = "HeroSkins/";

        /// <summary>
        /// -1 means no slot is remembered.
        /// </summary>
        private int savedPieceNumber = -1;
        
        public override void Show(UIManager uiManager) {
            base.Show(uiManager);
            
            // Passing true makes the rebuild also clear a hover left on a slot the new hero does
            // not have.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ShowCorrespondingElements(true); }, WindowAction.onChangeHeroAtHeroWindow);
            
            for (int i = 0; i < visualElements.Length; i++)
            {
                int tempVar = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { ShowWindow(tempVar); }, visualElements[i].onPressEvent);
                visualElements[i].ChangeBreadcrumbState(false);
            }
            ShowCorrespondingElements();

            // Reselects the remembered slot only when the current hero still shows it.
            if (savedPieceNumber >= 0 && visualElements[savedPieceNumber].gameObject.activeSelf)
            {
                AssignNewCurrentElement(visualElements[savedPieceNumber]);
            }
        }

        private void ShowWindow(int pieceIndex)
        {
            Hide(true);
            // Must come after Hide, because Hide resets savedPieceNumber to -1.
            savedPieceNumber = pieceIndex;
            
            setsWindow.Show(uiManager, pieceIndex);
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);
            savedPieceNumber = -1;
        }

        private void ShowCorrespondingElements(bool checkHover = false)
        {
            // The number of pieces shown comes from the hero model's skinning, not from the length
            // of the pieces array.
            HeroSkinning heroSkinning = Menu3DHeroWindow.GetCurrentHeroSkinning();

            int piecesLength = heroSkinning.Pieces.Length;

            int i = 0;
            // Every slot is hidden first and only the first piecesLength slots are re-shown below,
            // so the extra slots stay hidden.
            for (; i < pieces.Length; i++)
            {
                pieces[i].gameObject.SetActive(false);

                // A hovered slot that the new hero does not have is reset, and currentElement is
                // cleared so the selection does not point at a hidden slot.
                if (checkHover && i >= piecesLength && visualElements[i].GetCurrentState() ==
                    VisualElementController.States.Hover)
                {
                    visualElements[i].ChangeState(VisualElementController.States.Normal);
                    currentElement = null;
                }
            }

            int heroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
            string heroName = HeroNames.GetHeroByIndex(heroIndex).ToString();

            for (int j = 0; j < piecesLength; j++)
            {
                HeroSkinning.SkinType pieceType = heroSkinning.Pieces[j].type;
                int indexer;
                // Maps each piece type to the set index saved as equipped for that slot; any other
                // type throws.
                switch (pieceType)
                {
                    case HeroSkinning.SkinType.Head:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.HeadPiece;
                        break;
                    case HeroSkinning.SkinType.Chest:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.ChestPiece;
                        break;
                    case HeroSkinning.SkinType.Arms:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.ArmsPiece;
                        break;
                    case HeroSkinning.SkinType.Legs:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.LegPiece;
                        break;
                    case HeroSkinning.SkinType.Item:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.ItemPiece;
                        break;
                    case HeroSkinning.SkinType.Body:
                        indexer = SaveDataManager.Data.Players[0][heroName].Skins.BodyPiece;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Uses the equipped set's sprite and localizes the name under the "HeroSkins/"
                // prefix.
                pieces[j].InitValues(heroSkinning.Pieces[j].Sets[indexer].SetSprite, I2.Loc.ScriptLocalization.Get(heroPath + heroSkinning.Pieces[j].PieceName));
                
                pieces[j].gameObject.SetActive(true);
            }
            if (currentElement == null)
            {
                AssignNullOrDisabledCurrentElement();
            }

            // Clears every breadcrumb before recomputing them from the catalog.
            foreach (VisualElementController vElements in visualElements)
            {
                vElements.ChangeBreadcrumbState(false);
            }

            foreach (string itemId in SaveDataManager.Data.GetItemsByCatalogName("Skin"))
            {
                // found stays true only when no visited record in the "Skin" catalog has this
                // ItemId, so true means the item is still unvisited.
                bool found = true;
                foreach (CatalogitemBreadcrump visitedItem in SaveDataManager.Data.visitedItems)
                {
                    if (visitedItem.CatalogVersion != "Skin") continue;
                    if (visitedItem.ItemId == itemId)
                    {
                        found = false;
                        break;
                    }
                }
                
                if (found)
                {
                    // Maps the item to a piece slot; an item with no slot (-1) marks nothing, and
                    // several items in one slot set the same mark.
                    int index = SaveDataManager.Data.GetIndexFromItemID(itemId, "SkinPiece");
                    if (index != -1)
                    {
                        visualElements[index].ChangeBreadcrumbState(true);
                    }
                }
            }
        }
    }
}

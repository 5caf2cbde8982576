using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What the backend answers to an opened chest (SaveDataServer.OpenChest): whether it opened, the
/// gold and diamonds it gave, the new items (catalog to item id) and the items already owned that
/// it sold for diamonds instead. The chest shows them as cards.
/// </summary>
[Serializable]
public class OpenChestCallbackData : PlayFabCallbackData
{
    /// <summary>
    /// An item the chest gave that the player already owned, sold for Diamonds.
    /// </summary>
    [Serializable]
    public class SelledItem
    {
        public string CatalogVersion;
        public string ItemId;
        public int Diamonds;
    }

    public bool IsOpened;
    public int Gold;
    public int Diamonds;
    public Dictionary<string, string> Items = new Dictionary<string, string>();
    public SelledItem[] SelledItems = new SelledItem[0];

    public CatalogItemProxy[] GetItems()
    {
        return Items.Select(item => CatalogHelper.GetItemByID(item.Key, item.Value)).ToArray();
    }

    /// <summary>
    /// In the order of SelledItems.
    /// </summary>
    public CatalogItemProxy[] GetSelledItems()
    {
        return SelledItems.Select(item => CatalogHelper.GetItemByID(item.CatalogVersion, item.ItemId)).ToArray();
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// The game's copy of one PlayFab catalog item: the catalog it belongs to (CatalogVersion, e.g.
/// "Chest" or "Skin"), its id, its prices per virtual currency ("GO" gold, "DI" diamonds) and its
/// custom data as the JSON text PlayFab keeps (read through CatalogHelper.GetCatalogItemCustomData).
/// Prices are ints, as the windows show and compare them with the player's currency.
/// </summary>
[Serializable]
public class CatalogItemProxy
{
    public string CatalogVersion = string.Empty;
    public string ItemId = string.Empty;
    public Dictionary<string, int> VirtualCurrencyPrices = new Dictionary<string, int>();
    public string CustomData = string.Empty;
}

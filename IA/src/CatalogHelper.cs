using System;
using PlayFab.Json;
using UnityEngine;

/// <summary>
/// Reads the game's local copy of the PlayFab catalogs: one JSON text asset per catalog under
/// Resources/Catalogs, named after the catalog version (e.g. "Catalogs/Chest"), in the form
/// PlayFab exports a catalog ({"CatalogVersion": ..., "Catalog": [items]}). An item's CustomData
/// is a JSON text of its own, e.g. {"MaxQuantity": 10} for a chest.
/// </summary>
public static class CatalogHelper
{
    public const string CatalogsPath = "Catalogs/";

    /// <summary>
    /// What an item's CustomData holds. MaxQuantity is how many of the item a player may own.
    /// </summary>
    [Serializable]
    public class CatalogItemCustomData
    {
        public int MaxQuantity;
    }

    /// <summary>
    /// The exported catalog file; other keys of the export are ignored.
    /// </summary>
    [Serializable]
    private class CatalogFile
    {
        public CatalogItemProxy[] Catalog = new CatalogItemProxy[0];
    }

    /// <summary>
    /// Every item of the catalog, in the file's order.
    /// </summary>
    public static CatalogItemProxy[] GetCatalog(string catalogVersion)
    {
        TextAsset catalogAsset = (TextAsset)Resources.Load(CatalogsPath + catalogVersion, typeof(TextAsset));
        return JsonWrapper.DeserializeObject<CatalogFile>(catalogAsset.text).Catalog;
    }

    /// <summary>
    /// Null when the catalog holds no item with that id.
    /// </summary>
    public static CatalogItemProxy GetItemByID(string catalogVersion, string itemId)
    {
        return Array.Find(GetCatalog(catalogVersion), item => item.ItemId == itemId);
    }

    public static CatalogItemCustomData GetCatalogItemCustomData(CatalogItemProxy item)
    {
        return JsonWrapper.DeserializeObject<CatalogItemCustomData>(item.CustomData);
    }
}

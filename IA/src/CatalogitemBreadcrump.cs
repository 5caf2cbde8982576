using System;

/// <summary>
/// One owned catalog item the player has already seen in the menus (hovered or opened), kept in
/// SaveData.visitedItems so its breadcrumb mark stays off. Two entries are the same when both the
/// item id and the catalog match, so visitedItems.Contains finds a newly built entry.
/// </summary>
[Serializable]
public class CatalogitemBreadcrump
{
    public string ItemId;
    public string CatalogVersion;

    public CatalogitemBreadcrump(string itemId, string catalogVersion)
    {
        ItemId = itemId;
        CatalogVersion = catalogVersion;
    }

    public override bool Equals(object obj)
    {
        CatalogitemBreadcrump other = obj as CatalogitemBreadcrump;
        return other != null && other.ItemId == ItemId && other.CatalogVersion == CatalogVersion;
    }

    public override int GetHashCode()
    {
        int hash = ItemId == null ? 0 : ItemId.GetHashCode();
        return hash * 31 + (CatalogVersion == null ? 0 : CatalogVersion.GetHashCode());
    }
}

// Stand-in for the PlayFab SDK's client models: the inventory items and friends the game reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class ItemInstance
    {
        public string ItemId;
        public string CatalogVersion;
        public int? RemainingUses;
    }

    public class FriendInfo
    {
        public string FriendPlayFabId;
        public string TitleDisplayName;
        public List<string> Tags;
    }
}

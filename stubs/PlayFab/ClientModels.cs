// Stand-in for the PlayFab SDK's client models: the items and friends the game reads and the
// requests/results of the calls PlayFabClientAPI stands in for.
using System;
using System.Collections.Generic;

namespace PlayFab.SharedModels
{
    public class PlayFabResultCommon
    {
        public object CustomData;
    }
}

namespace PlayFab.ClientModels
{
    using PlayFab.SharedModels;

    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public string CatalogVersion;
        public int? RemainingUses;
    }

    public class FriendInfo
    {
        public string FriendPlayFabId;
        public string TitleDisplayName;
        public List<string> Tags;
    }

    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginResult : PlayFabResultCommon
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult : PlayFabResultCommon
    {
        public string DisplayName;
    }

    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
    }

    public class GetUserDataRequest
    {
        public List<string> Keys;
    }

    public class GetUserDataResult : PlayFabResultCommon
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
    }

    public class UpdateUserDataResult : PlayFabResultCommon
    {
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class GetPlayerStatisticsRequest
    {
        public List<string> StatisticNames;
    }

    public class GetPlayerStatisticsResult : PlayFabResultCommon
    {
        public List<StatisticValue> Statistics;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult : PlayFabResultCommon
    {
    }

    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult : PlayFabResultCommon
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
    }

    public class PurchaseItemRequest
    {
        public string CatalogVersion;
        public string ItemId;
        public int Price;
        public string VirtualCurrency;
    }

    public class PurchaseItemResult : PlayFabResultCommon
    {
        public List<ItemInstance> Items;
    }

    public class GetFriendsListRequest
    {
    }

    public class GetFriendsListResult : PlayFabResultCommon
    {
        public List<FriendInfo> Friends;
    }

    public class AddFriendRequest
    {
        public string FriendTitleDisplayName;
    }

    public class AddFriendResult : PlayFabResultCommon
    {
        public bool Created;
    }

    public class RemoveFriendRequest
    {
        public string FriendPlayFabId;
    }

    public class RemoveFriendResult : PlayFabResultCommon
    {
    }

    public class SetFriendTagsRequest
    {
        public string FriendPlayFabId;
        public List<string> Tags;
    }

    public class SetFriendTagsResult : PlayFabResultCommon
    {
    }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
    }

    public class ExecuteCloudScriptResult : PlayFabResultCommon
    {
        public string FunctionName;
        public object FunctionResult;
        public ScriptExecutionError Error;
    }
}

namespace PlayFab.CloudScriptModels
{
    using PlayFab.SharedModels;

    public class ExecuteFunctionRequest
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class FunctionExecutionError
    {
        public string Error;
        public string Message;
    }

    public class ExecuteFunctionResult : PlayFabResultCommon
    {
        public string FunctionName;
        public object FunctionResult;
        public FunctionExecutionError Error;
    }
}

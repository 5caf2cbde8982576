// Stand-in for the PlayFab SDK's client models: the requests and results of the client calls
// the game makes (PlayFabClientAPI), with the inventory items and friends it reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Only three of the SDK's item fields are kept here; the SDK's ItemInstance also carries
    /// others, such as ItemInstanceId and ItemClass.
    /// </summary>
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

    public class LoginWithCustomIDRequest
    {
        public string TitleId;
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserAccountInfo;
        public bool GetUserInventory;
        public bool GetUserVirtualCurrency;
        public bool GetUserReadOnlyData;
        public bool GetTitleData;
    }

    public class GetPlayerCombinedInfoRequest
    {
        public string PlayFabId;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class UserTitleInfo
    {
        public string DisplayName;
    }

    public class UserAccountInfo
    {
        public UserTitleInfo TitleInfo;
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
        public List<ItemInstance> UserInventory;
        public Dictionary<string, int> UserVirtualCurrency;
        public Dictionary<string, UserDataRecord> UserReadOnlyData;
        public Dictionary<string, string> TitleData;
    }

    public class GetPlayerCombinedInfoResult
    {
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    public class GetFriendsListRequest
    {
    }

    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class ItemPurchaseRequest
    {
        public string ItemId;
        public uint Quantity;
    }

    public class StartPurchaseRequest
    {
        public string CatalogVersion;
        public List<ItemPurchaseRequest> Items;
    }

    public class StartPurchaseResult
    {
        public string OrderId;
    }

    /// <summary>
    /// This stub keeps only Init and Succeeded; the SDK's TransactionStatus has more states, such
    /// as Approved and failure states.
    /// </summary>
    public enum TransactionStatus
    {
        Init,
        Succeeded,
    }

    public class PayForPurchaseRequest
    {
        public string OrderId;
    }

    public class PayForPurchaseResult
    {
        public string OrderId;
        public TransactionStatus? Status;
    }

    public class ConfirmPurchaseRequest
    {
        public string OrderId;
    }

    public class ConfirmPurchaseResult
    {
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName;
        public int? MaxResultsCount;
    }

    public class PlayerLeaderboardEntry
    {
        public string DisplayName;
        public int Position;
        public int StatValue;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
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

    public class ExecuteCloudScriptResult
    {
        public object FunctionResult;
        public ScriptExecutionError Error;
    }

    public class WriteClientPlayerEventRequest
    {
        public string EventName;
        public Dictionary<string, object> Body;
    }

    public class WriteEventResponse
    {
    }
}

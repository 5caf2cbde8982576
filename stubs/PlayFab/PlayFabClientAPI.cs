// Stand-in for the PlayFab SDK's client and cloud-script APIs. No backend is reached: the calls
// answer through their callbacks, at once, from one account kept in memory (made by the login;
// display name, user data, statistics, inventory, virtual currency and friends are stored and
// read back). Billing is not rebuilt: every purchase answers unpaid unless a test sets
// PurchasesPaidForTests. No cloud script is deployed, so every function answers "not found" as
// the service does.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;
using PlayFab.CloudScriptModels;

namespace PlayFab
{
    internal class PlayFabAccount
    {
        public string CustomId;
        public string PlayFabId;
        public string DisplayName;
        public readonly Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
        public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
        public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
        public readonly Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
        public readonly List<ClientModels.FriendInfo> Friends = new List<ClientModels.FriendInfo>();
        public int NextInstance;

        // A stable id made from a name, in the 16 hex digits of a PlayFab id.
        public static string MakeId(string seed)
        {
            using (SHA1 sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(seed))).Replace("-", "").Substring(0, 16);
        }
    }

    public static class PlayFabClientAPI
    {
        // Test-only switch: a test's own call sets it to let purchases be paid.
        public static bool PurchasesPaidForTests;

        private static PlayFabAccount account;
        private static bool loggedIn;

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (string.IsNullOrEmpty(request.CustomId))
            {
                Fail(errorCallback, PlayFabErrorCode.InvalidParams, "CustomId is required", customData);
                return;
            }
            bool newlyCreated = account == null || account.CustomId != request.CustomId;
            if (newlyCreated && request.CreateAccount != true)
            {
                Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found", customData);
                return;
            }
            if (newlyCreated)
                account = new PlayFabAccount { CustomId = request.CustomId, PlayFabId = PlayFabAccount.MakeId(request.CustomId) };
            loggedIn = true;
            resultCallback(new LoginResult
            {
                PlayFabId = account.PlayFabId,
                SessionTicket = account.PlayFabId + "-" + Guid.NewGuid().ToString("N"),
                NewlyCreated = newlyCreated,
                CustomData = customData,
            });
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            // The service takes 3 to 25 characters.
            if (request.DisplayName == null || request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
            {
                Fail(errorCallback, PlayFabErrorCode.InvalidParams, "Invalid input parameters", customData,
                    new Dictionary<string, List<string>> { { "DisplayName", new List<string> { "The DisplayName field must be between 3 and 25 characters." } } });
                return;
            }
            account.DisplayName = request.DisplayName;
            resultCallback(new UpdateUserTitleDisplayNameResult { DisplayName = account.DisplayName, CustomData = customData });
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, UserDataRecord> pair in account.Data)
                if (request.Keys == null || request.Keys.Contains(pair.Key))
                    data[pair.Key] = new UserDataRecord { Value = pair.Value.Value, LastUpdated = pair.Value.LastUpdated };
            resultCallback(new GetUserDataResult { Data = data, CustomData = customData });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            if (request.Data != null)
                foreach (KeyValuePair<string, string> pair in request.Data)
                    account.Data[pair.Key] = new UserDataRecord { Value = pair.Value, LastUpdated = DateTime.UtcNow };
            if (request.KeysToRemove != null)
                foreach (string key in request.KeysToRemove)
                    account.Data.Remove(key);
            resultCallback(new UpdateUserDataResult { CustomData = customData });
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            List<StatisticValue> statistics = new List<StatisticValue>();
            foreach (KeyValuePair<string, int> pair in account.Statistics)
                if (request.StatisticNames == null || request.StatisticNames.Contains(pair.Key))
                    statistics.Add(new StatisticValue { StatisticName = pair.Key, Value = pair.Value });
            resultCallback(new GetPlayerStatisticsResult { Statistics = statistics, CustomData = customData });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            if (request.Statistics != null)
                foreach (StatisticUpdate update in request.Statistics)
                    account.Statistics[update.StatisticName] = update.Value;
            resultCallback(new UpdatePlayerStatisticsResult { CustomData = customData });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            resultCallback(new GetUserInventoryResult
            {
                Inventory = new List<ItemInstance>(account.Inventory),
                VirtualCurrency = new Dictionary<string, int>(account.VirtualCurrency),
                CustomData = customData,
            });
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            int balance;
            account.VirtualCurrency.TryGetValue(request.VirtualCurrency ?? "", out balance);
            if (!PurchasesPaidForTests || balance < request.Price)
            {
                Fail(errorCallback, PlayFabErrorCode.InsufficientFunds, "Purchase not paid: " + request.ItemId, customData);
                return;
            }
            account.VirtualCurrency[request.VirtualCurrency ?? ""] = balance - request.Price;
            ItemInstance item = new ItemInstance
            {
                ItemId = request.ItemId,
                CatalogVersion = request.CatalogVersion,
                ItemInstanceId = account.PlayFabId + "-" + (++account.NextInstance),
            };
            account.Inventory.Add(item);
            resultCallback(new PurchaseItemResult { Items = new List<ItemInstance> { item }, CustomData = customData });
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            resultCallback(new GetFriendsListResult { Friends = new List<ClientModels.FriendInfo>(account.Friends), CustomData = customData });
        }

        public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            if (string.IsNullOrEmpty(request.FriendTitleDisplayName))
            {
                Fail(errorCallback, PlayFabErrorCode.InvalidParams, "Invalid input parameters", customData);
                return;
            }
            string friendId = PlayFabAccount.MakeId(request.FriendTitleDisplayName);
            if (FindFriend(friendId) != null)
            {
                Fail(errorCallback, PlayFabErrorCode.UsersAlreadyFriends, "Users are already friends", customData);
                return;
            }
            account.Friends.Add(new ClientModels.FriendInfo { FriendPlayFabId = friendId, TitleDisplayName = request.FriendTitleDisplayName });
            resultCallback(new AddFriendResult { Created = true, CustomData = customData });
        }

        public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            ClientModels.FriendInfo friend = FindFriend(request.FriendPlayFabId);
            if (friend == null)
            {
                Fail(errorCallback, PlayFabErrorCode.AccountNotFriends, "Users are not friends", customData);
                return;
            }
            account.Friends.Remove(friend);
            resultCallback(new RemoveFriendResult { CustomData = customData });
        }

        public static void SetFriendTags(SetFriendTagsRequest request, Action<SetFriendTagsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            ClientModels.FriendInfo friend = FindFriend(request.FriendPlayFabId);
            if (friend == null)
            {
                Fail(errorCallback, PlayFabErrorCode.AccountNotFriends, "Users are not friends", customData);
                return;
            }
            friend.Tags = request.Tags == null ? null : new List<string>(request.Tags);
            resultCallback(new SetFriendTagsResult { CustomData = customData });
        }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!LoggedIn(errorCallback, customData))
                return;
            resultCallback(new ExecuteCloudScriptResult
            {
                FunctionName = request.FunctionName,
                Error = new ScriptExecutionError { Error = "CloudScriptNotFound", Message = "No function named " + request.FunctionName + " was found to execute" },
                CustomData = customData,
            });
        }

        internal static bool LoggedIn(Action<PlayFabError> errorCallback, object customData)
        {
            if (loggedIn)
                return true;
            Fail(errorCallback, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method", customData);
            return false;
        }

        internal static void Fail(Action<PlayFabError> errorCallback, PlayFabErrorCode code, string message, object customData, Dictionary<string, List<string>> details = null)
        {
            if (errorCallback == null)
                return;
            errorCallback(new PlayFabError
            {
                HttpCode = code == PlayFabErrorCode.NotAuthenticated ? 401 : 400,
                HttpStatus = code == PlayFabErrorCode.NotAuthenticated ? "Unauthorized" : "BadRequest",
                Error = code,
                ErrorMessage = message,
                ErrorDetails = details,
                CustomData = customData,
            });
        }

        private static ClientModels.FriendInfo FindFriend(string playFabId)
        {
            return account.Friends.Find(f => f.FriendPlayFabId == playFabId);
        }
    }

    public static class PlayFabCloudScriptAPI
    {
        public static void ExecuteFunction(ExecuteFunctionRequest request, Action<ExecuteFunctionResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!PlayFabClientAPI.LoggedIn(errorCallback, customData))
                return;
            resultCallback(new ExecuteFunctionResult
            {
                FunctionName = request.FunctionName,
                Error = new FunctionExecutionError { Error = "CloudScriptNotFound", Message = "No function named " + request.FunctionName + " was found to execute" },
                CustomData = customData,
            });
        }
    }
}

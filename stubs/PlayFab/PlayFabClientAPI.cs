// Stand-in for the PlayFab SDK's client API: the calls the game makes, answered at once through
// their callbacks from the accounts PlayFabBackend keeps in memory. A call made before sign-in
// (or after ForgetAllCredentials) answers NotAuthenticated, as the SDK does.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
    /// <summary>
    /// Sign-in sets the one session that every later call reads and writes, and StartPurchase files
    /// each request under a new order id until ConfirmPurchase takes it back or
    /// ForgetAllCredentials clears it, so a purchase needs StartPurchase before ConfirmPurchase in
    /// the same session.
    /// </summary>
    public static class PlayFabClientAPI
    {
        private static PlayFabBackend.Account session;
        private static readonly Dictionary<string, StartPurchaseRequest> orders = new Dictionary<string, StartPurchaseRequest>();

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Account account = PlayFabBackend.Accounts.FirstOrDefault(a => a.CustomId == request.CustomId);
            // A custom id not seen before always gets a new account here, whatever
            // request.CreateAccount says; the service answers AccountNotFound instead when
            // CreateAccount is not true.
            if (account == null)
            {
                account = new PlayFabBackend.Account
                {
                    CustomId = request.CustomId,
                    PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant()
                };
                PlayFabBackend.Accounts.Add(account);
            }
            session = account;
            // Only PlayFabId is set here, where the service also sends a session ticket and
            // whether the account was newly created.
            resultCallback(new LoginResult { PlayFabId = account.PlayFabId });
        }

        public static void ForgetAllCredentials()
        {
            session = null;
            orders.Clear();
        }

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            GetPlayerCombinedInfoRequestParams ask = request.InfoRequestParameters;
            var payload = new GetPlayerCombinedInfoResultPayload();
            if (ask.GetUserAccountInfo)
                payload.AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = session.DisplayName } };
            if (ask.GetUserInventory)
                payload.UserInventory = session.Inventory.Select(Copy).ToList();
            if (ask.GetUserVirtualCurrency)
                payload.UserVirtualCurrency = new Dictionary<string, int>(session.VirtualCurrency);
            if (ask.GetUserReadOnlyData)
                payload.UserReadOnlyData = session.ReadOnlyData.ToDictionary(kv => kv.Key, kv => new UserDataRecord { Value = kv.Value });
            if (ask.GetTitleData)
                payload.TitleData = new Dictionary<string, string>(PlayFabBackend.TitleData);
            resultCallback(new GetPlayerCombinedInfoResult { InfoResultPayload = payload });
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            resultCallback(new GetFriendsListResult
            {
                Friends = session.Friends.Select(f => new PlayFab.ClientModels.FriendInfo
                {
                    FriendPlayFabId = f.FriendPlayFabId,
                    TitleDisplayName = f.TitleDisplayName,
                    Tags = f.Tags == null ? null : new List<string>(f.Tags)
                }).ToList()
            });
        }

        /// <summary>An empty name is refused, and so is one another account holds.</summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            if (string.IsNullOrEmpty(request.DisplayName))
            {
                PlayFabError error = Error(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                error.ErrorDetails = new Dictionary<string, List<string>> { { "DisplayName", new List<string> { "The DisplayName field is required." } } };
                errorCallback(error);
                return;
            }
            if (PlayFabBackend.Accounts.Any(a => a != session && a.DisplayName == request.DisplayName))
            {
                errorCallback(Error(PlayFabErrorCode.NameNotAvailable, "Name not available"));
                return;
            }
            session.DisplayName = request.DisplayName;
            resultCallback(new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName });
        }

        public static void StartPurchase(StartPurchaseRequest request, Action<StartPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            string orderId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
            orders[orderId] = request;
            resultCallback(new StartPurchaseResult { OrderId = orderId });
        }

        /// <summary>Pays the order only when PlayFabBackend.PurchasesPaid is set; otherwise it
        /// stays at Init, unpaid. No price is kept, so paying charges nothing.</summary>
        public static void PayForPurchase(PayForPurchaseRequest request, Action<PayForPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            resultCallback(new PayForPurchaseResult { OrderId = request.OrderId, Status = PlayFabBackend.PurchasesPaid ? TransactionStatus.Succeeded : TransactionStatus.Init });
        }

        /// <summary>Grants the order's items: each one stacks its quantity on the account's
        /// instance of that item, or starts one.</summary>
        public static void ConfirmPurchase(ConfirmPurchaseRequest request, Action<ConfirmPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            StartPurchaseRequest order = orders[request.OrderId];
            orders.Remove(request.OrderId);
            foreach (ItemPurchaseRequest item in order.Items)
            {
                ItemInstance owned = session.Inventory.FirstOrDefault(i => i.ItemId == item.ItemId && i.CatalogVersion == order.CatalogVersion);
                if (owned == null)
                {
                    owned = new ItemInstance { ItemId = item.ItemId, CatalogVersion = order.CatalogVersion, RemainingUses = 0 };
                    session.Inventory.Add(owned);
                }
                owned.RemainingUses = (owned.RemainingUses ?? 0) + (int)item.Quantity;
            }
            // The result stays empty in this stub, where the service answers with the order id and
            // the granted items.
            resultCallback(new ConfirmPurchaseResult());
        }

        /// <summary>Ranks every account holding the statistic, highest first (the player counts
        /// with 0 when it holds none), and answers the window of MaxResultsCount entries
        /// centred on the player.</summary>
        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            List<PlayFabBackend.Account> ranked = PlayFabBackend.Accounts
                .Where(a => a == session || a.Statistics.ContainsKey(request.StatisticName))
                .OrderByDescending(a => StatValue(a, request.StatisticName))
                .ToList();
            int count = Math.Min(request.MaxResultsCount ?? 10, ranked.Count);
            int first = Math.Max(0, Math.Min(ranked.IndexOf(session) - count / 2, ranked.Count - count));
            var leaderboard = new List<PlayerLeaderboardEntry>();
            for (int position = first; position < first + count; position++)
            {
                // Entries carry no PlayFabId here, unlike the service's leaderboard entries.
                leaderboard.Add(new PlayerLeaderboardEntry
                {
                    DisplayName = ranked[position].DisplayName,
                    Position = position,
                    StatValue = StatValue(ranked[position], request.StatisticName)
                });
            }
            resultCallback(new GetLeaderboardAroundPlayerResult { Leaderboard = leaderboard });
        }

        /// <summary>Runs the backend's function. As on the real backend, a missing, refusing or
        /// failing function still answers through the result callback, with Error set.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            var result = new ExecuteCloudScriptResult();
            Func<PlayFabBackend.Account, JObject, object> function;
            if (!PlayFabBackend.CloudScript.TryGetValue(request.FunctionName, out function))
            {
                result.Error = new ScriptExecutionError { Error = "CloudScriptNotFound", Message = "No function named " + request.FunctionName + " was found to execute" };
                resultCallback(result);
                return;
            }
            JObject args = request.FunctionParameter == null ? new JObject() : JObject.Parse(PlayFabSimpleJson.SerializeObject(request.FunctionParameter));
            try
            {
                result.FunctionResult = function(session, args);
            }
            catch (PlayFabBackend.CloudScriptError e)
            {
                result.Error = new ScriptExecutionError { Error = e.Code.ToString(), Message = e.Message };
            }
            catch (Exception e)
            {
                result.Error = new ScriptExecutionError { Error = "JavascriptException", Message = e.Message };
            }
            resultCallback(result);
        }

        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!LoggedIn(errorCallback)) return;
            // Nothing is recorded and no EventId comes back, unlike the service, which stores the
            // event and answers its id.
            resultCallback(new WriteEventResponse());
        }

        private static bool LoggedIn(Action<PlayFabError> errorCallback)
        {
            if (session != null) return true;
            errorCallback(Error(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method"));
            return false;
        }

        private static int StatValue(PlayFabBackend.Account account, string statisticName)
        {
            int value;
            return account.Statistics.TryGetValue(statisticName, out value) ? value : 0;
        }

        private static ItemInstance Copy(ItemInstance item)
        {
            return new ItemInstance { ItemId = item.ItemId, CatalogVersion = item.CatalogVersion, RemainingUses = item.RemainingUses };
        }

        private static PlayFabError Error(PlayFabErrorCode code, string message)
        {
            return new PlayFabError { Error = code, ErrorMessage = message };
        }
    }
}

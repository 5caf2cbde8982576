using System;
using System.Collections.Generic;
using System.Linq;
using PixelCustomMenuSystem;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;

/// <summary>
/// The game's layer over the PlayFab backend. It signs in with this device's id (kept in
/// PlayerPrefs), fills SaveDataManager.Data from what the backend answers (a sync), and sends the
/// player's actions to it, answering each through a PlayFabCallback. Actions that change the
/// account end with a sync, whatever their answer, so windows waiting on one always finish.
/// A sync reads the display name, the inventory, the virtual currency, the friend list, the title
/// data "Version" and "RedirectVersions" and the player's read-only data "PlayerExperience", "ELO",
/// "MatchesToPromote" and "Characters" (hero name to experience and stats). The game's own rules
/// (chests, codes, friend requests, match results) are the backend's CloudScript functions.
/// </summary>
public class SaveDataServer : MonoBehaviour
{
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// The PlayFab title the game signs in to.
        /// </summary>
        public string TitleId;

        /// <summary>
        /// The metrics service's base address (scheme, host and port) the match metrics go to.
        /// </summary>
        public string MetricsServiceAddress;
    }

    private const string CustomIdKey = "PlayFabCustomId";
    private const string VersionKey = "Version";
    private const string RedirectVersionsKey = "RedirectVersions";
    private const string PlayerExperienceKey = "PlayerExperience";
    private const string EloKey = "ELO";
    private const string MatchesToPromoteKey = "MatchesToPromote";
    private const string CharactersKey = "Characters";

    public event Action OnLoginSuccessEvent;
    public event Action<string, string> OnLoginErrorEvent;
    public event Action OnSyncSuccessEvent;
    public event Action<string, string> OnSyncErrorEvent;
    public event Action<string, JsonObject> OnCloudRequestSuccessEvent;
    public event Action<string, string> OnCloudRequestErrorEvent;
    /// <summary>
    /// The names that sent a friend request since the last friend-list sync.
    /// </summary>
    public event Action<string[]> OnNewFriendsRequest;
    /// <summary>
    /// The names that became friends since the last friend-list sync.
    /// </summary>
    public event Action<string[]> OnNewFriendsAccepted;
    public event Action<List<SaveData.LeaderboardInfo>> OnLeaderboardAroundPlayerSuccessData;

    public bool IsLogged { get; private set; }
    public bool IsLoading { get; private set; }
    public string PlayfabId { get; private set; }

    /// <summary>
    /// Seconds between friend-list syncs while signed in; 0 stops them.
    /// </summary>
    [HideInInspector]
    public float AutoSyncFriendsTime;

    private float friendsSyncTimer;

    private void Awake()
    {
        PlayfabId = string.Empty;
    }

    private void Update()
    {
        if (!IsLogged || IsLoading || AutoSyncFriendsTime <= 0f)
            return;

        friendsSyncTimer += Time.deltaTime;
        if (friendsSyncTimer < AutoSyncFriendsTime)
            return;

        friendsSyncTimer = 0f;
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), result => FillFriends(result.Friends), LogError);
    }

    #region Session

    /// <summary>
    /// Signs in to the title named in the game settings, then syncs. Loading is on from the sign-in
    /// until that sync ends, so whoever hears OnLoginSuccessEvent can wait for it.
    /// </summary>
    public void Login()
    {
        GameSettings gameSettings = (GameSettings)Resources.Load(GameSettings.gameSettingsFile, typeof(GameSettings));
        var request = new LoginWithCustomIDRequest
        {
            TitleId = gameSettings.BackendSettings.TitleId,
            CustomId = GetCustomId(),
            CreateAccount = true
        };
        PlayFabClientAPI.LoginWithCustomID(request, LoginSuccess, LoginError);
    }

    public void SetIsLoading(bool isLoading)
    {
        IsLoading = isLoading;
    }

    /// <summary>
    /// Starts a sync unless signed out or one is under way, and answers whether it started.
    /// </summary>
    public bool ForceSync()
    {
        if (!IsLogged || IsLoading)
            return false;

        Sync();
        return true;
    }

    public void Logout()
    {
        PlayFabClientAPI.ForgetAllCredentials();
        IsLogged = false;
        IsLoading = false;
        PlayfabId = string.Empty;
    }

    /// <summary>
    /// The id made for this device on its first sign-in; PlayerPrefs keeps it, so the device comes
    /// back to the same account.
    /// </summary>
    private static string GetCustomId()
    {
        if (!PlayerPrefs.HasKey(CustomIdKey))
        {
            PlayerPrefs.SetString(CustomIdKey, Guid.NewGuid().ToString());
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetString(CustomIdKey);
    }

    private void LoginSuccess(LoginResult result)
    {
        PlayfabId = result.PlayFabId;
        IsLogged = true;
        IsLoading = true;

        if (OnLoginSuccessEvent != null)
            OnLoginSuccessEvent();

        Sync();
    }

    private void LoginError(PlayFabError error)
    {
        IsLogged = false;
        IsLoading = false;

        if (OnLoginErrorEvent != null)
            OnLoginErrorEvent(error.Error.ToString(), error.ErrorMessage);
    }

    #endregion

    #region Sync

    private void Sync()
    {
        IsLoading = true;

        var request = new GetPlayerCombinedInfoRequest
        {
            PlayFabId = PlayfabId,
            InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            {
                GetUserAccountInfo = true,
                GetUserInventory = true,
                GetUserVirtualCurrency = true,
                GetUserReadOnlyData = true,
                GetTitleData = true
            }
        };
        PlayFabClientAPI.GetPlayerCombinedInfo(request, CombinedInfoSuccess, SyncError);
    }

    private void CombinedInfoSuccess(GetPlayerCombinedInfoResult result)
    {
        Fill(result.InfoResultPayload);
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), FriendsListSuccess, SyncError);
    }

    private void FriendsListSuccess(GetFriendsListResult result)
    {
        FillFriends(result.Friends);

        IsLoading = false;
        // What the backend answered lasts on the device for the next start.
        SaveDataManager.Save();

        if (OnSyncSuccessEvent != null)
            OnSyncSuccessEvent();
        GameAction.onPlayfabSync.InvokeIfNotNull(SaveDataManager.Data);
    }

    private void SyncError(PlayFabError error)
    {
        IsLoading = false;

        if (OnSyncErrorEvent != null)
            OnSyncErrorEvent(error.Error.ToString(), error.ErrorMessage);
    }

    /// <summary>
    /// The heroes' experience and stats come from the backend; their skins, poses and talents and
    /// the profile choices are the player's, kept by SaveDataManager.Save.
    /// </summary>
    private static void Fill(GetPlayerCombinedInfoResultPayload payload)
    {
        SaveData data = SaveDataManager.Data;

        // An account that never chose a name has none, and the name panel asks for one.
        data.UserName = payload.AccountInfo.TitleInfo.DisplayName ?? string.Empty;
        data.Inventory = payload.UserInventory.ToArray();
        data.VirtualCurrency = payload.UserVirtualCurrency;

        string titleValue;
        if (payload.TitleData.TryGetValue(VersionKey, out titleValue))
            data.playfabVersion = titleValue;
        if (payload.TitleData.TryGetValue(RedirectVersionsKey, out titleValue))
            data.redirectVersions = PlayFabSimpleJson.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(titleValue);

        UserDataRecord record;
        if (payload.UserReadOnlyData.TryGetValue(PlayerExperienceKey, out record))
            data.PlayerExperience = int.Parse(record.Value);
        if (payload.UserReadOnlyData.TryGetValue(EloKey, out record))
            data.ELO = PlayFabSimpleJson.DeserializeObject<SaveData.Elo>(record.Value);
        if (payload.UserReadOnlyData.TryGetValue(MatchesToPromoteKey, out record))
            data.MatchesToPromote = int.Parse(record.Value);
        if (payload.UserReadOnlyData.TryGetValue(CharactersKey, out record))
        {
            // Slot 0 is this player's; the other slots are local guests the backend doesn't know.
            foreach (var character in PlayFabSimpleJson.DeserializeObject<Dictionary<string, SaveData.Character>>(record.Value))
            {
                data.Players[0][character.Key].Experience = character.Value.Experience;
                data.Players[0][character.Key].stats = character.Value.stats;
            }
        }
    }

    /// <summary>
    /// Replaces the friend list and tells who is newly requesting or newly a friend; a friend
    /// whose request this player accepted was told at the accept.
    /// </summary>
    private void FillFriends(List<PlayFab.ClientModels.FriendInfo> friends)
    {
        SaveData data = SaveDataManager.Data;
        HashSet<string> requested = new HashSet<string>(data.GetFriends(SaveData.FriendTag.RECEIVED).Select(friend => friend.TitleDisplayName));
        HashSet<string> accepted = new HashSet<string>(data.GetFriends(SaveData.FriendTag.ACCEPTED).Select(friend => friend.TitleDisplayName));

        data.Friends = friends.Select(friend => new FriendInfo
        {
            FriendPlayFabId = friend.FriendPlayFabId,
            TitleDisplayName = friend.TitleDisplayName,
            Tags = friend.Tags
        }).ToArray();

        string[] newRequests = data.GetFriends(SaveData.FriendTag.RECEIVED).Select(friend => friend.TitleDisplayName).Where(name => !requested.Contains(name)).ToArray();
        string[] newFriends = data.GetFriends(SaveData.FriendTag.ACCEPTED).Select(friend => friend.TitleDisplayName).Where(name => !accepted.Contains(name) && !requested.Contains(name)).ToArray();

        if (newRequests.Length > 0 && OnNewFriendsRequest != null)
            OnNewFriendsRequest(newRequests);
        if (newFriends.Length > 0 && OnNewFriendsAccepted != null)
            OnNewFriendsAccepted(newFriends);
    }

    #endregion

    #region Account

    /// <summary>
    /// Names carry the PC platform tag in front, as the friend search builds them; a name without
    /// characters stays empty, and the backend refuses it.
    /// </summary>
    public void ChangeNickName(string nickName, Action<PlayFabCallback<ChangeNickNameCallbackData>> callback)
    {
        string cleanName = SaveData.GetCleanUserName(nickName);
        var request = new UpdateUserTitleDisplayNameRequest
        {
            DisplayName = cleanName.Length == 0 ? cleanName : SaveData.PCTAG + cleanName
        };
        PlayFabClientAPI.UpdateUserTitleDisplayName(request, result =>
        {
            SaveDataManager.Data.UserName = result.DisplayName;
            SaveDataManager.Save();
            Answer(callback, new ChangeNickNameCallbackData(), PlayFabSimpleJson.SerializeObject(result));
        }, error => Fail(callback, error));
    }

    /// <summary>
    /// Orders quantity of the item and pays; an order left unpaid answers IsBuyed false.
    /// </summary>
    public void Buy(string catalog, string itemId, int quantity, Action<PlayFabCallback<BuyCallbackData>> callback)
    {
        var request = new StartPurchaseRequest
        {
            CatalogVersion = catalog,
            Items = new List<ItemPurchaseRequest> { new ItemPurchaseRequest { ItemId = itemId, Quantity = (uint)quantity } }
        };
        PlayFabClientAPI.StartPurchase(request, started =>
            PlayFabClientAPI.PayForPurchase(new PayForPurchaseRequest { OrderId = started.OrderId }, paid =>
            {
                if (paid.Status != TransactionStatus.Succeeded)
                {
                    AnswerAndSync(callback, new BuyCallbackData { IsBuyed = false }, PlayFabSimpleJson.SerializeObject(paid));
                    return;
                }
                PlayFabClientAPI.ConfirmPurchase(new ConfirmPurchaseRequest { OrderId = paid.OrderId },
                    confirmed => AnswerAndSync(callback, new BuyCallbackData { IsBuyed = true }, PlayFabSimpleJson.SerializeObject(confirmed)),
                    error => FailAndSync(callback, error));
            }, error => FailAndSync(callback, error)),
            error => FailAndSync(callback, error));
    }

    public void OpenChest(string itemId, Action<PlayFabCallback<OpenChestCallbackData>> callback)
    {
        ExecuteCloudFunction("OpenChest", new { ItemId = itemId }, callback, true);
    }

    public void RedeemCode(string code, Action<PlayFabCallback<RedeemCodeCallbackData>> callback)
    {
        ExecuteCloudFunction("RedeemCode", new { Code = code }, callback, true);
    }

    /// <summary>
    /// Writes a report as a player event named title, with body as its content.
    /// </summary>
    public void SendReport(string title, Dictionary<string, object> body, Action<PlayFabCallback<PlayFabCallbackData>> callback)
    {
        var request = new WriteClientPlayerEventRequest { EventName = title, Body = body };
        PlayFabClientAPI.WritePlayerEvent(request,
            result => Answer(callback, new PlayFabCallbackData(), PlayFabSimpleJson.SerializeObject(result)),
            error => Fail(callback, error));
    }

    /// <summary>
    /// Asks for the ranking around the player; it arrives through
    /// OnLeaderboardAroundPlayerSuccessData.
    /// </summary>
    public void GetLeaderboardAroundPlayerData(string statisticName, int maxResultsCount)
    {
        var request = new GetLeaderboardAroundPlayerRequest { StatisticName = statisticName, MaxResultsCount = maxResultsCount };
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request, result =>
        {
            List<SaveData.LeaderboardInfo> leaderboard = result.Leaderboard.Select(entry => new SaveData.LeaderboardInfo(entry.DisplayName, entry.Position, entry.StatValue)).ToList();
            if (OnLeaderboardAroundPlayerSuccessData != null)
                OnLeaderboardAroundPlayerSuccessData(leaderboard);
        }, LogError);
    }

    #endregion

    #region Friends

    /// <summary>
    /// friendName is the full name, platform tag included, as the friend list shows it.
    /// </summary>
    public void AddFriend(string friendName, Action<PlayFabCallback<AddFriendCallbackData>> callback)
    {
        ExecuteCloudFunction("AddFriend", new { FriendName = friendName }, callback, true);
    }

    public void AcceptFriend(string friendName, Action<PlayFabCallback<AcceptFriendCallbackData>> callback)
    {
        ExecuteCloudFunction("AcceptFriend", new { FriendName = friendName }, callback, true);
    }

    public void DeclineFriend(string friendName, Action<PlayFabCallback<DeclineFriendCallbackData>> callback)
    {
        ExecuteCloudFunction("DeclineFriend", new { FriendName = friendName }, callback, true);
    }

    public void RemoveFriend(string friendName, Action<PlayFabCallback<RemoveFriendCallbackData>> callback)
    {
        ExecuteCloudFunction("RemoveFriend", new { FriendName = friendName }, callback, true);
    }

    #endregion

    #region Match

    /// <summary>
    /// gameMode is WoRTools.ConvertGameMode's game type and mode; callback may be null.
    /// </summary>
    public void AbandoneMatch(List<PlayerAbandoneMatch> players, int arena, int gameMode, Action<PlayFabCallback<AbandoneCallbackData>> callback)
    {
        ExecuteCloudFunction("AbandoneMatch", new { Players = players, Arena = arena, GameMode = gameMode }, callback, true);
    }

    /// <summary>
    /// Reports one player's finished match; the backend answers the rewards, and the sync after it
    /// brings the experience they add up to.
    /// </summary>
    public void EndMatch(string playFabId, string character, bool win, int arena, int gameMode, int totalScore, int maxScore, long timePlayed,
        int damage, int assists, int stopped, int epicStopped, int combo, int teamElo, int enemyTeamElo, Action<PlayFabCallback<EndMatchCallbackData>> callback)
    {
        var args = new
        {
            PlayFabId = playFabId,
            Character = character,
            Win = win,
            Arena = arena,
            GameMode = gameMode,
            TotalScore = totalScore,
            MaxScore = maxScore,
            TimePlayed = timePlayed,
            Damage = damage,
            Assists = assists,
            Stopped = stopped,
            EpicStopped = epicStopped,
            Combo = combo,
            TeamElo = teamElo,
            EnemyTeamElo = enemyTeamElo
        };
        ExecuteCloudFunction("EndMatch", args, callback, true);
    }

    public void CanParticipateInRanked(Action<PlayFabCallback<CanParticipateInRankedCallbackData>> callback)
    {
        ExecuteCloudFunction("CanParticipateInRanked", null, callback, false);
    }

    #endregion

    #region Requests

    /// <summary>
    /// Runs one of the backend's CloudScript functions and answers its result as T. A function
    /// that fails answers its error, named as the backend names it.
    /// </summary>
    private void ExecuteCloudFunction<T>(string functionName, object args, Action<PlayFabCallback<T>> callback, bool syncAfter) where T : PlayFabCallbackData
    {
        var request = new ExecuteCloudScriptRequest { FunctionName = functionName, FunctionParameter = args };
        PlayFabClientAPI.ExecuteCloudScript(request, result =>
        {
            if (result.Error != null)
            {
                PlayFabErrorCode code;
                if (!Enum.TryParse(result.Error.Error, out code))
                    code = PlayFabErrorCode.Unknown;
                CloudError(new PlayFabError { Error = code, ErrorMessage = result.Error.Message }, callback, syncAfter);
                return;
            }

            string json = PlayFabSimpleJson.SerializeObject(result.FunctionResult);
            if (OnCloudRequestSuccessEvent != null)
                OnCloudRequestSuccessEvent(functionName, PlayFabSimpleJson.DeserializeObject<JsonObject>(json));

            Answer(callback, PlayFabSimpleJson.DeserializeObject<T>(json), json);
            if (syncAfter)
                Sync();
        }, error => CloudError(error, callback, syncAfter));
    }

    private void CloudError<T>(PlayFabError error, Action<PlayFabCallback<T>> callback, bool syncAfter) where T : PlayFabCallbackData
    {
        if (OnCloudRequestErrorEvent != null)
            OnCloudRequestErrorEvent(error.Error.ToString(), error.ErrorMessage);

        Fail(callback, error);
        if (syncAfter)
            Sync();
    }

    private void AnswerAndSync<T>(Action<PlayFabCallback<T>> callback, T data, string json) where T : PlayFabCallbackData
    {
        Answer(callback, data, json);
        Sync();
    }

    private void FailAndSync<T>(Action<PlayFabCallback<T>> callback, PlayFabError error) where T : PlayFabCallbackData
    {
        Fail(callback, error);
        Sync();
    }

    private static void Answer<T>(Action<PlayFabCallback<T>> callback, T data, string json) where T : PlayFabCallbackData
    {
        if (callback != null)
            callback(new PlayFabCallback<T>(data, json));
    }

    private static void Fail<T>(Action<PlayFabCallback<T>> callback, PlayFabError error) where T : PlayFabCallbackData
    {
        if (callback != null)
            callback(new PlayFabCallback<T>(error));
    }

    private static void LogError(PlayFabError error)
    {
        Debug.LogError(string.Format("[PLAYFAB] - Error {0}: {1}", error.Error, error.ErrorMessage));
    }

    #endregion
}

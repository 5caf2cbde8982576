// Stand-in for the PlayFab title's backend: the accounts, the title data and the CloudScript
// functions, kept in memory. PlayFabClientAPI answers every call from here; nothing leaves the
// machine. The game's CloudScript is not rebuilt: a function answers only once a test registers
// it, and every purchase answers unpaid unless a test sets PurchasesPaid.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabBackend
    {
        /// <summary>One player's account: what sign-in, the inventory, the data, the
        /// leaderboard and the friend list calls read and write.</summary>
        public class Account
        {
            public string CustomId;
            public string PlayFabId;
            public string DisplayName;
            public List<ItemInstance> Inventory = new List<ItemInstance>();
            public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
            /// <summary>The player's read-only data, key to JSON value.</summary>
            public Dictionary<string, string> ReadOnlyData = new Dictionary<string, string>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public List<ClientModels.FriendInfo> Friends = new List<ClientModels.FriendInfo>();
        }

        public static readonly List<Account> Accounts = new List<Account>();
        public static readonly Dictionary<string, string> TitleData = new Dictionary<string, string>();

        /// <summary>The title's CloudScript: function name to handler, given the calling account
        /// and the arguments as JSON; what it returns is the function's result.</summary>
        public static readonly Dictionary<string, Func<Account, JObject, object>> CloudScript =
            new Dictionary<string, Func<Account, JObject, object>>();

        /// <summary>Whether PayForPurchase pays an order. Off (the start), every order stays
        /// unpaid.</summary>
        public static bool PurchasesPaid;

        /// <summary>Forgets the accounts, the title data, the functions and the session.</summary>
        public static void Reset()
        {
            Accounts.Clear();
            TitleData.Clear();
            CloudScript.Clear();
            PurchasesPaid = false;
            PlayFabClientAPI.ForgetAllCredentials();
        }
    }
}

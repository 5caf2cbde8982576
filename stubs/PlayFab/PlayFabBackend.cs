// Stand-in for the PlayFab title's backend: the accounts, the title data and the title's CloudScript
// functions, kept in memory. PlayFabClientAPI answers every call from here; nothing leaves the
// machine. The title's CloudScript can't be had: its functions are written here from what the game
// sends and reads (SaveDataServer and its callback data), working on the accounts and on the title
// data the start registers: the level steps "LevelExperience", the match rewards "MatchRewards",
// the chests' tables "Chests", the codes "Codes" and "RankedMinLevel". Every purchase answers
// unpaid unless a test sets PurchasesPaid.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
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
            public List<string> RedeemedCodes = new List<string>();
        }

        /// <summary>A function's refusal: it answers as the error code it names.</summary>
        public class CloudScriptError : Exception
        {
            public readonly PlayFabErrorCode Code;

            public CloudScriptError(PlayFabErrorCode code, string message) : base(message) { Code = code; }
        }

        public static readonly List<Account> Accounts = new List<Account>();
        public static readonly Dictionary<string, string> TitleData = new Dictionary<string, string>();

        /// <summary>The title's CloudScript: function name to handler, given the calling account
        /// and the arguments as JSON; what it returns is the function's result.</summary>
        public static readonly Dictionary<string, Func<Account, JObject, object>> CloudScript = new Dictionary<string, Func<Account, JObject, object>>
        {
            { "AddFriend", AddFriend },
            { "AcceptFriend", AcceptFriend },
            { "DeclineFriend", DeclineFriend },
            { "RemoveFriend", RemoveFriend },
            { "OpenChest", OpenChest },
            { "RedeemCode", RedeemCode },
            { "EndMatch", EndMatch },
            { "AbandoneMatch", AbandoneMatch },
            { "CanParticipateInRanked", CanParticipateInRanked },
        };

        /// <summary>Whether PayForPurchase pays an order. Off (the start), every order stays
        /// unpaid.</summary>
        public static bool PurchasesPaid;

        /// <summary>Forgets the accounts, the title data and the session.</summary>
        public static void Reset()
        {
            Accounts.Clear();
            TitleData.Clear();
            PurchasesPaid = false;
            PlayFabClientAPI.ForgetAllCredentials();
        }

        private static readonly Random random = new Random();

        // The friend tags the game reads (SaveData.FRIENDSTAG and its FriendTag names).
        private const string Accepted = "_FRIENDS_ACCEPTED", Received = "_FRIENDS_RECEIVED", Sended = "_FRIENDS_SENDED";

        // The game's rating and stats names in WoRTools.GameMode order, and the leaderboards of the
        // ranked ones.
        private static readonly string[] GameModes = { "GameMode1vs1Ranked", "GameMode2vs2Ranked", "GameMode1vs1Unranked", "GameMode2vs2Unranked" };
        private static readonly string[] Rankings = { "1VS1ELORanking", "2vs2ELORanking" };

        #region Friends

        /// <summary>A request to the account of that display name: the caller's entry for it is
        /// SENDED, its entry for the caller RECEIVED. No such account answers no name; a friend
        /// already answers UsersAlreadyFriends; a request under way stands as it is.</summary>
        private static object AddFriend(Account account, JObject args)
        {
            string name = (string)args["FriendName"];
            Account friend = Accounts.FirstOrDefault(a => a != account && a.DisplayName == name);
            if (friend == null)
                return new { FriendName = string.Empty };
            ClientModels.FriendInfo entry = Entry(account, friend);
            if (entry != null && entry.Tags.Contains(Accepted))
                throw new CloudScriptError(PlayFabErrorCode.UsersAlreadyFriends, name + " is a friend already");
            if (entry == null)
            {
                account.Friends.Add(new ClientModels.FriendInfo { FriendPlayFabId = friend.PlayFabId, TitleDisplayName = friend.DisplayName, Tags = new List<string> { Sended } });
                friend.Friends.Add(new ClientModels.FriendInfo { FriendPlayFabId = account.PlayFabId, TitleDisplayName = account.DisplayName, Tags = new List<string> { Received } });
            }
            return new { FriendName = friend.DisplayName };
        }

        /// <summary>Both entries become ACCEPTED; no request from that name answers no name.</summary>
        private static object AcceptFriend(Account account, JObject args)
        {
            ClientModels.FriendInfo request = account.Friends.FirstOrDefault(f => f.TitleDisplayName == (string)args["FriendName"] && f.Tags.Contains(Received));
            if (request == null)
                return new { FriendName = string.Empty };
            request.Tags = new List<string> { Accepted };
            Entry(Accounts.First(a => a.PlayFabId == request.FriendPlayFabId), account).Tags = new List<string> { Accepted };
            return new { FriendName = request.TitleDisplayName };
        }

        /// <summary>Both entries go; no request from that name answers no name.</summary>
        private static object DeclineFriend(Account account, JObject args)
        {
            ClientModels.FriendInfo request = account.Friends.FirstOrDefault(f => f.TitleDisplayName == (string)args["FriendName"] && f.Tags.Contains(Received));
            if (request == null)
                return new { FriendName = string.Empty };
            Unfriend(account, Accounts.First(a => a.PlayFabId == request.FriendPlayFabId));
            return new { FriendName = request.TitleDisplayName };
        }

        private static object RemoveFriend(Account account, JObject args)
        {
            ClientModels.FriendInfo entry = account.Friends.FirstOrDefault(f => f.TitleDisplayName == (string)args["FriendName"]);
            if (entry != null)
                Unfriend(account, Accounts.First(a => a.PlayFabId == entry.FriendPlayFabId));
            return new { };
        }

        private static ClientModels.FriendInfo Entry(Account account, Account other)
        {
            return account.Friends.FirstOrDefault(f => f.FriendPlayFabId == other.PlayFabId);
        }

        private static void Unfriend(Account account, Account other)
        {
            account.Friends.RemoveAll(f => f.FriendPlayFabId == other.PlayFabId);
            other.Friends.RemoveAll(f => f.FriendPlayFabId == account.PlayFabId);
        }

        #endregion

        #region Items

        /// <summary>Uses one of the account's chests of that id and draws from its table in
        /// "Chests" ({"Gold", "Diamonds", "Draws", "SellDiamonds", "Items": catalog to item ids}):
        /// the gold and diamonds, and an item from each of Draws catalogs picked at random; an item
        /// the account owns already is sold for SellDiamonds instead. A chest the account lacks
        /// answers ItemNotFound.</summary>
        private static object OpenChest(Account account, JObject args)
        {
            string chestId = (string)args["ItemId"];
            ItemInstance chest = account.Inventory.FirstOrDefault(i => i.ItemId == chestId && i.RemainingUses > 0);
            if (chest == null)
                throw new CloudScriptError(PlayFabErrorCode.ItemNotFound, "No " + chestId + " to open");
            JToken table = Title("Chests")[chestId];
            int gold = (int)table["Gold"], diamonds = (int)table["Diamonds"], sellDiamonds = (int)table["SellDiamonds"];
            if (--chest.RemainingUses == 0)
                account.Inventory.Remove(chest);

            var items = new Dictionary<string, string>();
            var sold = new List<object>();
            foreach (JProperty catalog in ((JObject)table["Items"]).Properties().OrderBy(c => random.Next()).Take((int)table["Draws"]).ToList())
            {
                JArray ids = (JArray)catalog.Value;
                string itemId = (string)ids[random.Next(ids.Count)];
                if (account.Inventory.Any(i => i.CatalogVersion == catalog.Name && i.ItemId == itemId))
                {
                    sold.Add(new { CatalogVersion = catalog.Name, ItemId = itemId, Diamonds = sellDiamonds });
                }
                else
                {
                    Grant(account, catalog.Name, itemId);
                    items[catalog.Name] = itemId;
                }
            }
            AddCurrency(account, "GO", gold);
            AddCurrency(account, "DI", diamonds + sold.Count * sellDiamonds);
            return new { IsOpened = true, Gold = gold, Diamonds = diamonds, Items = items, SelledItems = sold };
        }

        /// <summary>A code of "Codes" (code to the items it grants, each {"CatalogVersion",
        /// "ItemId"}) grants them, once an account; any other code answers CouponCodeNotFound.</summary>
        private static object RedeemCode(Account account, JObject args)
        {
            string code = (string)args["Code"];
            JToken items = Title("Codes")[code];
            if (items == null)
                throw new CloudScriptError(PlayFabErrorCode.CouponCodeNotFound, "No code " + code);
            if (account.RedeemedCodes.Contains(code))
                throw new CloudScriptError(PlayFabErrorCode.CouponAlreadyRedeemed, "Code " + code + " was redeemed already");
            account.RedeemedCodes.Add(code);
            return new
            {
                GrantedItems = items.Select(item => Grant(account, (string)item["CatalogVersion"], (string)item["ItemId"])).ToList(),
                RevokedItems = new ItemInstance[0]
            };
        }

        /// <summary>Stacks one on the account's instance of the item, or starts one.</summary>
        private static ItemInstance Grant(Account account, string catalog, string itemId)
        {
            ItemInstance owned = account.Inventory.FirstOrDefault(i => i.ItemId == itemId && i.CatalogVersion == catalog);
            if (owned == null)
            {
                owned = new ItemInstance { ItemId = itemId, CatalogVersion = catalog, RemainingUses = 0 };
                account.Inventory.Add(owned);
            }
            owned.RemainingUses++;
            return new ItemInstance { ItemId = itemId, CatalogVersion = catalog, RemainingUses = owned.RemainingUses };
        }

        private static void AddCurrency(Account account, string currency, int amount)
        {
            int held;
            account.VirtualCurrency.TryGetValue(currency, out held);
            account.VirtualCurrency[currency] = held + amount;
        }

        #endregion

        #region Match

        /// <summary>The player's finished match, from "MatchRewards": experience and gold for
        /// playing (Base), for the score against the best one (Performance) and for a win; the
        /// level-up rewards when the player's or the hero's experience passes a step of
        /// "LevelExperience"; the Elo change (EloK, from StartElo) of the mode's rating and
        /// leaderboard; the hero's stats in that arena and mode; a chest of Chests, ChestChance
        /// percent of the time.</summary>
        private static object EndMatch(Account caller, JObject args)
        {
            Account account = Accounts.First(a => a.PlayFabId == (string)args["PlayFabId"]);
            JToken rewards = Title("MatchRewards");
            bool win = (bool)args["Win"];
            int maxScore = (int)args["MaxScore"], mode = (int)args["GameMode"];
            int baseExperience = (int)rewards["BaseExperience"], baseMoney = (int)rewards["BaseMoney"];
            int ponderagedExperience = maxScore > 0 ? (int)rewards["PerformanceExperience"] * (int)args["TotalScore"] / maxScore : 0;
            int ponderagedMoney = maxScore > 0 ? (int)rewards["PerformanceMoney"] * (int)args["TotalScore"] / maxScore : 0;
            int winExperience = win ? (int)rewards["WinExperience"] : 0, winMoney = win ? (int)rewards["WinMoney"] : 0;
            int experience = baseExperience + ponderagedExperience + winExperience;

            string value;
            int playerExperience = account.ReadOnlyData.TryGetValue("PlayerExperience", out value) ? int.Parse(value) : 0;
            bool playerLevelup = Level(playerExperience) < Level(playerExperience + experience);
            account.ReadOnlyData["PlayerExperience"] = (playerExperience + experience).ToString();
            JObject characters = Data(account, "Characters");
            JObject hero = Child(characters, (string)args["Character"]);
            int heroExperience = (int?)hero["Experience"] ?? 0;
            bool heroLevelup = Level(heroExperience) < Level(heroExperience + experience);
            hero["Experience"] = heroExperience + experience;

            JObject elo = Data(account, "ELO");
            int rating = (int?)elo[GameModes[mode]] ?? (int)rewards["StartElo"];
            double expected = 1 / (1 + Math.Pow(10, ((int)args["EnemyTeamElo"] - (int)args["TeamElo"]) / 400.0));
            int eloDelta = (int)Math.Round((int)rewards["EloK"] * ((win ? 1 : 0) - expected));
            elo[GameModes[mode]] = rating + eloDelta;
            if (mode < Rankings.Length)
                account.Statistics[Rankings[mode]] = rating + eloDelta;

            JObject stats = Stats(characters, args["Character"], args);
            Add(stats, win ? "WinGames" : "LoseGames", 1);
            Add(stats, "TotalTime", (long)args["TimePlayed"]);
            foreach (string stat in new[] { "Damage", "Assists", "Stopped", "EpicStopped", "Combo" })
                Add(stats, "Total" + stat, (long)args[stat]);
            stats["Ranking"] = rating + eloDelta;
            stats["MaxRanking"] = Math.Max((int?)stats["MaxRanking"] ?? 0, rating + eloDelta);
            account.ReadOnlyData["Characters"] = characters.ToString(Formatting.None);
            account.ReadOnlyData["ELO"] = elo.ToString(Formatting.None);

            JToken none = new JObject { { "Gold", 0 }, { "Diamonds", 0 } };
            JToken playerRewards = playerLevelup ? rewards["PlayerLevelUp"] : none;
            JToken heroRewards = heroLevelup ? rewards["CharacterLevelUp"] : none;
            AddCurrency(account, "GO", baseMoney + ponderagedMoney + winMoney + (int)playerRewards["Gold"] + (int)heroRewards["Gold"]);
            AddCurrency(account, "DI", (int)playerRewards["Diamonds"] + (int)heroRewards["Diamonds"]);
            JArray chests = (JArray)rewards["Chests"];
            string chest = random.Next(100) < (int)rewards["ChestChance"] ? (string)chests[random.Next(chests.Count)] : null;
            if (chest != null)
                Grant(account, "Chest", chest);

            return new
            {
                BaseExperience = baseExperience,
                PonderagedExperience = ponderagedExperience,
                WinExperience = winExperience,
                BaseMoney = baseMoney,
                PonderagedMoney = ponderagedMoney,
                WinMoney = winMoney,
                PlayerLevelup = playerLevelup,
                PlayerLevelUpRewards = playerRewards,
                CharacterLevelUpRewards = heroRewards,
                ELODelta = eloDelta,
                RandomChest = chest
            };
        }

        /// <summary>Counts an abandoned game on each player's hero, in that arena and mode.</summary>
        private static object AbandoneMatch(Account caller, JObject args)
        {
            foreach (JToken player in (JArray)args["Players"])
            {
                Account account = Accounts.First(a => a.PlayFabId == (string)player["PlayFabId"]);
                JObject characters = Data(account, "Characters");
                Add(Stats(characters, player["Character"], args), "AbandonedGames", 1);
                account.ReadOnlyData["Characters"] = characters.ToString(Formatting.None);
            }
            return new { };
        }

        /// <summary>Ranked matches open at the level "RankedMinLevel"; below it the call fails.</summary>
        private static object CanParticipateInRanked(Account account, JObject args)
        {
            string value;
            int level = Level(account.ReadOnlyData.TryGetValue("PlayerExperience", out value) ? int.Parse(value) : 0);
            int minLevel = (int)Title("RankedMinLevel");
            if (level < minLevel)
                throw new Exception("Ranked matches open at level " + minLevel + "; the player is at level " + level);
            return new { };
        }

        /// <summary>As the game counts it: 1, and one more for each step of "LevelExperience"
        /// the experience passes.</summary>
        private static int Level(int experience)
        {
            int level = 1;
            foreach (JToken step in Title("LevelExperience"))
            {
                if (experience < (int)step)
                    break;
                experience -= (int)step;
                level++;
            }
            return level;
        }

        /// <summary>The hero's stats in the match's arena ("Arena" and its number) and mode.</summary>
        private static JObject Stats(JObject characters, JToken character, JObject args)
        {
            return Child(Child(Child(Child(characters, (string)character), "stats"), "Arena" + args["Arena"]), GameModes[(int)args["GameMode"]]);
        }

        private static void Add(JObject stats, string name, long amount)
        {
            stats[name] = ((long?)stats[name] ?? 0) + amount;
        }

        #endregion

        private static JToken Title(string key)
        {
            return JToken.Parse(TitleData[key]);
        }

        private static JObject Data(Account account, string key)
        {
            string value;
            return account.ReadOnlyData.TryGetValue(key, out value) ? JObject.Parse(value) : new JObject();
        }

        private static JObject Child(JObject parent, string name)
        {
            JObject child = parent[name] as JObject;
            if (child == null)
                parent[name] = child = new JObject();
            return child;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The backend's cloud functions, called through SaveDataServer as the windows call them, on the
    // title data they read.
    public partial class BackendTests
    {
        [Fact]
        public void ACodeGrantsAChestOnceAndTheChestDrawsFromItsTable()
        {
            PlayFabBackend.TitleData["Codes"] = "{\"WELCOME\": [{\"CatalogVersion\": \"Chest\", \"ItemId\": \"orangeChest\"}]}";
            PlayFabBackend.TitleData["Chests"] = "{\"orangeChest\": {\"Gold\": 300, \"Diamonds\": 0, \"Draws\": 2, \"SellDiamonds\": 25, \"Items\": {\"Avatar\": [\"avatar001\"], \"Frame\": [\"frame002\"]}}}";
            Player("ana", "_PC_Ana").Inventory.Add(new ItemInstance { CatalogVersion = "Avatar", ItemId = "avatar001", RemainingUses = 1 });
            SignIn("ana");
            SaveDataServer server = SaveDataManager.Server;
            List<PlayFabCallback<RedeemCodeCallbackData>> redeemed = new List<PlayFabCallback<RedeemCodeCallbackData>>();
            foreach (string code in new[] { "WELCOME", "WELCOME", "welcome" })
                server.RedeemCode(code, redeemed.Add);
            Assert.Equal("orangeChest", redeemed[0].success.GrantedItems.Single().ItemId);
            Assert.Equal(PlayFabErrorCode.CouponAlreadyRedeemed, redeemed[1].error.Error);
            Assert.Equal(PlayFabErrorCode.CouponCodeNotFound, redeemed[2].error.Error);
            Assert.Equal(1, SaveDataManager.Data.GetNumberChest()[3]);

            List<PlayFabCallback<OpenChestCallbackData>> opened = new List<PlayFabCallback<OpenChestCallbackData>>();
            server.OpenChest("orangeChest", opened.Add);
            server.OpenChest("orangeChest", opened.Add);
            OpenChestCallbackData chest = opened[0].success;
            Assert.True(chest.IsOpened);
            Assert.Equal(300, chest.Gold);
            Assert.Equal("frame002", chest.Items["Frame"]);
            Assert.Equal("avatar001", chest.SelledItems.Single().ItemId);   // owned already: sold
            Assert.Equal(PlayFabErrorCode.ItemNotFound, opened[1].error.Error);
            Assert.Equal(0, SaveDataManager.Data.GetNumberChest()[3]);
            Assert.Equal(300, SaveDataManager.Data.VirtualCurrency["GO"]);
            Assert.Equal(25, SaveDataManager.Data.VirtualCurrency["DI"]);
        }

        [Fact]
        public void EndMatchRecordsTheMatchAndAnswersItsRewards()
        {
            PlayFabBackend.TitleData["LevelExperience"] = "[300, 400]";
            PlayFabBackend.TitleData["RankedMinLevel"] = "2";
            PlayFabBackend.TitleData["MatchRewards"] = "{\"BaseExperience\": 100, \"PerformanceExperience\": 100, \"WinExperience\": 100, \"BaseMoney\": 10, \"PerformanceMoney\": 20, \"WinMoney\": 30, "
                + "\"PlayerLevelUp\": {\"Gold\": 200, \"Diamonds\": 0}, \"CharacterLevelUp\": {\"Gold\": 0, \"Diamonds\": 5}, \"StartElo\": 1200, \"EloK\": 32, \"ChestChance\": 100, \"Chests\": [\"orangeChest\"]}";
            Player("ana", "_PC_Ana").ReadOnlyData["PlayerExperience"] = "100";
            SignIn("ana");
            SaveDataServer server = SaveDataManager.Server;
            int mode = (int)WoRTools.GameMode.Mode1vs1Ranked;
            List<bool> canRank = new List<bool>();
            EndMatchCallbackData rewards = null;
            server.CanParticipateInRanked(answer => canRank.Add(answer.isSuccess));
            server.EndMatch(server.PlayfabId, "Korban", true, 1, mode, 50, 100, 90, 7, 1, 2, 0, 3, 1200, 1200, answer => rewards = answer.success);
            server.AbandoneMatch(new List<PlayerAbandoneMatch> { new PlayerAbandoneMatch { Character = "Korban", PlayFabId = server.PlayfabId } }, 1, mode, null);
            server.CanParticipateInRanked(answer => canRank.Add(answer.isSuccess));

            Assert.Equal(new[] { false, true }, canRank);   // level 1, then 2
            Assert.Equal(new[] { 100, 50, 100, 10, 10, 30 }, new[] { rewards.BaseExperience, rewards.PonderagedExperience, rewards.WinExperience, rewards.BaseMoney, rewards.PonderagedMoney, rewards.WinMoney });
            Assert.True(rewards.PlayerLevelup);   // 100 + 250 passes 300
            Assert.Equal(200, rewards.PlayerLevelUpRewards.Gold);
            Assert.Equal(0, rewards.CharacterLevelUpRewards.Diamonds);   // the hero's 250 doesn't
            Assert.Equal(16, rewards.ELODelta);
            Assert.Equal("orangeChest", rewards.RandomChest);
            SaveData data = SaveDataManager.Data;
            Assert.Equal(350, data.PlayerExperience);
            Assert.Equal(250, data.Players[0]["Korban"].Experience);
            SaveData.GameStats stats = data.Players[0]["Korban"].stats.Arena1.GameMode1vs1Ranked;
            Assert.Equal(new long[] { 1, 0, 1, 90, 7, 1216 }, new long[] { stats.WinGames, stats.LoseGames, stats.AbandonedGames, stats.TotalTime, stats.TotalDamage, stats.MaxRanking });
            Assert.Equal(1216, data.ELO.GameMode1vs1Ranked);
            Assert.Equal(250, data.VirtualCurrency["GO"]);
            Assert.Equal(1, data.GetNumberChest()[3]);
        }

        static PlayFabBackend.Account Player(string device, string name)
        {
            PlayFabBackend.Account account = new PlayFabBackend.Account { CustomId = device, PlayFabId = device.ToUpperInvariant(), DisplayName = name };
            PlayFabBackend.Accounts.Add(account);
            return account;
        }

        static void SignIn(string device)
        {
            PlayerPrefs.SetString("PlayFabCustomId", device);
            SaveDataManager.Server.Login();
        }
    }
}

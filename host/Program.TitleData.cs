// The backend's title data, as the game's sync and the backend's cloud functions (stubs/PlayFab)
// read it: the version data, the level steps, the match rewards, the chests' tables and the codes.
// Made-up players beside the person's: Bob, to send a friend request to, and Eve, who sends one to
// the person once the main menu is first loaded.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using UnityEngine.SceneManagement;

static partial class Program
{
    internal static partial void RegisterTitleData()
    {
        PlayFabBackend.TitleData["Version"] = "01.00";
        PlayFabBackend.TitleData["RedirectVersions"] = "{\"PC\": {\"Version\": \"01.00\", \"Port\": \"5056\"}}";
        // The game's level steps (SaveData.AcumulativeExperience).
        PlayFabBackend.TitleData["LevelExperience"] = "[300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200]";
        PlayFabBackend.TitleData["RankedMinLevel"] = "1";
        PlayFabBackend.TitleData["MatchRewards"] = JsonConvert.SerializeObject(new
        {
            BaseExperience = 100, PerformanceExperience = 100, WinExperience = 100,
            BaseMoney = 50, PerformanceMoney = 50, WinMoney = 100,
            PlayerLevelUp = new { Gold = 200, Diamonds = 0 },
            CharacterLevelUp = new { Gold = 0, Diamonds = 10 },
            StartElo = 1200, EloK = 32,
            ChestChance = 100, Chests = new[] { "orangeChest" }
        });
        // Each chest gives more gold and, from purple on, two items; the items are the menu's
        // catalog ids (FirstScene.MenuAssets).
        string[] chests = { "greenChest", "blueChest", "purpleChest", "orangeChest" };
        PlayFabBackend.TitleData["Chests"] = new JObject(chests.Select((chest, i) => new JProperty(chest, JObject.FromObject(new
        {
            Gold = 100 * (i + 1), Diamonds = 0, Draws = i < 2 ? 1 : 2, SellDiamonds = 10 * (i + 1),
            Items = new
            {
                Avatar = Enumerable.Range(1, 10).Select(n => "avatar" + n.ToString("D3")),
                Frame = Enumerable.Range(1, 5).Select(n => "frame" + n.ToString("D3")),
                Pose = new[] { "Korban", "Sakara" }.Select(hero => hero + "Pose001")
            }
        })))).ToString(Formatting.None);
        PlayFabBackend.TitleData["Codes"] = "{\"WELCOME\": [{\"CatalogVersion\": \"Chest\", \"ItemId\": \"orangeChest\"}, {\"CatalogVersion\": \"Avatar\", \"ItemId\": \"avatar020\"}, {\"CatalogVersion\": \"Frame\", \"ItemId\": \"frame003\"}]}";

        PlayFabBackend.Accounts.Add(new PlayFabBackend.Account { CustomId = "made-up-bob", PlayFabId = "B0B0000000000001", DisplayName = "_PC_Bob" });
        PlayFabBackend.Account eve = new PlayFabBackend.Account { CustomId = "made-up-eve", PlayFabId = "E7E0000000000001", DisplayName = "_PC_Eve" };
        PlayFabBackend.Accounts.Add(eve);
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            PlayFabBackend.Account person = PlayFabBackend.Accounts.FirstOrDefault(a => a.PlayFabId == SaveDataManager.Server.PlayfabId);
            if (scene.name != "MainMenu" || person == null || eve.Friends.Count > 0)
                return;
            PlayFabBackend.CloudScript["AddFriend"](eve, new JObject { { "FriendName", person.DisplayName } });
            Say("Eve sends a friend request to " + person.DisplayName);
        };
    }
}

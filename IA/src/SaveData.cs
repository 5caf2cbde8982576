/*
 * Holds one player's saved profile: user name, inventory, experience, ratings, per-slot character
 * progress, currency and friends, with defaults built in the constructor. Nested classes hold
 * character progress and per-mode statistics. The helper methods strip or detect platform tags in
 * user names and convert between catalog item ids and numeric indices. They also query the
 * inventory by catalog, count chests, track which items were already visited, and filter friends
 * by tag.
 */
using PixelCustomMenuSystem;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.Linq;



/// <summary>
/// Class containing player data. Data should be serializable. This data fields are saved when LOAD.
/// </summary>
[Serializable]
public class SaveData
{
    #region Constants
    /// <summary>
    /// Every name here, "None" included, becomes a key in each Players dictionary, so adding a name
    /// adds a Character to every slot.
    /// </summary>
    public static readonly string[] CHARACTERS = new string[] { "None", "Korban", "Ryunosuke", "Mendelae", "Pryckon", "Ylwa", "Zythrall", "Darcey", "Sakara" };
    /// <summary>
    /// These tags are embedded in user names; the cleaning and platform methods below search for
    /// them.
    /// </summary>
    public static string PCTAG = "_PC_";
    public static string PSNTAG = "_PSN_";

    /// <summary>
    /// GetFriends turns a member into a friend tag by appending its name to FRIENDSTAG, so renaming
    /// a member changes which tags match.
    /// </summary>
    public enum FriendTag { ACCEPTED, RECEIVED, SENDED, DECLINED, BANNED};
    public static string FRIENDSTAG = "_FRIENDS_";

    private const int MAXPLAYERS = 4;

    #endregion


    #region CONTENTS
    public int version;
    //User general
    public string UserName;
    public string Email;
    public string[] UserTeams;
    public ItemInstance[] Inventory;
    public int PlayerExperience;

    public Elo ELO;

    public int MatchesToPromote;

    public int[] RankingELO;

    public ProfileData ProfileInfo;
    
    /// <summary>
    /// Entries are compared by ItemId and CatalogVersion in the visited checks below.
    /// </summary>
    public List<CatalogitemBreadcrump> visitedItems;
    public Dictionary<string, Dictionary<string, string>> redirectVersions;
    
    [Serializable]
    public class ArenaStats
    {
        public Stats Arena1;
        public Stats Arena2;

        public ArenaStats()
        {
            Arena1 = new Stats();
            Arena2 = new Stats();
        }
    }

    /// <summary>
    /// Progress for one character; Pose starts at -1.
    /// </summary>
    public class Character
    {
        public int Experience;
        public ArenaStats stats;
        public TalentManager talents;
        public SkinData Skins;
        public int Pose;

        public Character()
        {
            Pose = -1;
            Experience = 0;
            stats = new ArenaStats();
            Skins = new SkinData();
            talents = new TalentManager();
        }
    }

    public int[] AcumulativeExperience = new int[]{ 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };

    public Dictionary<string, int> VirtualCurrency;

    //Games Casters
    public Dictionary<string, Character>[] Players;
    public string playfabVersion = "-1";

    //PlayFab Friends
    public FriendInfo[] Friends;

    #endregion CONTENTS


    #region INITIALIZATION
    /// <summary>
    /// Collections start empty rather than null, so the Length and foreach loops in the helpers run
    /// on a fresh instance.
    /// </summary>
    public SaveData()
    {
		UserName = string.Empty;
        Email = string.Empty;
        UserTeams = new string[0];
        Inventory = new ItemInstance[0];
        visitedItems = new List<CatalogitemBreadcrump>();
        PlayerExperience = 0;
        VirtualCurrency = new Dictionary<string, int>();
        Players = new Dictionary<string, Character>[4];
        Friends = new FriendInfo[0];

        // Four slots, each a fresh dictionary with a new Character per CHARACTERS entry, for 4
        // times 9 Character objects.
        for (int i = 0; i < 4; i++)
        {
            Dictionary<string, Character> character = new Dictionary<string, Character>();
            
            foreach (string _character in CHARACTERS)
            {
                character.Add(_character, new Character());
            }
            
            Players[i] = character;
        }

        ELO = new Elo();
        MatchesToPromote = 10;
        // Six ascending values, fixed by the constructor.
        RankingELO = new int[6]{ 1100, 1500, 1800, 2000, 2200, 2400 };

		ProfileInfo = new ProfileData (0, 0);
    }
    #endregion INITIALIZATION
	
	#region UTILITY

    /// <summary>
    /// Gets the clean user name.
    /// </summary>
    /// <returns>The clean user name.</returns>
	public string GetCleanUserName()
    {
		// Every occurrence of both tags is removed: "_PC_Name" gives "Name".
		return UserName.Replace (PCTAG, string.Empty).Replace(PSNTAG, string.Empty);
	}
    /// <summary>
    /// Gets the clean user name.
    /// </summary>
    /// <returns>The clean user name.</returns>
    /// <param name="_username">Username.</param>
    public static string GetCleanUserName(string _username)
    {
        return _username.Replace(PCTAG, string.Empty).Replace(PSNTAG, string.Empty);
    }

    /// <summary>
    /// Get the platform tag by name
    /// </summary>
    /// <returns>0 -> PS4 platform, 1 -> PC platform, and -1 other</returns>
    /// <param name="name">name of the user</param>
    public int GetPlatformIndex(string name)
    {
        int returnValue = -1;

        // The PSN tag is checked first, so a name holding both tags gives 0; a name with neither
        // gives -1.
        if (name.Contains(PSNTAG))
            returnValue = 0;
        else if (name.Contains(PCTAG))
            returnValue = 1;

        return returnValue;

    }

    /// <summary>
    /// Get plataform tag by index
    /// </summary>
    /// <param name="index"> 0-> PS4 platform, 1-> PC platform, any other-> pc plataform</param>
    /// <returns></returns>
    /// 
    public string GetPlatformTagByIndex(int index)
    {

        // Any index other than 0, including -1, gives the PC tag.
        if (index == 0)
            return PSNTAG;
        else
            return PCTAG;

    }

    /// <summary>
    /// Get team index from itemID
    /// </summary>
    /// <param itemID="name">item id</param>
    /// <returns>-1 if not find</returns>
    /// 
    public int GetIndexFromItemID(string itemID, string catalogType)
    {
        string tmp = null;
        int returnValue = -1;

            // Avatar and Frame strip the prefix and parse the rest, so "avatar012" gives 12; a
            // non-numeric remainder makes int.Parse throw FormatException. Pose, Chat and unknown
            // catalogs give -1.
            switch (catalogType)
            {
            case "Avatar":
                tmp = itemID.Replace("avatar", string.Empty);
                returnValue = int.Parse(tmp);
                break;

            case "Frame":
                tmp = itemID.Replace("frame", string.Empty);
                returnValue = int.Parse(tmp);
                break;

            case "SkinPiece":
                // The hero name comes from the hero index HeroPanelWindowController reports at
                // call time, so the result depends on which hero that is.
                string itemName = HeroNames.GetHeroNameWithRandomAtEnd(HeroPanelWindowController.GetCurrentHeroIndex());

                if (itemID.Contains(itemName))
                {
                    tmp = itemID.Replace(itemName, string.Empty);
                    // Returns the piece slot, not the item's number. The first match in the order
                    // Head, Chest, Arms, Legs, Item, Body wins, and the result is -1 if none
                    // matches or the hero name is absent.
                    if (tmp.Contains("Head"))
                    {
                        returnValue = 0;
                        break;
                    }
                    else if (tmp.Contains("Chest"))
                    {
                        returnValue = 1;
                        break;
                    }
                    else if (tmp.Contains("Arms"))
                    {
                        returnValue = 2;
                        break;
                    }
                    else if (tmp.Contains("Legs"))
                    {
                        returnValue = 3;
                        break;
                    }
                    else if (tmp.Contains("Item"))
                    {
                        returnValue = 4;
                        break;
                    }
                    else if (tmp.Contains("Body"))
                    {
                        returnValue = 5;
                        break;
                    }
                }
                else
                {
                    break;
                }
                break;

            case "SkinSet":
                int currentHeroIndex = HeroPanelWindowController.GetCurrentHeroIndex();

                string itemNameSet = HeroNames.GetHeroNameWithRandomAtEnd(currentHeroIndex);
                if (itemID.Contains(itemNameSet))
                {
                    // Parses the last three characters, so an id ending in "007" gives 7. An id
                    // shorter than three characters throws, and a non-numeric tail makes int.Parse
                    // throw.
                    tmp = itemID.Substring(itemID.Length - 3);
                    returnValue = int.Parse(tmp);
                    break;
                }
                else
                    break;

            case "Pose":
                break;

            case "Chat":
                break;

            default:

                break;
            }

        return returnValue;
    }

    /// <summary>
    /// Get item id from team index
    /// </summary>
    /// <param index="name">item catalog</param>
    /// <returns>-1 if not find</returns>
    /// 
    public string GetItemIDFromIndex(int index, string catalogType, int selectedSkinPiece = -1)
    {
        string indexString;
        string returnValue = null;

        
        // D3 pads to three digits: 7 gives "007", while 1234 stays "1234".
        indexString = index.ToString("D3");

        switch (catalogType)
        {
            case "Avatar":
                returnValue = "avatar";
                break;

            case "Frame":
                returnValue = "frame";
                break;

            case "Skin":
                
                // Builds hero name + piece + "Piece" + number, where a piece outside 0 to 5 adds
                // nothing. GetIndexFromItemID handles piece ids under "SkinPiece", not "Skin".
                string itemName = HeroNames.GetHeroNameWithRandomAtEnd(HeroPanelWindowController.GetCurrentHeroIndex());

                returnValue = itemName;

                switch (selectedSkinPiece)
                {
                    case 0:
                        returnValue += "Head";
                        break;
                    case 1:
                        returnValue += "Chest";
                        break;
                    case 2:
                        returnValue += "Arms";
                        break;
                    case 3:
                        returnValue += "Legs";
                        break;
                    case 4:
                        returnValue += "Item";
                        break;
                    case 5:
                        returnValue += "Body";
                        break;
                    default:
                        
                        break;
                }

                returnValue += "Piece";

                break;
            case "Pose":

                break;

            case "Chat":

                break;

            default:

                break;
        }

        // For Pose, Chat and unknown catalogs returnValue is null, and concatenating null yields
        // just the number, such as "007". Avatar with 7 gives "avatar007", which
        // GetIndexFromItemID maps back to 7.
        return returnValue + indexString;

    }

    /// <summary>
    /// Get List with all item names inside a catalog
    /// </summary>
    /// <param catalogName=""> catalog name</param>
    /// <returns>"" array if empty</returns>
    /// 
    public List<string> GetItemsByCatalogName(string catalogName)
    {
        var getFoundedElements = new List<string>();

        // Matches on CatalogVersion and returns item ids, or an empty list if nothing matches.
        for (int i = 0; i < Inventory.Length; i++)
        {
            if (Inventory[i].CatalogVersion == catalogName)
                getFoundedElements.Add(Inventory[i].ItemId);
        }

        return getFoundedElements;
    }

    // <summary>
    /// Get Item instance by name
    /// </summary>
    /// <param catalogName=""> catalog name</param>
    /// <returns>"" array if empty</returns>
    /// 
    public List<ItemInstance> GetItemsInstanceByCatalogName(string catalogName)
    {
        var getFoundedElements = new List<ItemInstance>();

        for (int i = 0; i < Inventory.Length; i++)
        {
            if (Inventory[i].CatalogVersion == catalogName)
                getFoundedElements.Add(Inventory[i]);
        }

        return getFoundedElements;
    }

    #endregion UTILITY

    #region AUXILIAR

    /// <summary>
    /// Check if the itemID is already in your inventoy, and if is in the right catalog
    /// </summary>
    /// <param name="catalogName">Name of the catalog your are checking</param>
    /// <param name="itemId">Name of the skin that yu have</param>
    /// <returns></returns>
    /// 

    
    public bool IsInInventory(string catalogName, string itemId)
    {
        for (int i = 0; i < Inventory.Length; ++i)
        {
            // Both the catalog and the id must match.
            if (Inventory[i].CatalogVersion == catalogName && Inventory[i].ItemId == itemId)
                return true;
        }

        return false;
    }

    public bool IsElementInVisitedList(string itemId)
    {
        var find = false;

        //First we find if the item is inside our visitedItems list
        foreach (var item in visitedItems)
        {
            // Matches by id only, whatever the visited entry's catalog.
            if (item.ItemId == itemId)
            {
                find = true;
                break;
            }
        }

        return find;
    }

    public int[] GetNumberChest()
    {
        // Slots in order are green, blue, purple, orange. A later entry with the same id
        // overwrites the count rather than adding to it, and an entry with null RemainingUses
        // leaves its slot at 0.
        int[] totalChest = new int[4];

        for (int i = 0; i < Inventory.Length; ++i)
        {
            if(Inventory[i].ItemId == "greenChest")
            {
                if (Inventory[i].RemainingUses != null)
                {
                    totalChest[0] = (int)Inventory[i].RemainingUses;
                    // A matched chest skips the remaining id checks for that entry.
                    continue;
                }
            }
            if (Inventory[i].ItemId == "blueChest")
            {
                if (Inventory[i].RemainingUses != null)
                {
                    totalChest[1] = (int)Inventory[i].RemainingUses;
                    continue;
                }
            }
            if (Inventory[i].ItemId == "purpleChest")
            {
                if (Inventory[i].RemainingUses != null)
                {
                    totalChest[2] = (int)Inventory[i].RemainingUses;
                    continue;
                }
            }
            if (Inventory[i].ItemId == "orangeChest")
            {
                if (Inventory[i].RemainingUses != null)
                {
                    totalChest[3] = (int)Inventory[i].RemainingUses;
                    continue;
                }
            }
        }

        return totalChest;
    }

    public bool HasThisCatalogItemsToVisit(string catalog)
    {
        //First check if we even have items in our inventory
        if (GetItemsByCatalogName(catalog).Count <= 0)
            return false;

        // With no visited entries, any owned item in the catalog counts as unvisited.
        if (visitedItems.Count <= 0)
            return true;

        var find = false;

        // Stops at the first owned item with no visited entry of the same catalog and id, and
        // returns true. Owning A and B with only A visited returns true; the result is false only
        // when every owned item was visited.
        foreach (var item in GetItemsByCatalogName(catalog))
        {
            find = false;

            foreach (var itemVisited in visitedItems)
            {
                if (itemVisited.CatalogVersion != catalog)
                    continue;

                if (itemVisited.ItemId == item)
                {
                    find = true;
                    break;
                }
            }

            if (!find)
                break;
        }

        return !find;
    }


    [Serializable]
    public class Elo
    {
        public int GameMode1vs1Ranked;
        public int GameMode2vs2Ranked;
        public int GameMode1vs1Unranked;
        public int GameMode2vs2Unranked;
        
        public Elo()
        {
            // All four modes start at 1200.
            GameMode1vs1Ranked = 1200;
            GameMode2vs2Ranked = 1200;
            GameMode1vs1Unranked = 1200;
            GameMode2vs2Unranked = 1200;
        }
    }

    [Serializable]
    public class GameStats
    {
        public int WinGames;
        public int LoseGames;
        public int AbandonedGames;
        public long TotalTime;

        //Player stats
        public int TotalDamage;
        public int TotalAssists;
        public int TotalStopped;
        public int TotalEpicStopped;
        public int TotalCombo;

        public int Ranking;
        public int MaxRanking;

        public GameStats()
        {

            WinGames = 0;
            LoseGames = 0;
            AbandonedGames = 0;
            TotalTime = 0;
            TotalDamage = 0;
            TotalAssists = 0;
            TotalStopped = 0;
            TotalEpicStopped = 0;
            TotalCombo = 0;
            Ranking = 0;
            MaxRanking = 0;
        }

        /// <summary>
        /// Computed on each read from the three counters, so it is not stored.
        /// </summary>
        public int TotalGames { get { return WinGames + LoseGames + AbandonedGames; } }
    }

    [Serializable]
    public class Stats
    {
        public GameStats GameMode1vs1Ranked;
        public GameStats GameMode2vs2Ranked;
        public GameStats GameMode1vs1Unranked;
        public GameStats GameMode2vs2Unranked;
        
        public Stats()
        {
            GameMode1vs1Ranked = new GameStats();
            GameMode2vs2Ranked = new GameStats();
            GameMode1vs1Unranked = new GameStats();
            GameMode2vs2Unranked = new GameStats();
        }
    }

    [Serializable]
    public class PlayFabNotification
    {
        public string NotificationType;
        public string Title;
        public string Description;

        public PlayFabNotification()
        {
            NotificationType = string.Empty;
            Title = string.Empty;
            Description = string.Empty;
        }
    }

    public class LeaderboardInfo
    {
        public string name;
        public int position;
        public int value;

        public LeaderboardInfo(string name, int position, int value)
        {
            this.name = name;
            this.position = position;
            this.value = value;
        }
    }

    /// <summary>
    /// Same strings as the catalog-type and prefix literals compared in the switches above.
    /// </summary>
    public const string AvatarTitle = "Avatar";
    public const string FrameTitle = "Frame";
    public const string SkinTitle = "Skin";
    public const string PoseTitle = "Pose";
    public const string ChatTitle = "Chat";
    public const string AvatarPrefix = "avatar";
    public const string FramePrefix = "frame";

    public FriendInfo[] GetFriends(FriendTag tag)
    {
        // Skips null friends, friends with no display name and friends with no tags. Keeps those
        // whose Tags include FRIENDSTAG plus the enum name, for example "_FRIENDS_ACCEPTED" for
        // ACCEPTED.
        return Friends.Where(friend => (friend != null) && !string.IsNullOrEmpty(friend.TitleDisplayName) && (friend.Tags != null) && friend.Tags.Contains(string.Format("{0}{1}", FRIENDSTAG, tag.ToString()))).ToArray();
    }

    public FriendInfo GetFriend(string name)
    {
        // string.Equals is an ordinal, case-sensitive comparison; the first match is returned, or
        // null when none matches.
        return Friends.Where(friend => friend != null).FirstOrDefault(friend => string.Equals(friend.TitleDisplayName, name));
    }

    #endregion AUXILIAR
}

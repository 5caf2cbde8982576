using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the player's SaveData and the backend layer (SaveDataServer) that fills it. The data lasts
/// on the device in PlayerPrefs, encrypted with CryptoHelper, so a restart or an offline start finds
/// the last one saved. The level helpers read experience in the data's AcumulativeExperience steps:
/// level 1 starts at 0 and each entry is what one level takes to the next.
/// </summary>
public static class SaveDataManager
{
    private const string SaveDataKey = "SaveData";

    private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

    private static SaveData data;
    private static SaveDataServer server;

    public static SaveData Data
    {
        get
        {
            if (data == null)
            {
                data = Load();
            }
            return data;
        }
    }

    /// <summary>
    /// Lazily creates the server on its own GameObject, kept across scene loads.
    /// </summary>
    public static SaveDataServer Server
    {
        get
        {
            if (server == null)
            {
                GameObject go = new GameObject("SaveDataServer");
                Object.DontDestroyOnLoad(go);
                server = go.AddComponent<SaveDataServer>();
            }
            return server;
        }
    }

    public static void Save()
    {
        byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Data));
        PlayerPrefs.SetString(SaveDataKey, Encoding.UTF8.GetString(CryptoHelper.Encrypt(json)));
        PlayerPrefs.Save();
    }

    private static SaveData Load()
    {
        if (!PlayerPrefs.HasKey(SaveDataKey))
        {
            return new SaveData();
        }

        byte[] stored = Encoding.UTF8.GetBytes(PlayerPrefs.GetString(SaveDataKey));
        // A record that does not decrypt gives no text, and so a fresh SaveData.
        string json = Encoding.UTF8.GetString(CryptoHelper.Decrypt(stored));
        return JsonConvert.DeserializeObject<SaveData>(json, jsonSettings) ?? new SaveData();
    }

    public static int GetLevel(int experience)
    {
        int[] steps = Data.AcumulativeExperience;
        int level = 1;
        for (int i = 0; i < steps.Length && experience >= steps[i]; i++)
        {
            experience -= steps[i];
            level++;
        }
        return level;
    }

    /// <summary>
    /// The experience the level spans up to the next one; 0 for the last level, which has no next.
    /// </summary>
    public static int GetAmountExperienceOfLevel(int level)
    {
        int[] steps = Data.AcumulativeExperience;
        return level <= steps.Length ? steps[level - 1] : 0;
    }

    /// <summary>
    /// The experience still missing to reach the next level; 0 at the last level.
    /// </summary>
    public static int GetExperienceToNextLevel(int experience)
    {
        int[] steps = Data.AcumulativeExperience;
        int level = GetLevel(experience);
        if (level > steps.Length)
        {
            return 0;
        }
        // The first `level` steps add up to where the next level starts.
        return steps.Take(level).Sum() - experience;
    }

    /// <summary>
    /// How far into its current level the experience is, from 0 to 1, given what
    /// GetExperienceToNextLevel answered for it. The last level shows full.
    /// </summary>
    public static float GetPercentageCurrentLevel(int experience, int experienceToNextLevel)
    {
        int levelAmount = GetAmountExperienceOfLevel(GetLevel(experience));
        if (levelAmount == 0)
        {
            return 1f;
        }
        return (float)(levelAmount - experienceToNextLevel) / levelAmount;
    }
}

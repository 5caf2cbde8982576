/*
 * Holds, for six characters, four skin sets each, and each set is a display name paired with an
 * array of sprites assigned in the inspector. The class is data only: nothing here ties a name to
 * its sprites, checks the sprite counts, or picks a set.
 */
using UnityEngine;

/// <summary>
/// The sets are separate fields rather than arrays, so there is no indexed access; code that
/// chooses a set must reference each field directly, and adding a fifth set or a seventh character
/// means adding new fields.
/// </summary>
public class ScriptableSkinInfo : ScriptableObject
{
    //korban sets
    [Header("Korban Sets")]
    public string KorbanSet1Name;
    /// <summary>
    /// The pairing with KorbanSet1Name rests only on naming; the same holds for every Name/Sprites
    /// pair below.
    /// </summary>
    public Sprite[] KorbanSet1Sprites;
    
    public string KorbanSet2Name;
    public Sprite[] KorbanSet2Sprites;

    public string KorbanSet3Name;
    public Sprite[] KorbanSet3Sprites;

    public string KorbanSet4Name;
    public Sprite[] KorbanSet4Sprites;

    //ryunosuke sets
    [Header("Ryunosuke Sets")]
    public string RyunosukeSet1Name;
    public Sprite[] RyunosukeSet1Sprites;

    public string RyunosukeSet2Name;
    public Sprite[] RyunosukeSet2Sprites;

    public string RyunosukeSet3Name;
    public Sprite[] RyunosukeSet3Sprites;

    public string RyunosukeSet4Name;
    public Sprite[] RyunosukeSet4Sprites;

    //mendelae sets
    [Header("Mendelae Sets")]
    public string MendelaeSet1Name;
    public Sprite[] MendelaeSet1Sprites;

    public string MendelaeSet2Name;
    public Sprite[] MendelaeSet2Sprites;

    public string MendelaeSet3Name;
    public Sprite[] MendelaeSet3Sprites;

    public string MendelaeSet4Name;
    public Sprite[] MendelaeSet4Sprites;

    //pryckon sets
    [Header("Pryckon Sets")]
    public string PryckonSet1Name;
    public Sprite[] PryckonSet1Sprites;

    public string PryckonSet2Name;
    public Sprite[] PryckonSet2Sprites;

    public string PryckonSet3Name;
    public Sprite[] PryckonSet3Sprites;

    public string PryckonSet4Name;
    public Sprite[] PryckonSet4Sprites;

    //ylwa sets
    [Header("Ylwa Sets")]
    public string YlwaSet1Name;
    public Sprite[] YlwaSet1Sprites;

    public string YlwaSet2Name;
    public Sprite[] YlwaSet2Sprites;

    public string YlwaSet3Name;
    public Sprite[] YlwaSet3Sprites;

    public string YlwaSet4Name;
    public Sprite[] YlwaSet4Sprites;

    //zythrall sets
    [Header("Zythrall Sets")]
    public string ZythrallSet1Name;
    public Sprite[] ZythrallSet1Sprites;

    public string ZythrallSet2Name;
    public Sprite[] ZythrallSet2Sprites;

    public string ZythrallSet3Name;
    public Sprite[] ZythrallSet3Sprites;

    public string ZythrallSet4Name;
    public Sprite[] ZythrallSet4Sprites;
}

/// <summary>
/// Supplies fixed string identifiers as read-only static properties, grouped into main menu
/// entries, build slots, arenas, match modes and hero detail tabs. Each getter returns the same
/// literal on every call, so callers can compare these values with == against strings received
/// elsewhere instead of repeating the literals. In most members the value equals the property name,
/// but several differ, so callers should always go through the property rather than build the
/// string from its name.
/// </summary>
public static class ButtonName {

    public static string Home {
        get {
            return "Home";
        }
    }
    public static string Play
    {
        get
        {
            return "Play";
        }
    }
    public static string Heroe
    {
        get
        {
            return "Heroe";
        }
    }
    public static string League
    {
        get
        {
            return "League";
        }
    }
    public static string Group
    {
        get
        {
            return "Group";
        }
    }
    public static string Settings
    {
        get
        {
            return "Settings";
        }
    }
    public static string Chest
    {
        get
        {
            return "Chest";
        }
    }
    public static string Exit
    {
        get
        {
            return "Exit";
        }
    }

    /// <summary>
    /// Build slot identifiers come in pairs (1 and 2) for offensive and defensive basic builds,
    /// offensive and defensive ultimate builds, and special builds, with each value spelled exactly
    /// like its property.
    /// </summary>
    public static string OffensiveBasicBuild1
    {
        get
        {
            return "OffensiveBasicBuild1";
        }
    }
    public static string OffensiveBasicBuild2
    {
        get
        {
            return "OffensiveBasicBuild2";
        }
    }
    public static string DefensiveBasicBuild1
    {
        get
        {
            return "DefensiveBasicBuild1";
        }
    }
    public static string DefensiveBasicBuild2
    {
        get
        {
            return "DefensiveBasicBuild2";
        }
    }
    public static string OffensiveUltimateBuild1
    {
        get
        {
            return "OffensiveUltimateBuild1";
        }
    }
    public static string OffensiveUltimateBuild2
    {
        get
        {
            return "OffensiveUltimateBuild2";
        }
    }
    public static string DefensiveUltimateBuild1
    {
        get
        {
            return "DefensiveUltimateBuild1";
        }
    }
    public static string DefensiveUltimateBuild2
    {
        get
        {
            return "DefensiveUltimateBuild2";
        }
    }
    public static string SpecialBuild1
    {
        get
        {
            return "SpecialBuild1";
        }
    }
    public static string SpecialBuild2
    {
        get
        {
            return "SpecialBuild2";
        }
    }

    /// <summary>
    /// Arena identifiers; they are separate from the numeric arena value that FlowManager.LoadGame
    /// uses to pick a scene.
    /// </summary>
    public static string FirstArena
    {
        get
        {
            return "FirstArena";
        }
    }
    public static string SecondArena
    {
        get
        {
            return "SecondArena";
        }
    }

    public static string Local
    {
        get
        {
            return "Local";
        }
    }
    public static string Online
    {
        get
        {
            return "Online";
        }
    }
    /// <summary>
    /// The value puts the player count first ("1vs1Versus"), the reverse of the property name, so a
    /// string built from the property name would not match it.
    /// </summary>
    public static string Versus1vs1
    {
        get
        {
            return "1vs1Versus";
        }
    }
    /// <summary>
    /// The value is "1vs1IA", without the "Versus" prefix the property name carries.
    /// </summary>
    public static string Versus1vs1IA
    {
        get
        {
            return "1vs1IA";
        }
    }
    public static string Versus2vs2IA
    {
        get
        {
            return "2vs2IA";
        }
    }
    /// <summary>
    /// Same reversed ordering as Versus1vs1: the value is "2vs2Versus".
    /// </summary>
    public static string Versus2vs2
    {
        get
        {
            return "2vs2Versus";
        }
    }
    public static string OnlineNormal1vs1
    {
        get
        {
            return "OnlineNormal1vs1";
        }
    }
    public static string OnlineNormal2vs2
    {
        get
        {
            return "OnlineNormal2vs2";
        }
    }


    /// <summary>
    /// Unlike its neighbours, this value is not derived from the property name; it is the fixed
    /// name of the entry that starts the grid.
    /// </summary>
    public static string FirstCharacterOnGrid
    {
        get
        {
            return "Korban";
        }
    }
    /// <summary>
    /// Hero detail tab identifiers, each value spelled exactly like its property.
    /// </summary>
    public static string HeroGeneral
    {
        get
        {
            return "HeroGeneral";
        }
    }
    public static string HeroSkills
    {
        get
        {
            return "HeroSkills";
        }
    }
    public static string HeroTalents
    {
        get
        {
            return "HeroTalents";
        }
    }
    public static string HeroSkins
    {
        get
        {
            return "HeroSkins";
        }
    }
    public static string HeroStatistics
    {
        get
        {
            return "HeroStatistics";
        }
    }
    public static string HeroPoses
    {
        get
        {
            return "HeroPoses";
        }
    }
    public static string HeroStory
    {
        get
        {
            return "HeroStory";
        }
    }
}

using System;

/// <summary>
/// The measures of one match as a whole, handed with the players' measures to the IMetrics
/// stores when the match ends.
/// </summary>
[Serializable]
public class GeneralMetrics
{
    /// <summary>Client version, as VersionInfo gives it ("01.05").</summary>
    public string version;
    /// <summary>Match.Settings.GameMode as int.</summary>
    public int mode;
    /// <summary>Match.Settings.GameType as int.</summary>
    public int type;
    /// <summary>Match.Settings.ArenaType as int.</summary>
    public int arena;
    /// <summary>Winning team (1 or 2), 0 on a draw.</summary>
    public int winner;
    public float finalHP1;
    public float finalHP2;
    public float initialHP;
    public int serveMade;
    /// <summary>Serves that reached a goal before any hero shot.</summary>
    public int serveScored;
    /// <summary>Seconds from the first hero's initialization to the end.</summary>
    public float totalTime;
    /// <summary>Streaks started (streak reaching 1).</summary>
    public int streakMade;
    /// <summary>Streak steps, over all streaks.</summary>
    public int totalStreak;
}

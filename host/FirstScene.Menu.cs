// The GameSettings values the menu jobs read: the sync clock's ping window and the ping that
// still lets a search start, the time before a search turns into a match against the computer,
// the chance of the first arena, and the ratings that set the computer's difficulty.
static partial class FirstScene
{
    static partial void SetMenuSettings(GameSettings gameSettings)
    {
        // Seconds; the stand-in's ping is 0 ms.
        gameSettings.SyncClockSettings.QueueSize = 10;
        gameSettings.SyncClockSettings.MaxPingToStartMatchmaking = 0.3f;

        // Seconds of searching alone before a match against the computer.
        gameSettings.MatchmakingSettings.minTimeToPlayVsIA = 5;
        gameSettings.MatchmakingSettings.maxTimeToPlayVsIA = 10;
        gameSettings.MatchmakingSettings.Arena1Probability = 50;

        // Rising rating thresholds: up to 1000 easy, 1400 medium, 1800 hard, above that the hardest.
        gameSettings.MatchmakingSettings.easyEloDifficulty = 1000;
        gameSettings.MatchmakingSettings.mediumEloDifficulty = 1400;
        gameSettings.MatchmakingSettings.hardEloDifficulty = 1800;
    }
}

using System;

/// <summary>
/// Tells the gameplay scenes from the others (menu, transition, start). The gameplay scenes are the
/// arenas FlowManager.LoadGame loads, one per arena and player count.
/// </summary>
public static class SceneNames
{
    private static readonly string[] GamePlayScenes = { "Arena1", "Arena1 2vs2", "Arena2", "Arena2 2vs2" };

    public static bool IsGamePlayScene(string sceneName)
    {
        return Array.IndexOf(GamePlayScenes, sceneName) >= 0;
    }
}

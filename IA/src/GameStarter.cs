using PixelCustomMenuSystem;
using UnityEngine;

/// <summary>
/// Starts the battle. It lives with the GameNetworkManager, so it hears the start signal the hero
/// selection sends from the menu: the menu's canvases close while the arena loads. Once the
/// gameplay scene is loaded (GamePlaySceneLoaded, also after a restart or a rematch) it sets up the
/// scene's match with the scene's managers and creates the selected heroes; the assignment of the
/// last one starts the match observer and the rounds, which hide the loading screen.
/// </summary>
public class GameStarter : MonoBehaviour
{
    /// <summary>
    /// Heroes start this far from the middle line, team 1 on the left (as TestCreator places them).
    /// </summary>
    private const float SpawnDistance = 5f;
    /// <summary>
    /// In 2vs2 even player numbers start up the field and odd ones down.
    /// </summary>
    private const float SpawnSideDistance = 3f;

    private GameNetworkManager gameNetworkManager;

    public void Initialize(GameNetworkManager gameNetworkManager)
    {
        this.gameNetworkManager = gameNetworkManager;
        GameAction.onStartGameSignal.AddListener(OnStartGameSignal);
    }

    private void OnDestroy()
    {
        GameAction.onStartGameSignal.RemoveListener(OnStartGameSignal);
    }

    /// <summary>
    /// The selection is over and the arena is about to load: the menu's canvases close.
    /// </summary>
    private void OnStartGameSignal()
    {
        foreach (Canvas canvas in FindObjectsOfType<Canvas>())
        {
            canvas.enabled = false;
        }
    }

    /// <summary>
    /// Sets up the loaded arena: ControlSettings before the HUD, the HUD before the match (its
    /// goals refresh the HUD), the scores after the match (they read its walls), then the heroes
    /// in player order.
    /// </summary>
    public void StartBattle()
    {
        GameSettings gameSettings = gameNetworkManager.GameSettings;
        Match match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        GUIControlller guiController = GUIControlller.Instance;
        SoundManager soundManager = SoundManager.Instance;
        ScoreManager scoreManager = ScoreManager.Instance;
        RoundsManager roundsManager = FindObjectOfType<RoundsManager>();
        MatchObserver matchObserver = FindObjectOfType<MatchObserver>();
        ExternalAPISManager externalAPISManager = ExternalAPISManager.Instance;
        ChatSystemManager chatSystemManager = ChatSystemManager.Instance;
        ControlSettings controlSettings = ControlSettings.Instance;
        // Metrics are collected only offline or on the master client.
        MetricsController metricsController = null;
        if (!gameSettings.GameNetworkSettings.onlineMode || gameSettings.GameNetworkSettings.IsMasterClient())
        {
            metricsController = MetricsController.Instance;
        }

        controlSettings.Initialize(null);

        guiController.Initialize(gameSettings, soundManager, gameNetworkManager, match);
        guiController.SetActiveLoadingScreen(true);

        ArenaCollidersInitialize arenaColliders = gameSettings.GameNetworkSettings.singleMode
            ? gameSettings.MatchSettings.arenaColliders1vs1 : gameSettings.MatchSettings.arenaColliders2vs2;
        match.Initialize(gameSettings, Instantiate(arenaColliders), guiController, soundManager, scoreManager, roundsManager,
            matchObserver, externalAPISManager, chatSystemManager, metricsController);

        scoreManager.Initialize(gameNetworkManager);

        foreach (GameNetworkManager.HeroSelection selection in gameNetworkManager.CurrentHeroSelections)
        {
            HeroNetwork heroNetwork = CreateHero(selection, gameSettings.GameNetworkSettings.singleMode);

            // Online only this player's hero is set up here; the others are set up by their
            // players' InitializeRemote.
            if (gameSettings.GameNetworkSettings.onlineMode && selection.playerNumber != gameNetworkManager.GetPlayerNumber())
            {
                continue;
            }

            SkinData skinData = selection.skinData != null && selection.numberCharacter < selection.skinData.Length
                ? selection.skinData[selection.numberCharacter] : null;
            heroNetwork.Initialize(gameSettings, selection.playerNumber, selection.team, selection.padIndex, match, true,
                selection.ControllingEntity, match.ball, guiController, soundManager, scoreManager, externalAPISManager,
                chatSystemManager, metricsController, controlSettings: controlSettings, skinData: skinData);
            heroNetwork.heroCharacter.heroController.SetAttachHeroControls(true);

            if (gameSettings.GameNetworkSettings.onlineMode)
            {
                heroNetwork.SendSetHero(selection.playerNumber - 1);
                if (match.CheckAllReady())
                {
                    gameNetworkManager.SendFinalSignal();
                }
            }
        }
    }

    /// <summary>
    /// The hero's prefab is loaded by its name; it starts on its team's side.
    /// </summary>
    private HeroNetwork CreateHero(GameNetworkManager.HeroSelection selection, bool singleMode)
    {
        GameObject instance = Instantiate(Resources.Load(HeroNames.GetHeroByIndex(selection.numberCharacter).ToString())) as GameObject;
        float z = singleMode ? 0 : selection.playerNumber % 2 == 0 ? SpawnSideDistance : -SpawnSideDistance;
        instance.transform.position = new Vector3(selection.team == 1 ? -SpawnDistance : SpawnDistance, 0, z);
        return instance.GetComponent<HeroNetwork>();
    }
}

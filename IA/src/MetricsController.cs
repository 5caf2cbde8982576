using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Measures the match played on the arena: the heroes, goals and ball report what happens
/// (shots, combos, streaks, god blessings, goal hits and healing) and the serves are counted
/// from the ball. When the match state turns Ended the match's measures are completed and
/// handed to the metrics stores (AzureSQLMetrics), which also run their uploads on this object.
/// </summary>
public class MetricsController : MonoBehaviour
{
    #region Singleton

    private static MetricsController _instance = null;
    /// <summary>
    /// Found by scene search on first access and cached. It stays null if no instance is present.
    /// </summary>
    public static MetricsController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MetricsController>();
            }

            return _instance;
        }
    }

    #endregion

    private const int MaxPlayers = 4;

    private List<IMetrics> metricsStores;

    private GeneralMetrics general;
    /// <summary>Indexed by player number - 1; null for a player never initialized.</summary>
    private PlayerMetrics[] players;
    private float matchStartTime;
    private bool matchStarted;
    private bool saved;
    /// <summary>True from a serve until a hero shoots, so a goal hit in between is a serve scored.</summary>
    private bool ballFromServe;

    private void Awake()
    {
        GameSettings gameSettings = (GameSettings)Resources.Load(GameSettings.gameSettingsFile, typeof(GameSettings));
        metricsStores = new List<IMetrics> { new AzureSQLMetrics(gameSettings.BackendSettings.MetricsServiceAddress) };
        ResetMetrics();
    }

    private void OnEnable()
    {
        BallVisual.OnBallServe += BallServed;
    }

    private void OnDisable()
    {
        BallVisual.OnBallServe -= BallServed;
    }

    private void Update()
    {
        if (saved || !matchStarted)
            return;

        if (Match.Instance.CurrentGameState == Match.GameState.Ended)
        {
            SaveMetrics();
        }
    }

    private void ResetMetrics()
    {
        general = new GeneralMetrics();
        players = new PlayerMetrics[MaxPlayers];
        matchStarted = false;
        saved = false;
        ballFromServe = false;
    }

    /// <summary>
    /// Starts the player's measures; the first player of a match starts the match's clock, and
    /// after a saved match a new one starts. The talents are not measured.
    /// </summary>
    public void InitializePlayer(int playerNumber, int characterNumber, string characterName, int team, TalentManager talents)
    {
        if (saved)
        {
            ResetMetrics();
        }

        if (!matchStarted)
        {
            matchStarted = true;
            matchStartTime = Time.time;
        }

        PlayerMetrics player = new PlayerMetrics();
        player.playerName = characterName;
        player.characterNumber = characterNumber;
        player.team = team;
        players[playerNumber - 1] = player;
    }

    /// <summary>
    /// Type is HeroLaunchData.LaunchType as int; normal, effect and parabolic shots are counted.
    /// </summary>
    public void NewShot(int playerNumber, int type, bool improved)
    {
        ballFromServe = false;

        PlayerMetrics player = GetPlayer(playerNumber);
        if (player == null)
            return;

        switch ((HeroLaunchData.LaunchType)type)
        {
            case HeroLaunchData.LaunchType.normal:
                if (improved) player.normalImprovedShotMade++;
                else player.normalShotMade++;
                break;
            case HeroLaunchData.LaunchType.effect:
                if (improved) player.effectImprovedShotMade++;
                else player.effectShotMade++;
                break;
            case HeroLaunchData.LaunchType.parabolic:
                if (improved) player.parabolicImprovedShotMade++;
                else player.parabolicShotMade++;
                break;
        }
    }

    /// <summary>
    /// Combo index as BallController gives it: 1 block, 2 jump, 3 dash-block, 4 block-jump,
    /// 5 dash-block-jump; 0 is no combo.
    /// </summary>
    public void NewCombo(int playerNumber, int comboIndex)
    {
        PlayerMetrics player = GetPlayer(playerNumber);
        if (player == null)
            return;

        switch (comboIndex)
        {
            case 1: player.blockComboMade++; break;
            case 2: player.jumpComboMade++; break;
            case 3: player.dashBlockComboMade++; break;
            case 4: player.blockJumpComboMade++; break;
            case 5: player.dashBlockJumpcomboMade++; break;
        }
    }

    /// <summary>
    /// Called each time the streak grows; a streak of 1 is a new streak.
    /// </summary>
    public void AddStreak(int currentStreak)
    {
        if (currentStreak == 1)
        {
            general.streakMade++;
        }
        general.totalStreak++;
    }

    public void NewGodBlessing(int playerNumber, float staminaRecharged, float energyRecharged)
    {
        PlayerMetrics player = GetPlayer(playerNumber);
        if (player == null)
            return;

        player.godBlessingsMade++;
        player.staminaRecovered += staminaRecharged;
        player.energyRecovered += energyRecharged;
    }

    /// <summary>
    /// A ball hit a goal. Shot type as BallController.GetLastShotType gives it: 0 pass, 1 normal,
    /// 2 effect, 3 parabolic, -1 a ball that is not a hero shot.
    /// </summary>
    public void NewGoalImpact(int shotType, int playerNumber, bool improved, float damage)
    {
        if (ballFromServe)
        {
            general.serveScored++;
            ballFromServe = false;
        }

        PlayerMetrics player = GetPlayer(playerNumber);
        if (player == null)
            return;

        switch (shotType)
        {
            case 1:
                if (improved) { player.normalImprovedShotScored++; player.normalImprovedShotDamage += damage; }
                else { player.normalShotScored++; player.normalShotDamage += damage; }
                break;
            case 2:
                if (improved) { player.effectImprovedShotScored++; player.effectImprovedShotDamage += damage; }
                else { player.effectShotScored++; player.effectShotDamage += damage; }
                break;
            case 3:
                if (improved) { player.parabolicImprovedShotScored++; player.parabolicImprovedShotDamage += damage; }
                else { player.parabolicShotScored++; player.parabolicShotDamage += damage; }
                break;
        }

        if (damage > player.maxDamage)
        {
            player.maxDamage = damage;
            player.typeMaxDamage = shotType;
            player.isSkillMaxDamage = shotType == -1;
            player.isImprovedMaxDamage = improved;
        }
    }

    /// <summary>
    /// Goal hp the player added (player number 0 is nobody).
    /// </summary>
    public void NewAddHP(float amount, int playerNumber)
    {
        PlayerMetrics player = GetPlayer(playerNumber);
        if (player == null)
            return;

        player.healMade += amount;
    }

    private void BallServed(BallVisual ball)
    {
        general.serveMade++;
        ballFromServe = true;
    }

    /// <summary>
    /// Null for numbers that are no player (0, or the ball's -1 after a serve and -2 after a
    /// clearance) and for players never initialized.
    /// </summary>
    private PlayerMetrics GetPlayer(int playerNumber)
    {
        if (playerNumber < 1 || playerNumber > MaxPlayers)
            return null;

        return players[playerNumber - 1];
    }

    /// <summary>
    /// Completes the match's measures (settings, final goal hp, winner, time) and hands them to
    /// every store. The winner is the team whose own goal kept more hp.
    /// </summary>
    private void SaveMetrics()
    {
        saved = true;

        Match match = Match.Instance;
        GameSettings gameSettings = match.GetGameSettings();
        ScriptableVersionInfo versionInfo = Resources.Load(ScriptableVersionInfo.path) as ScriptableVersionInfo;

        general.version = versionInfo.GetVersion();
        general.mode = (int)gameSettings.MatchSettings.CurrentGameMode;
        general.type = (int)gameSettings.MatchSettings.CurrentGameType;
        general.arena = (int)gameSettings.MatchSettings.CurrentArena;
        general.initialHP = gameSettings.MatchSettings.initialHP;
        general.finalHP1 = match.goal1.hp;
        general.finalHP2 = match.goal2.hp;
        general.winner = general.finalHP1 > general.finalHP2 ? 1 : (general.finalHP2 > general.finalHP1 ? 2 : 0);
        general.totalTime = Time.time - matchStartTime;

        List<PlayerMetrics> playedPlayers = new List<PlayerMetrics>();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
                continue;

            players[i].winner = players[i].team == general.winner;
            playedPlayers.Add(players[i]);
        }

        PlayerMetrics[] playerMetrics = playedPlayers.ToArray();
        for (int i = 0; i < metricsStores.Count; i++)
        {
            metricsStores[i].SaveMetrics(general, playerMetrics);
        }
    }
}

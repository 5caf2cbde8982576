using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The match on the arena: its rules and its state. It holds the two teams (team 1 defends goal 1
/// on the left, -x; team 2 goal 2 on the right), the real ball and its ManageBall, the goals and
/// their modifiers, and the walls read from the arena's colliders. It runs the serves, the ball
/// possession timer, the pass rules and what follows a goal hit (score, next serve or end of the
/// round), and answers the field and player lookups the heroes, skills and AI ask.
/// </summary>
public class Match : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {
        public enum GameType { None, Local, LocalCasual, OnlineRanked, IARanked, OnlineFriendly, Single, Offline, Tutorial }
        public enum GameMode { OneVsOne, TwoVsTwo }
        public enum ArenaType { Divine, Volcano }

        public GameType CurrentGameType;
        public GameMode CurrentGameMode;
        public ArenaType CurrentArena;

        [Tooltip("Colisiones de la arena 1vs1 y 2vs2")]
        public ArenaCollidersInitialize arenaColliders1vs1;
        public ArenaCollidersInitialize arenaColliders2vs2;

        [Tooltip("Vida inicial de cada portería")]
        public float initialHP;
        [Tooltip("Multiplicador de daño extra al marcar por el centro de la portería")]
        public float damageMultiplicatorCenterGoal;

        [Tooltip("Segundos entre el reseteo del punto y el saque")]
        public float serveTime;
        [Tooltip("Velocidad, daño y distancia del saque parabólico del árbitro")]
        public float serveSpeed;
        public float serveDamage;
        public float serveDistance;
        [Tooltip("Ángulo del saque en grados, entre mínimo y máximo, hacia el campo que recibe")]
        public float serveMinAngle;
        public float serveMaxAngle;

        [Tooltip("Segundos que un equipo puede tener la pelota antes de lanzar a la fuerza (0: sin límite)")]
        public float possessionTime;
        [Tooltip("Coeficiente de velocidad y daño de un lanzamiento al final del tiempo de posesión")]
        public float minPossessionCoef;
        [Tooltip("Pases seguidos que puede dar un mismo equipo (0: sin límite)")]
        public int maxPasses;
    }

    public enum GameState { NOT_STARTED, Init, SelectTalents, Serve, Playing, AfterGoal, Ended }

    public const int LEFT_TEAM = 1;
    public const int RIGHT_TEAM = 2;

    public static Match Instance;

    public Goal goal1;
    public Goal goal2;
    public SpawnPool spawnPool;
    public Transform refereeReference;
    public RefereeController refereeController;
    public string arenaAudioReference;

    public HeroCharacter[] team1 = new HeroCharacter[0];
    public HeroCharacter[] team2 = new HeroCharacter[0];
    public HeroNetwork[] team1Network = new HeroNetwork[0];
    public HeroNetwork[] team2Network = new HeroNetwork[0];

    public BallController ball;
    public ManageBall manageBall;
    public GoalManager goalManager;
    public SkillManagerClient skillManagerClient { get; private set; }

    /// <summary>
    /// Team of the last pass (or pass reflection) and the passes that team has chained; 0 is none.
    /// </summary>
    public int lastTeamPass;
    public int currentCountPass;

    public GameState CurrentGameState { get; set; }

    public Vector3 WallUp { get; private set; }
    public Vector3 WallDown { get; private set; }
    public Vector3 WallLeft { get; private set; }
    public Vector3 WallRight { get; private set; }

    public MatchNetwork MatchNetwork { get { return MatchNetwork.Instance; } }

    protected GameSettings gameSettings;
    protected GUIControlller guiController;
    protected SoundManager soundManager;
    protected ScoreManager scoreManager;
    protected RoundsManager roundsManager;
    protected MatchObserver matchObserver;
    protected ExternalAPISManager externalAPISManager;
    protected ChatSystemManager chatSystemManager;
    protected MetricsController metricsController;
    protected TestLauncherController testLauncherController;

    /// <summary>
    /// Heroes by player number minus one, with the spot each one started from.
    /// </summary>
    private HeroNetwork[] players = new HeroNetwork[0];
    private HeroCharacter[] allPlayers = new HeroCharacter[0];
    private Vector3[] spawnPositions = new Vector3[0];
    private bool matchStarted;

    private int possessionTeam;
    private bool possessionActive;
    private float possessionElapsed;

    private bool firstGoalOfRound;
    private bool roundEnded;
    private int lastPassPlayer;
    private int firstServeGoal;

    protected virtual void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Sets the match up for a new game on the given arena: the player slots (2 in single mode, 4
    /// otherwise), the walls, the goals, the goal and skill modifier stores and the real ball. The
    /// managers may be null.
    /// </summary>
    public virtual void Initialize(GameSettings gameSettings, ArenaCollidersInitialize arenaColliders, GUIControlller guiController = null,
        SoundManager soundManager = null, ScoreManager scoreManager = null, RoundsManager roundsManager = null, MatchObserver matchObserver = null,
        ExternalAPISManager externalAPISManager = null, ChatSystemManager chatSystemManager = null, MetricsController metricsController = null,
        TestLauncherController testLauncherController = null)
    {
        Instance = this;
        this.gameSettings = gameSettings;
        this.guiController = guiController;
        this.soundManager = soundManager;
        this.scoreManager = scoreManager;
        this.roundsManager = roundsManager;
        this.matchObserver = matchObserver;
        this.externalAPISManager = externalAPISManager;
        this.chatSystemManager = chatSystemManager;
        this.metricsController = metricsController;
        this.testLauncherController = testLauncherController;

        int numberOfPlayers = gameSettings.GameNetworkSettings.singleMode ? 2 : 4;
        players = new HeroNetwork[numberOfPlayers];
        allPlayers = new HeroCharacter[numberOfPlayers];
        spawnPositions = new Vector3[numberOfPlayers];
        matchStarted = false;
        RebuildTeams();
        ReadWalls(arenaColliders);

        goalManager = new GoalManager();
        goalManager.matchNetwork = MatchNetwork;
        goalManager.isOnline = gameSettings.isOnline;
        skillManagerClient = new SkillManagerClient();

        goal1.Initialize(1, gameSettings, this, guiController, soundManager, testLauncherController, metricsController);
        goal2.Initialize(2, gameSettings, this, guiController, soundManager, testLauncherController, metricsController);
        // Offline every goal takes its own hits; online only the local team's goal does (see
        // AssignMatchHero).
        if (!gameSettings.isOnline)
        {
            goal1.SetLocalGoal(1);
            goal2.SetLocalGoal(2);
        }

        if (refereeController != null)
        {
            refereeController.Initialize(this, gameSettings, soundManager);
        }

        manageBall = new ManageBall(this, gameSettings, soundManager, scoreManager, guiController, spawnPool);
        ball = manageBall.CreateBall(Vector3.zero);
        ball.SetTestLauncher(metricsController);
        manageBall.AddCurrentIDBall();

        lastTeamPass = 0;
        currentCountPass = 0;
        lastPassPlayer = 0;
        firstServeGoal = 0;
        possessionActive = false;
        CurrentGameState = GameState.NOT_STARTED;
    }

    /// <summary>
    /// The walls are the outermost box colliders of the arena, each taken at its inner face.
    /// </summary>
    private void ReadWalls(ArenaCollidersInitialize arenaColliders)
    {
        BoxCollider[] boxes = arenaColliders.GetComponentsInChildren<BoxCollider>();
        Vector3[] centers = new Vector3[boxes.Length];
        Vector3[] halves = new Vector3[boxes.Length];
        for (int i = 0; i < boxes.Length; i++)
        {
            centers[i] = boxes[i].transform.TransformPoint(boxes[i].center);
            Vector3 half = Vector3.Scale(boxes[i].size, boxes[i].transform.lossyScale) * 0.5f;
            halves[i] = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
        }
        int up = 0, down = 0, left = 0, right = 0;
        for (int i = 1; i < boxes.Length; i++)
        {
            if (centers[i].z > centers[up].z) up = i;
            if (centers[i].z < centers[down].z) down = i;
            if (centers[i].x < centers[left].x) left = i;
            if (centers[i].x > centers[right].x) right = i;
        }
        WallUp = centers[up] - new Vector3(0, 0, halves[up].z);
        WallDown = centers[down] + new Vector3(0, 0, halves[down].z);
        WallLeft = centers[left] + new Vector3(halves[left].x, 0, 0);
        WallRight = centers[right] - new Vector3(halves[right].x, 0, 0);
    }

    public GameSettings GetGameSettings()
    {
        return gameSettings;
    }

    public void SetGUIControllerReference(GUIControlller guiController)
    {
        this.guiController = guiController;
    }

    #region Players

    /// <summary>
    /// Puts a hero in its slot (player number minus one) and in its team, keeping the spot it
    /// starts from for the resets between rounds. Once every slot is filled the match starts.
    /// </summary>
    public void AssignMatchHero(int index, HeroNetwork heroNetwork)
    {
        if (index >= players.Length)
        {
            System.Array.Resize(ref players, index + 1);
            System.Array.Resize(ref allPlayers, index + 1);
            System.Array.Resize(ref spawnPositions, index + 1);
        }
        players[index] = heroNetwork;
        allPlayers[index] = heroNetwork.heroCharacter;
        spawnPositions[index] = heroNetwork.heroCharacter.myTransform.position;
        RebuildTeams();

        if (gameSettings.isOnline && heroNetwork.isLocalPlayer)
        {
            int team = heroNetwork.heroCharacter.GetTeam();
            GetGoal(team).SetLocalGoal(team);
        }

        if (!matchStarted && CheckAllReady())
        {
            StartMatch();
        }
    }

    /// <summary>
    /// Each team has half the slots; a hero takes the place of its slot within its team, so in
    /// 2vs2 players 1 and 2 are team1[0] and team1[1], players 3 and 4 team2[0] and team2[1].
    /// </summary>
    private void RebuildTeams()
    {
        int teamSize = Mathf.Max(1, (players.Length + 1) / 2);
        team1 = new HeroCharacter[teamSize];
        team2 = new HeroCharacter[teamSize];
        team1Network = new HeroNetwork[teamSize];
        team2Network = new HeroNetwork[teamSize];
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            if (allPlayers[i].GetTeam() == LEFT_TEAM)
            {
                team1[i % teamSize] = allPlayers[i];
                team1Network[i % teamSize] = players[i];
            }
            else
            {
                team2[i % teamSize] = allPlayers[i];
                team2Network[i % teamSize] = players[i];
            }
        }
    }

    public bool CheckAllReady()
    {
        return players.Length > 0 && players.All(player => player != null);
    }

    /// <summary>
    /// With every hero in: the observer starts watching the ball and the rounds begin (offline the
    /// first one starts at once, online the server starts it).
    /// </summary>
    private void StartMatch()
    {
        matchStarted = true;
        if (matchObserver != null)
        {
            matchObserver.Initialize(this, GameNetworkManager.Instance, gameSettings);
        }
        if (roundsManager != null)
        {
            roundsManager.Initialize(this, gameSettings, guiController, soundManager, chatSystemManager);
        }
    }

    public HeroCharacter[] GetAllPlayers()
    {
        return allPlayers;
    }

    public HeroCharacter[] GetAllPlayers(int team)
    {
        return team == LEFT_TEAM ? team1 : team2;
    }

    public HeroNetwork[] GetAllPlayersNetwork()
    {
        return players;
    }

    public HeroCharacter[] GetEnemies(int team)
    {
        return team == LEFT_TEAM ? team2 : team1;
    }

    public HeroNetwork[] GetEnemiesNetwork(int team)
    {
        return team == LEFT_TEAM ? team2Network : team1Network;
    }

    /// <summary>
    /// The enemy in the given slot of the other team; a slot past that team's size gives its last
    /// hero (1vs1 has one per team).
    /// </summary>
    public HeroCharacter GetEnemy(int team, int index)
    {
        HeroCharacter[] enemies = GetEnemies(team);
        return enemies[Mathf.Clamp(index, 0, enemies.Length - 1)];
    }

    public HeroCharacter GetRandomEnemy(int team)
    {
        HeroCharacter[] enemies = GetEnemies(team);
        return enemies[Random.Range(0, enemies.Length)];
    }

    /// <summary>
    /// Player numbers of the enemies, nearest to the position first.
    /// </summary>
    public List<int> GetListNearestEnemys(int team, Vector3 position)
    {
        return GetEnemies(team).Where(enemy => enemy != null)
            .OrderBy(enemy => (enemy.myTransform.position - position).sqrMagnitude)
            .Select(enemy => enemy.GetPlayerNumber()).ToList();
    }

    /// <summary>
    /// The first of the listed players that can be targeted (is not untraceable), or 0.
    /// </summary>
    public int GetFirstUntraceable(List<int> playerNumbers)
    {
        foreach (int playerNumber in playerNumbers)
        {
            if (!GetHeroCharacter(playerNumber).heroCondition.StateManager.IsActive(StateData.Type.Untraceable))
            {
                return playerNumber;
            }
        }
        return 0;
    }

    /// <summary>
    /// True while some enemy of the team can still be targeted.
    /// </summary>
    public bool CheckUntraceableEnemys(int team)
    {
        return GetEnemies(team).Any(enemy => enemy != null && !enemy.heroCondition.StateManager.IsActive(StateData.Type.Untraceable));
    }

    public HeroCharacter GetPlayer(int playerNumber)
    {
        return allPlayers[playerNumber - 1];
    }

    public HeroCharacter GetHeroCharacter(int playerNumber)
    {
        return allPlayers[playerNumber - 1];
    }

    public HeroNetwork GetHeroNetwork(int playerNumber)
    {
        return players[playerNumber - 1];
    }

    /// <summary>
    /// Player number of the first hero played on this machine, 0 while none is known.
    /// </summary>
    public int GetLocalPlayer()
    {
        HeroCharacter hero = GetLocalHeroCharacter(0);
        return hero != null ? hero.GetPlayerNumber() : 0;
    }

    public int GetLocalTeam()
    {
        HeroCharacter hero = GetLocalHeroCharacter(0);
        return hero != null ? hero.GetTeam() : 0;
    }

    /// <summary>
    /// The index-th hero played on this machine, in player order, or null.
    /// </summary>
    public HeroCharacter GetLocalHeroCharacter(int index)
    {
        return players.Where(player => player != null && player.isLocalPlayer).Select(player => player.heroCharacter).ElementAtOrDefault(index);
    }

    public Goal GetGoal(int team)
    {
        if (team == LEFT_TEAM) return goal1;
        if (team == RIGHT_TEAM) return goal2;
        return null;
    }

    private IEnumerable<HeroCharacter> Heroes()
    {
        return allPlayers.Where(hero => hero != null);
    }

    #endregion

    #region Field

    /// <summary>
    /// Inside the team's half of the field (the whole field for team 0), kept margin away from its
    /// walls and from the middle line.
    /// </summary>
    public bool IsPositionInField(Vector3 position, int team, float margin)
    {
        float minX = team == RIGHT_TEAM ? 0 : WallLeft.x;
        float maxX = team == LEFT_TEAM ? 0 : WallRight.x;
        return position.x > minX + margin && position.x < maxX - margin
            && position.z > WallDown.z + margin && position.z < WallUp.z - margin;
    }

    /// <summary>
    /// Between the up and down walls.
    /// </summary>
    public bool IsPositionInFieldLateral(Vector3 position)
    {
        return position.z > WallDown.z && position.z < WallUp.z;
    }

    /// <summary>
    /// Past the goal line of the team's goal.
    /// </summary>
    public bool IsPositionBehindGoal(Vector3 position, int team)
    {
        return team == LEFT_TEAM ? position.x < goal1.myTransform.position.x : position.x > goal2.myTransform.position.x;
    }

    public bool IsPointOnTeamSide(int team, Vector3 point)
    {
        return GetCurrentTeamField(point) == team;
    }

    /// <summary>
    /// Team whose half holds the position: 1 left of the middle line, 2 from it on.
    /// </summary>
    public int GetCurrentTeamField(Vector3 position)
    {
        return position.x < 0 ? 1 : 2;
    }

    /// <summary>
    /// A random floor point of the team's half, or of the whole field for team 0.
    /// </summary>
    public Vector3 GetRandomPositionByTeam(int team)
    {
        float minX = team == RIGHT_TEAM ? 0 : WallLeft.x;
        float maxX = team == LEFT_TEAM ? 0 : WallRight.x;
        return new Vector3(Random.Range(minX, maxX), 0, Random.Range(WallDown.z, WallUp.z));
    }

    public Vector3 GetRandomPositionByEnemyTeam(int team)
    {
        return GetRandomPositionByTeam(team == LEFT_TEAM ? RIGHT_TEAM : LEFT_TEAM);
    }

    /// <summary>
    /// Random points of the team's half, each drawn again (up to ten times) while it falls closer
    /// than minDistance to one already chosen.
    /// </summary>
    public Vector3[] GetRandomPositionsByTeam(int team, int number, float minDistance)
    {
        Vector3[] positions = new Vector3[number];
        for (int i = 0; i < number; i++)
        {
            int tries = 0;
            do
            {
                positions[i] = GetRandomPositionByTeam(team);
                tries++;
            } while (tries < 10 && positions.Take(i).Any(other => Vector3.Distance(other, positions[i]) < minDistance));
        }
        return positions;
    }

    /// <summary>
    /// The corners at the far end from the team, on the up and down walls.
    /// </summary>
    public Vector3 UpCorner(int team)
    {
        return new Vector3(team == LEFT_TEAM ? WallRight.x : WallLeft.x, 0, WallUp.z);
    }

    public Vector3 DownCorner(int team)
    {
        return new Vector3(team == LEFT_TEAM ? WallRight.x : WallLeft.x, 0, WallDown.z);
    }

    #endregion

    #region Possession and passes

    /// <summary>
    /// A hero of the team caught the ball. The possession time starts again; a catch by the other
    /// team also ends the pass chain.
    /// </summary>
    public void NewPossesion(int team)
    {
        if (team != possessionTeam)
        {
            currentCountPass = 0;
            lastTeamPass = 0;
            lastPassPlayer = 0;
        }
        possessionTeam = team;
        possessionElapsed = 0;
        possessionActive = true;
    }

    /// <summary>
    /// The ball is being launched: the time stops, and is kept for the launch's coefficient.
    /// </summary>
    public void PausePossesion()
    {
        possessionActive = false;
    }

    /// <summary>
    /// The team keeps the ball after a skill; keepTime goes on from the time it had.
    /// </summary>
    public void RestartPossesion(int team, bool keepTime)
    {
        possessionTeam = team;
        if (!keepTime)
        {
            possessionElapsed = 0;
        }
        possessionActive = true;
    }

    /// <summary>
    /// Launch speed and damage fall from 1 to minPossessionCoef over the possession time; skills
    /// are not affected.
    /// </summary>
    public float GetPossesionCoef(bool isSkill)
    {
        if (isSkill || gameSettings.MatchSettings.possessionTime <= 0)
        {
            return 1;
        }
        return Mathf.Lerp(1, gameSettings.MatchSettings.minPossessionCoef, possessionElapsed / gameSettings.MatchSettings.possessionTime);
    }

    /// <summary>
    /// The heroes' energy, stamina and blessing regenerate each frame.
    /// </summary>
    private void Update()
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.RefreshStats();
        }
    }

    /// <summary>
    /// The heroes' skill timers tick on each physics step.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.FixedUpdateTick();
        }
        if (!possessionActive || CurrentGameState != GameState.Playing || gameSettings.MatchSettings.possessionTime <= 0)
        {
            return;
        }
        possessionElapsed += Time.fixedDeltaTime;
        if (possessionElapsed >= gameSettings.MatchSettings.possessionTime)
        {
            // Time is up: the hero holding the ball launches it.
            possessionActive = false;
            HeroCharacter holder = GetAllPlayers(possessionTeam).FirstOrDefault(hero => hero != null && hero.HaveBall());
            if (holder != null)
            {
                holder.EndPossesion();
            }
        }
    }

    /// <summary>
    /// A team may chain at most maxPasses passes (0: no limit).
    /// </summary>
    public bool CheckPassRules(HeroLaunchData launchData)
    {
        int team = GetHeroCharacter(launchData.player).GetTeam();
        int maxPasses = gameSettings.MatchSettings.maxPasses;
        return maxPasses <= 0 || lastTeamPass != team || currentCountPass < maxPasses;
    }

    public void UpdatePassCount(HeroLaunchData launchData)
    {
        launchData.AddCurrentCountPass(currentCountPass, GetHeroCharacter(launchData.player).GetTeam(), ref lastTeamPass);
    }

    /// <summary>
    /// Keeps the passer, who gets the assist if a teammate scores next.
    /// </summary>
    public void AddPlayerPass(int player)
    {
        lastPassPlayer = player;
    }

    /// <summary>
    /// A ball reflected by the team starts the pass count again, marked as that team's.
    /// </summary>
    public void ResetCurrentCountPass(int team)
    {
        currentCountPass = 0;
        lastTeamPass = team;
    }

    /// <summary>
    /// No catch once a goal has ended the point (until the referee serves again) or the game is
    /// over, nor from behind the goal.
    /// </summary>
    public bool CheckCaughtBallRules(Transform heroTransform, int team)
    {
        return CurrentGameState != GameState.AfterGoal && CurrentGameState != GameState.Serve && CurrentGameState != GameState.Ended && !IsPositionBehindGoal(heroTransform.position, team);
    }

    #endregion

    #region Game flow

    /// <summary>
    /// The ball is in play: being served or played. The moment after a goal and the pause between
    /// rounds are not.
    /// </summary>
    public bool IsGameplayActive()
    {
        return CurrentGameState == GameState.Serve || CurrentGameState == GameState.Playing;
    }

    /// <summary>
    /// Start of a round, after the countdown: the goal modifiers, the passes and the possession
    /// start empty.
    /// </summary>
    public virtual void InitGame()
    {
        CurrentGameState = GameState.Init;
        goalManager.ClearModifiers();
        roundEnded = false;
        firstGoalOfRound = true;
        lastTeamPass = 0;
        currentCountPass = 0;
        lastPassPlayer = 0;
        possessionTeam = 0;
        possessionActive = false;
    }

    /// <summary>
    /// The round's first serve goes to the goal that lost the last round; the first one of the game
    /// to a random goal.
    /// </summary>
    public void FirstServe()
    {
        ServeData serveData = new ServeData();
        serveData.goal = firstServeGoal != 0 ? firstServeGoal : Random.Range(1, 3);
        serveData.firstServe = true;
        serveData.localDelay = SyncClock.Instance.GetDelayTime();
        SendServe(serveData);
    }

    /// <summary>
    /// The referee serves the ball to the side of serveData.goal after serveTime. The data's
    /// position, speed, damage, distance and angle are filled here from the settings.
    /// </summary>
    public void SendServe(ServeData serveData)
    {
        CurrentGameState = GameState.Serve;
        PausePossesion();
        if (matchObserver != null)
        {
            matchObserver.NewServe();
        }

        Match.Settings settings = gameSettings.MatchSettings;
        serveData.initialPosition = refereeReference != null ? refereeReference.position : new Vector3(0, 1, WallUp.z);
        serveData.initialSpeed = settings.serveSpeed;
        serveData.initialDamage = settings.serveDamage;
        serveData.distance = settings.serveDistance;
        serveData.angle = Random.Range(settings.serveMinAngle, settings.serveMaxAngle);
        StartCoroutine(Serve(serveData));
    }

    private IEnumerator Serve(ServeData serveData)
    {
        yield return new WaitForSeconds(gameSettings.MatchSettings.serveTime);
        // The round may have ended during the wait.
        if (CurrentGameState != GameState.Serve)
        {
            yield break;
        }
        BallController realBall = manageBall.CurrentRealBall();
        if (realBall != null)
        {
            ball = realBall;
        }
        serveData.idBall = ball.idBall;
        ball.Serve(serveData);
        CurrentGameState = GameState.Playing;
    }

    /// <summary>
    /// A goal took a hit (goalData holds its hp after it). The scorer gets the points, and the
    /// last passer of the same team the assist. A goal left at 0 ends the round, won by the other
    /// team (the rounds manager ends it); otherwise, unless the ball was a decoy, the scored team
    /// gets the next serve.
    /// </summary>
    public virtual void GoalImpact(GoalData goalData, BallController ball)
    {
        bool lastGoal = goalData.hp <= 0;
        bool ownGoal = (goalData.playerNumber > 0 ? GetPlayer(goalData.playerNumber).GetTeam() : goalData.teamNumber) == goalData.goalNumber;

        if (guiController != null)
        {
            guiController.CreateDamageInfo(goalData.goalNumber, goalData.damage, goalData.isCritic);
            guiController.RefreshHP(goalData.goalNumber, goalData.hp, goalData.shield);
            guiController.LifeBarHPChangeEffect(goalData.goalNumber, false);
        }

        if (scoreManager != null)
        {
            scoreManager.GoalScore(goalData.playerNumber, goalData.damage, ownGoal, firstGoalOfRound, lastGoal);
            if (!ownGoal && lastPassPlayer > 0 && lastPassPlayer != goalData.playerNumber && GetPlayer(lastPassPlayer).GetTeam() == goalData.teamNumber)
            {
                scoreManager.PassScore(lastPassPlayer);
            }
        }

        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(ownGoal ? SoundManager.SoundType.RefereeAutogoal : SoundManager.SoundType.RefereePJMakesGoal, refereeReference);
        }

        // A real hit cuts the ball's streak (a decoy's carries it unchanged).
        ball.SetCurrentStreak(goalData.currentStreak);

        // A decoy ends at the goal it hit, as one that deals no hit ends there
        // (BallController.ConfirmDestroy).
        if (goalData.isFake)
        {
            ball.FinalDestroy(goalData.position, 0);
        }

        // A decoy's hit, or a late hit once the round is decided, leads to no serve.
        if ((goalData.isFake && !lastGoal) || roundEnded)
        {
            return;
        }

        firstGoalOfRound = false;
        lastPassPlayer = 0;
        lastTeamPass = 0;
        currentCountPass = 0;
        PausePossesion();

        if (lastGoal)
        {
            EndRound(goalData.goalNumber == 1 ? 2 : 1);
        }
        else
        {
            ServeData serveData = new ServeData();
            serveData.goal = goalData.goalNumber;
            serveData.localDelay = SyncClock.Instance.GetDelayTime();
            SendServe(serveData);
        }
    }

    /// <summary>
    /// Offline the winner is scored here; online it comes from the server.
    /// </summary>
    private void EndRound(int teamWinner)
    {
        roundEnded = true;
        CurrentGameState = GameState.AfterGoal;
        if (roundsManager == null)
        {
            return;
        }
        if (!gameSettings.isOnline)
        {
            roundsManager.AssignRoundsWinnerOffline(teamWinner);
        }
        roundsManager.StartCoroutine(roundsManager.EndRound());
    }

    /// <summary>
    /// Stops the heroes after a point: launches broken, ball dropped, skills paused for the serve.
    /// </summary>
    public void ResetPlayers()
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.ResetPlayer();
        }
    }

    public void SetActiveHeroControls(bool active)
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.heroController.SetActiveHeroControls(active);
        }
    }

    public void SetHeroStatsGeneration(bool active)
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.SetStatsgeneration(active);
        }
    }

    /// <summary>
    /// Last of a round's start, after the heroes' state is reset: their special talents start and
    /// they regain stamina and energy again.
    /// </summary>
    public void InitSpecialTalents()
    {
        foreach (HeroCharacter hero in Heroes())
        {
            hero.InitSpecialTalents();
        }
        SetHeroStatsGeneration(true);
    }

    /// <summary>
    /// End of a round: every skill ends and the possession stops.
    /// </summary>
    public virtual void CustomEndRound()
    {
        PausePossesion();
        foreach (HeroCharacter hero in Heroes())
        {
            hero.Skills.EndRound();
        }
    }

    /// <summary>
    /// Behind the fade between rounds: the balls are cleared and a new real ball made, the goals
    /// get their full hp and no shield, and the heroes go back to their starting spots. The loser
    /// of the round gets the next first serve.
    /// </summary>
    public virtual void ResetMatch(int lastWinnerTeam)
    {
        manageBall.BallReferenceClear();
        ball = manageBall.CreateBall(Vector3.zero);
        ball.SetTestLauncher(metricsController);
        manageBall.AddCurrentIDBall();

        foreach (Goal goal in new[] { goal1, goal2 })
        {
            goal.SetShield(0);
            goal.SetInitialHP(gameSettings.MatchSettings.initialHP);
        }

        for (int i = 0; i < allPlayers.Length; i++)
        {
            if (allPlayers[i] != null)
            {
                allPlayers[i].ResetPlayer();
                allPlayers[i].myTransform.position = spawnPositions[i];
                allPlayers[i].heroVisual.myTransform.position = spawnPositions[i];
            }
        }

        firstServeGoal = lastWinnerTeam == LEFT_TEAM ? 2 : lastWinnerTeam == RIGHT_TEAM ? 1 : 0;
        possessionActive = false;
        CurrentGameState = GameState.NOT_STARTED;
    }

    /// <summary>
    /// The game is over: the heroes stop, the final scores and the MVP are settled, the end screen
    /// shows the winner and a ranked game's result goes to the backend.
    /// </summary>
    public void BeginEndGame(int teamWinner)
    {
        CurrentGameState = GameState.Ended;
        PausePossesion();
        SetActiveHeroControls(false);
        SetHeroStatsGeneration(false);
        if (scoreManager != null)
        {
            scoreManager.FixNegativeScore();
            scoreManager.DetermineMVP();
        }
        if (guiController != null)
        {
            guiController.StartEndPhase(teamWinner);
        }
        Match.Settings.GameType gameType = gameSettings.MatchSettings.CurrentGameType;
        if (gameType == Match.Settings.GameType.OnlineRanked || gameType == Match.Settings.GameType.IARanked)
        {
            SendEndMatch(teamWinner);
        }
    }

    /// <summary>
    /// A ranked game's result goes to the backend for each hero a person plays on this machine,
    /// with the team ratings of the selections; the rewards it answers go to the end screen.
    /// </summary>
    private void SendEndMatch(int teamWinner)
    {
        GameNetworkManager gameNetworkManager = GameNetworkManager.Instance;
        int[] teamElo = new int[2];
        int[] teamPlayers = new int[2];
        foreach (GameNetworkManager.HeroSelection selection in gameNetworkManager.CurrentHeroSelections)
        {
            teamElo[selection.team - 1] += selection.currentElo;
            teamPlayers[selection.team - 1]++;
        }

        for (int i = 0; GetLocalHeroCharacter(i) != null; i++)
        {
            HeroCharacter hero = GetLocalHeroCharacter(i);
            if (hero.heroController.ControllingEntity != HeroController.EntityTypes.Human)
            {
                continue;
            }
            int team = hero.GetTeam();
            ScoreManager.ScorePlayer score = scoreManager.GetPlayerScore(hero.GetPlayerNumber());
            SaveDataManager.Server.EndMatch(SaveDataManager.Server.PlayfabId, hero.GetCharacterName(), team == teamWinner,
                gameNetworkManager.CurrentGlobalSelection.arena, WoRTools.ConvertGameMode(gameSettings.MatchSettings.CurrentGameType, gameSettings.MatchSettings.CurrentGameMode),
                score.totalScore, (int)scoreManager.GetMVPScore(), (long)(Time.time - gameNetworkManager.TimeInitLoad),
                score.damage, score.assist, score.stopBall, score.epicStopBall, score.combo,
                teamElo[team - 1] / teamPlayers[team - 1], teamElo[2 - team] / teamPlayers[2 - team],
                callback =>
                {
                    if (callback.isSuccess && guiController != null)
                    {
                        guiController.SendRewardCallBackData(callback.success);
                    }
                });
        }
    }

    /// <summary>
    /// Online, the platform is told whether real-time multiplayer is being played.
    /// </summary>
    public void NotifyRealTimeMultiplayer(bool active)
    {
        if (gameSettings.isOnline && externalAPISManager != null)
        {
            externalAPISManager.PS4NotificateMultiplayer(active);
        }
    }

    /// <summary>
    /// Leaving for the menu: the pending serve stops and every hero's skills end, so no skill
    /// object outlives the match.
    /// </summary>
    public void CleanSkillsAtGoingToMenu()
    {
        StopAllCoroutines();
        foreach (HeroCharacter hero in Heroes())
        {
            hero.Skills.EndRound();
        }
    }

    #endregion
}

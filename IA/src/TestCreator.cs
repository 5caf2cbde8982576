using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class aims to facilitate the creation of test objects
/// </summary>
public static class TestCreator
{
    /// <summary>
    /// Class that list various types of test objects
    /// </summary>
    public enum TypeTest
    {
        Launch,
        LaunchStreak,
        /// <summary>
        /// Streak 10, versus 5 for LaunchStreak.
        /// </summary>
        LaunchStreak1,
        LaunchCritic,
        LaunchStreakCritic,
        LaunchStreak1Critic,
        LaunchCombo,
        LaunchCombo1,
        LaunchCombo2,
        LaunchSkill,
        LaunchSkill1,
        LaunchSkill2,
        LaunchStreakComboSkill,
        /// <summary>
        /// A plain launch with the critic probability modificator enabled at 0.
        /// </summary>
        NoCritic
    }

    /// <summary>
    /// Creates a network hero with all his components and references
    /// </summary>
    /// <param name="characterNumber">The hero to be created</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <param name="playerNumber">The player number that represent the hero</param>
    /// <param name="team">The team of the hero</param>
    /// <param name="padIndex">The pad number associated to the hero</param>
    /// <param name="singleMode">Determines if the game is 1v1 or 2v2</param>
    /// <param name="isLocalPlayer">Determines if the player is the hero of this computer</param>
    /// <param name="ballController">The ball controller of the current game</param>
    /// <returns> Returns the hero network created</returns>
    public static HeroNetwork CreateHeroNetwork(
        HeroNames.Names characterNumber = HeroNames.Names.Korban,
        GameSettings gameSettings = null,
        int playerNumber = 1,
        int team = 1,
        int padIndex = 1,
        bool singleMode = true,
        bool isLocalPlayer = true,
        BallController ballController = null,
        Vector3 position = default(Vector3),
        InitializeRemoteData remoteData = null,
        float posX = 5f
    ) {
        // The prefab is loaded by the enum name, so every HeroNames.Names value used here needs a
        // Resources prefab with exactly that name.
        GameObject instance = GameObject.Instantiate(Resources.Load(characterNumber.ToString())) as GameObject;
        HeroNetwork heroNetwork = instance.GetComponent<HeroNetwork>();

        //Load game settings
        if (gameSettings == null)
        {
            // Resources.Load returns the loaded asset itself, not a copy. Setting onlineMode here
            // changes it for everything else that loads GameSettings in this session. Settings
            // passed in by the caller are not touched.
            gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
            gameSettings.GameNetworkSettings.onlineMode = false;
        }

        // Remote data is built only for a remote hero that came without it; local heroes keep
        // remoteData null. The talent build index is playerNumber - 1, so player 1 reads build 0.
        if (!isLocalPlayer && remoteData == null)
        {
            remoteData = new InitializeRemoteData();
            remoteData.CharacterNumber = (int)characterNumber;
            remoteData.PlayerNumber = playerNumber;
            remoteData.Team = team;
            remoteData.TalentData = TalentManager.GetBuild(HeroNames.GetHeroByIndex(remoteData.CharacterNumber).ToString(), playerNumber - 1);
        }
        // This needs a scene object tagged "Match". Without one, FindGameObjectWithTag returns
        // null and the next line throws.
        GameObject goMatch = GameObject.FindGameObjectWithTag("Match");
        Match match = goMatch.GetComponent<Match>();
        match.CurrentGameState = Match.GameState.Playing;

        // The match is initialized only while team1 is empty, with the 1vs1 arena. A match already
        // set up, for example by CreateMatch, is left as it is.
        if (match.team1.Length == 0)
        {
            match.Initialize(
                gameSettings,
                GameObject.Instantiate(gameSettings.MatchSettings.arenaColliders1vs1)
            );
        }



        // A zero vector means "no position given", so a hero can never be placed exactly at the
        // origin. The default puts team 1 at -posX and other teams at +posX. In 2v2, even player
        // numbers get z = 3 and odd ones z = -3. For example, team 1, player 2, posX 5 gives (-5,
        // 0, 3), and single mode always gives z = 0.
        if (position == Vector3.zero)
        {
            position = new Vector3(team != 1 ? posX : -posX, 0, singleMode ? 0 : playerNumber % 2 == 0 ? 3 : -3);
        }

        heroNetwork.transform.position = position;
        heroNetwork.Initialize(
            gameSettings,
            playerNumber,
            team,
            padIndex,
            match,
            isLocalPlayer,
            HeroController.EntityTypes.Human,
            ballController,
            initializeRemoteData: remoteData
        );
        // The visual is positioned after Initialize so that it starts at the same spot as the
        // network object.
        heroNetwork.heroVisual.transform.position = position;

        return heroNetwork;
    }

    /// <summary>
    /// Creates a hero character component with all his components and within a hero network
    /// </summary>
    /// <param name="characterNumber">The hero to be created</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <param name="playerNumber">The player number that represent the hero</param>
    /// <param name="team">The team of the hero</param>
    /// <param name="padIndex">The pad number associated to the hero</param>
    /// <param name="singleMode">Determines if the game is 1v1 or 2v2</param>
    /// <param name="isLocalPlayer">Determines if the player is the hero of this computer</param>
    /// <param name="ballController">The ball controller of the current game</param>
    /// <returns> Returns the hero character created</returns>
    public static HeroCharacter CreateHeroCharacter(
        HeroNames.Names characterNumber = HeroNames.Names.Korban,
        int playerNumber = 1,
        int team = 1,
        int padIndex = 1,
        bool singleMode = true,
        GameSettings gameSettings = null,
        bool isLocalPlayer = true,
        BallController ballController = null,
        InitializeRemoteData remoteData = null,
        float posX = 5f
    ) {
        HeroNetwork heroNetwork = CreateHeroNetwork(
            characterNumber,
            gameSettings,
            playerNumber,
            team,
            padIndex,
            singleMode,
            isLocalPlayer,
            ballController,
            remoteData: remoteData, 
            posX: posX
        );
        return heroNetwork.heroCharacter;
    }

    /// <summary>
    /// Creates a hero condition component with all his components and within a hero network
    /// </summary>
    /// <param name="characterNumber">The hero to be created</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <param name="playerNumber">The player number that represent the hero</param>
    /// <param name="team">The team of the hero</param>
    /// <param name="padIndex">The pad number associated to the hero</param>
    /// <param name="singleMode">Determines if the game is 1v1 or 2v2</param>
    /// <param name="isLocalPlayer">Determines if the player is the hero of this computer</param>
    /// <param name="ballController">The ball controller of the current game</param>
    /// <returns> Returns the hero condition created</returns>
    public static HeroCondition CreateHeroCondition(
        HeroNames.Names characterNumber = HeroNames.Names.Korban,
        int playerNumber = 1,
        int team = 1,
        int padIndex = 1,
        bool singleMode = true,
        GameSettings gameSettings = null,
        bool isLocalPlayer = true,
        BallController ballController = null,
        InitializeRemoteData remoteData = null,
        float posX = 5f
    ) {
        HeroNetwork heroNetwork = CreateHeroNetwork(
            characterNumber,
            gameSettings,
            playerNumber,
            team,
            padIndex,
            singleMode,
            isLocalPlayer,
            ballController,
            remoteData: remoteData,
            posX: posX
        );
        return heroNetwork.heroCondition;
    }

    /// <summary>
    /// Creates a hero movement with all his components and within a hero network
    /// </summary>
    /// <param name="characterNumber">The hero to be created</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <param name="playerNumber">The player number that represent the hero</param>
    /// <param name="team">The team of the hero</param>
    /// <param name="padIndex">The pad number associated to the hero</param>
    /// <param name="singleMode">Determines if the game is 1v1 or 2v2</param>
    /// <param name="isLocalPlayer">Determines if the player is the hero of this computer</param>
    /// <param name="ballController">The ball controller of the current game</param>
    /// <returns> Returns the hero movement created</returns>
    public static HeroMovement CreateHeroMovement(
        HeroNames.Names characterNumber = HeroNames.Names.Korban,
        int playerNumber = 1,
        int team = 1,
        int padIndex = 1,
        bool singleMode = true,
        GameSettings gameSettings = null,
        bool isLocalPlayer = true,
        BallController ballController = null,
        InitializeRemoteData remoteData = null,
        float posX = 5f
    ) {
        HeroNetwork heroNetwork = CreateHeroNetwork(
            characterNumber,
            gameSettings,
            playerNumber,
            team,
            padIndex,
            singleMode,
            isLocalPlayer,
            ballController,
            remoteData: remoteData,
            posX: posX
        );
        return heroNetwork.heroCharacter.GetComponent<HeroMovement>();
    }

    /// <summary>
    /// Creates a hero visual with all his components and within a hero network
    /// </summary>
    /// <param name="characterNumber">The hero to be created</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <param name="playerNumber">The player number that represent the hero</param>
    /// <param name="team">The team of the hero</param>
    /// <param name="singleMode">Determines if the game is 1v1 or 2v2</param>
    /// <param name="isLocalPlayer">Determines if the player is the hero of this computer</param>
    /// <param name="ballController">The ball controller of the current game</param>
    /// <returns> Returns the hero visual created</returns>
    public static HeroVisual CreateHeroVisual(
        HeroNames.Names characterNumber = HeroNames.Names.Korban,
        int playerNumber = 1,
        int team = 1,
        bool singleMode = true,
        GameSettings gameSettings = null,
        bool isLocalPlayer = true,
        BallController ballController = null,
        float posX = 5f
    ) {
        // padIndex and remoteData are not forwarded, so the defaults apply: pad 1, and for a
        // remote hero the remote data built in CreateHeroNetwork.
        HeroNetwork heroNetwork = CreateHeroNetwork(
            characterNumber,
            gameSettings,
            playerNumber,
            team,
            singleMode: singleMode,
            isLocalPlayer: isLocalPlayer,
            ballController: ballController,
            posX: posX
        );
        return heroNetwork.heroVisual;
    }

    /// <summary>
    /// Creates a ball controller with all his components
    /// </summary>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <returns> Returns the ball controller created</returns>
    public static BallController CreateBallController(
        GameSettings gameSettings = null
    ) {
        // Every call re-initializes the tagged scene Match through CreateMatch and instantiates a
        // new 1vs1 arena. CreateMatch loads settings on its own rather than using the gameSettings
        // given here.
        Match match = CreateMatch();
        // Fill in game state
        match.CurrentGameState = Match.GameState.Playing;

        //Load game settings
        if (gameSettings == null)
        {
            gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        }

        GameObject instance = GameObject.Instantiate(gameSettings.BallSettings.ballPrefab);
        instance.transform.position = new Vector3(0, -6, 0);
        BallController ballController = instance.GetComponent<BallController>();
        // The ball is created with the match's START_IDBALL as its id.
        ballController.Initialize(
            match,
            match.manageBall,
            gameSettings,
            match.manageBall.START_IDBALL
        );
        return ballController;
    }

    /// <summary>
    /// Creates a ball condition with all his components within a ball controller
    /// </summary>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <returns> Returns the ball condition created</returns>
    public static BallCondition CreateBallCondition(
        GameSettings gameSettings = null
    ) {
        BallController ballController = CreateBallController(gameSettings);
        return ballController.ballCondition;
    }

    /// <summary>
    /// Creates a match
    /// </summary>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <returns> Returns the match created</returns>
    public static Match CreateMatch(
        GameSettings gameSettings = null,
        bool singleMode = true
    ) {
        // The scene Match is reused, not created. Each call instantiates a new arena and runs
        // Initialize on it again.
        GameObject goMatch = GameObject.FindGameObjectWithTag("Match");
        Match match = goMatch.GetComponent<Match>();
        //Load game settings
        if (gameSettings == null)
        {
            gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        }
        ArenaCollidersInitialize arena;
        if (singleMode)
            arena = GameObject.Instantiate(gameSettings.MatchSettings.arenaColliders1vs1);
        else
            arena = GameObject.Instantiate(gameSettings.MatchSettings.arenaColliders2vs2);
        // Fill in match references
        match.Initialize(
            gameSettings,
            arena
        );
        return match;
    }

    /// <summary>
    /// Creates the game settings with their default values
    /// </summary>
    /// <returns> Returns the game settings created</returns>
    public static GameSettings CreateGameSettings() {
        // This returns the shared loaded asset, not a fresh object, so changes made to it persist
        // for later loads.
        return Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
    }

    /// <summary>
    /// Creates the launch data with the default load values
    /// </summary>
    /// <returns> Returns the parabolic launch data created</returns>
    public static HeroParabolicLaunchData CreateParabolicLaunchData() {
        // Only the default constructor runs; no fields are set here.
        var loadLaunchData = new HeroParabolicLaunchData();
        
        return loadLaunchData;
    }
    /// <summary>
    /// Creates the launch data for effects
    /// </summary>
    /// <returns> Returns the effect launch data created</returns>
    public static HeroEffectLaunchData CreateEffectLaunchData() {
        var loadLaunchData = new HeroEffectLaunchData();

        return loadLaunchData;
    }

    /// <summary>
    /// Creates the launch data for normals launches. This method can create transitions between different kind of launchs
    /// </summary>
    /// <param name="type">The value to determine which kind of data want to be created</param>
    /// <returns> Returns the normal launch data created</returns>
    public static HeroNormalLaunchData CreateNormalLaunchData(TestCreator.TypeTest type = TypeTest.Launch)
    {
        // Every TypeTest value has a case below, so this object and its isCritic = false are kept
        // only for a value outside the enum.
        var loadLaunchData = new HeroNormalLaunchData();
        loadLaunchData.isCritic = false;

        switch (type) {
            case TypeTest.Launch:
                // Fields left out of the initializers, such as isCritic in the non-critic cases,
                // keep the HeroNormalLaunchData defaults.
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // Streak 5, versus 10 for LaunchStreak1.
            case TypeTest.LaunchStreak:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 5,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.LaunchStreak1:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 10,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.LaunchCritic:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0 ,
                    isCritic = true,
                    type = HeroLaunchData.LaunchType.normal
                }; 
            break;
            case TypeTest.LaunchStreakCritic:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 5,
                    isCritic = true,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.LaunchStreak1Critic:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 10,
                    isCritic = true,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // The three combo cases step by 0.2: 0.325, 0.525 and 0.725. Each case uses the same
            // value for speed and damage.
            case TypeTest.LaunchCombo:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0.325f,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0.325f,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.LaunchCombo1:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0.525f,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0.525f,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.LaunchCombo2:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0.725f,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0.725f,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // A single skill stack of +0.25, the same for speed and damage.
            case TypeTest.LaunchSkill:
                loadLaunchData = new HeroNormalLaunchData { speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState(9999, true, false, .25f, 0) },
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>  { new SkillsNatureStackState(9999, true, false, .25f, 0) },
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // A single skill stack of -0.25, the same for speed and damage.
            case TypeTest.LaunchSkill1:
                loadLaunchData = new HeroNormalLaunchData { 
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState (9999, true, false, -.25f, 0) },
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState(9999, true, false, -.25f, 0) },
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // Two stacks, -0.25 and +0.5, in this order, for both speed and damage.
            case TypeTest.LaunchSkill2:
                loadLaunchData = new HeroNormalLaunchData { 
                    speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState (9999, true, false, -.25f, 0),
                        new SkillsNatureStackState (9999, true, false, .5f, 0)},
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState(9999, true, false, -.25f, 0),
                        new SkillsNatureStackState (9999, true, false, .5f, 0)},
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            // This case combines streak 5, combo 0.525 and the two LaunchSkill2 stacks.
            case TypeTest.LaunchStreakComboSkill:
                loadLaunchData = new HeroNormalLaunchData {
                    speedBonificationCombo = 0.525f,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState(9999, true, false, -.25f, 0),
                        new SkillsNatureStackState (9999, true, false, .5f, 0)},
                    damageBonificationCombo = 0.525f,
                    listDamageModificatorSkill = new List<SkillsNatureStackState> { new SkillsNatureStackState(9999, true, false, -.25f, 0),
                        new SkillsNatureStackState (9999, true, false, .5f, 0)},
                    currentStreak = 5,
                    type = HeroLaunchData.LaunchType.normal
                };
            break;
            case TypeTest.NoCritic:
                loadLaunchData = new HeroNormalLaunchData { speedBonificationCombo = 0,
                    listSpeedModificatorSkill = new List<SkillsNatureStackState>(),
                    damageBonificationCombo = 0,
                    listDamageModificatorSkill = new List<SkillsNatureStackState>(),
                    currentStreak = 0,
                    type = HeroLaunchData.LaunchType.normal
                };
                // Called on the built object because an initializer cannot call methods. None of
                // the shared assignments below calls it again.
                loadLaunchData.EnableCriticProbabilityModificator(0, true);
                break;

        }

        // These values apply to every TypeTest and override anything the case set, including type.
        // The switch only varies the streak, combo bonuses, skill stacks, isCritic and the critic
        // modificator.
        loadLaunchData.type = HeroLaunchData.LaunchType.normal;
        loadLaunchData.player = 0;
        loadLaunchData.team = 0;
        loadLaunchData.position = new Vector3(0, 0, 0);
        loadLaunchData.direction = new Vector2(1, 0);
        loadLaunchData.basicCriticProbability = 0;
        loadLaunchData.isJumping = false;
        loadLaunchData.isLaunchHero = true;
        loadLaunchData.isImproved = false;
        loadLaunchData.bonusType = 0;
        loadLaunchData.isPass = false;
        loadLaunchData.isSkill = false;
        loadLaunchData.haveEffect = false;
        loadLaunchData.withAnimation = true;
        loadLaunchData.animationDuration = 0;
        loadLaunchData.playSound = false;
        loadLaunchData.normalDistance = 1.29f;
        loadLaunchData.criticDistance = 1.1f;
        loadLaunchData.speed = 12;
        loadLaunchData.damage = 5.8f;
        loadLaunchData.criticalFactor = 0;
        loadLaunchData.isSend = true;
        loadLaunchData.yVelocity = 0;
        loadLaunchData.defaultDirection = new Vector2(1, 0);
        loadLaunchData.baseAnimationTime = 0.3f;
        loadLaunchData.increaseStreak = true;
        loadLaunchData.confirmationCompensation = 0;
        return loadLaunchData;
    }

    /// <summary>
    /// Creates a goal from the match
    /// </summary>
    /// <param name="left">If the goal is left or not</param>
    /// <param name="gameSettings">The settings scritable objects to be used</param>
    /// <returns> Returns the goal created</returns>
    public static Goal CreateGoalFromMatch(
        bool left,
        GameSettings gameSettings = null
    ) {
        GameObject goMatch = GameObject.FindGameObjectWithTag("Match");
        Match match = goMatch.GetComponent<Match>();
        Goal goal = null;
        // The left goal is match.goal1 and the other is goal2. Both come from the tagged scene
        // Match and are initialized again on every call.
        if (left)
        {
            goal = match.goal1;

        } else
        {
            goal = match.goal2;
        }
        if (gameSettings == null)
        {
            gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        }
        goal.Initialize(1, gameSettings, match);
        return goal;
    }

    /// <summary>
    /// Fails the test due to the given reason
    /// </summary>
    /// <param name="reason">The motivation why the test is failed</param>
    /// <returns> Returns a boolean</returns>
    public static bool TestFail(string reason)
    {
        // Always returns true whatever the reason; the value does not report the outcome.
        IntegrationTest.Fail(reason);
        return true;
    }

    /// <summary>
    /// Passes the test
    /// </summary>
    /// <returns> Returns a boolean</returns>
    public static bool TestPass() {
        // Always returns true.
        IntegrationTest.Pass();
        return true;
    }


    /// <summary>
    /// Create a skill data for Tests.
    /// </summary>
    /// <param name="skillType">The HeroSkillEnum to determinate the action of the skill</param>
    /// <param name="heroCharacter">The hero that has the skill</param>
    /// <param name="localClock">The local clock of this computer</param>
    /// <param name="localDelay">The local time of the computer to the network</param>
    /// <param name="remoteClock">The remote clock of the message sent</param>
    /// <param name="remoteDelay">The remote time of the computer of the message sent</param>
    public static SkillData CreateSkillData(SkillData.SkillType skillType, SkillData.EventType eventType, HeroCharacter heroCharacter,
         float localClock, float localDelay, float remoteClock, float remoteDelay, bool isCustomProjectile = false) {

        SkillData currentSkillData = new SkillData(skillType, eventType);

        // hero's team
        currentSkillData.teamOwner = heroCharacter.GetTeam();
		// player number inside his team
		currentSkillData.playerOwner = heroCharacter.GetPlayerNumber();

		// A skill counts as local exactly when its hero's network object is the local player.
		currentSkillData.isLocal = heroCharacter.heroNetwork.isLocalPlayer;

        currentSkillData.localClock = localClock;
        currentSkillData.localDelay = localDelay;
        currentSkillData.remoteClock = remoteClock;
        currentSkillData.remoteDelay = remoteDelay;

        // the inverted delay of the skill is determined
        // to know if is bigger or smaller that the remote delay
        currentSkillData.tripTime = (currentSkillData.remoteClock - currentSkillData.localClock);

        //the delay compensation of the skill
        currentSkillData.delayCompensation = currentSkillData.localDelay - currentSkillData.tripTime;
        return currentSkillData;
    }


    public static void CreateOnlineProjectileTestHeroes<heroChar>(
        HeroNames.Names player,
          out heroChar localPlayer,
        out heroChar remotePlayer,
        ref Match match) where heroChar : HeroCharacter {
        GameSettings gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        match = CreateMatch(gameSettings, false);

        // These flags are written to the shared GameSettings asset, so they stay in force for
        // later tests that load it. They are set before the heroes are created, so the heroes are
        // initialized with them.
        gameSettings.GameNetworkSettings.singleMode = false;
        gameSettings.GameNetworkSettings.onlineMode = true;
        gameSettings.GameNetworkSettings.showPredictionSkills = true;
        HeroNetwork[] arrayHeroNetwork = new HeroNetwork[4];
        // Player 2 is local and player 3 remote, both on the default team 1. With posX 5 they
        // start at (-5, 0, 3) and (-5, 0, -3). The cast to heroChar throws if the prefab's
        // HeroCharacter is not that type.
        arrayHeroNetwork[0] = CreateHeroCharacter(player, 2, isLocalPlayer: true, gameSettings: gameSettings, singleMode: false).heroNetwork;
        localPlayer = (heroChar)arrayHeroNetwork[0].heroCharacter;
        // Each hero gets a fresh TalentManager after Initialize, replacing whatever Initialize
        // assigned.
        localPlayer.talentManager = new TalentManager();
        arrayHeroNetwork[1] = CreateHeroCharacter(player, 3, isLocalPlayer: false, gameSettings: gameSettings, singleMode: false).heroNetwork;
        remotePlayer = (heroChar)arrayHeroNetwork[1].heroCharacter;
        remotePlayer.talentManager = new TalentManager();

        // Possession is paused only after every hero exists.
        match.PausePossesion();
    }
    public static void CreateOnlineProjectileTestHeroes<heroChar>(
        HeroNames.Names player,
         out heroChar localPlayer,
        out heroChar remotePlayer,
        out heroChar localEnemy,
        out heroChar remoteEnemy,
        ref Match match,
        float posX = 7f) where heroChar : HeroCharacter {
        GameSettings gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        match = CreateMatch(gameSettings, false);

        // Same as the two-hero overload: the shared asset is switched to 2v2 online with
        // prediction before any hero is created.
        gameSettings.GameNetworkSettings.singleMode = false;
        gameSettings.GameNetworkSettings.onlineMode = true;
        gameSettings.GameNetworkSettings.showPredictionSkills = true;
        HeroNetwork[] arrayHeroNetwork = new HeroNetwork[4];
        arrayHeroNetwork[0] = CreateHeroCharacter(player, 2, isLocalPlayer: true, gameSettings: gameSettings, singleMode: false, posX: posX).heroNetwork;
        localPlayer = (heroChar)arrayHeroNetwork[0].heroCharacter;
        localPlayer.talentManager = new TalentManager();
        arrayHeroNetwork[1] = CreateHeroCharacter(player, 3, isLocalPlayer: false, gameSettings: gameSettings, singleMode: false, posX: posX).heroNetwork;
        remotePlayer = (heroChar)arrayHeroNetwork[1].heroCharacter;
        remotePlayer.talentManager = new TalentManager();
        // Positional arguments: playerNumber 1, team 2, padIndex 1, singleMode false,
        // isLocalPlayer true. With posX 7 this hero starts at (7, 0, -3).
        arrayHeroNetwork[2] = CreateHeroCharacter(player, 1, 2, 1, false, 
            gameSettings, true, null, posX: posX).heroNetwork;
        localEnemy = (heroChar)arrayHeroNetwork[2].heroCharacter;
        localEnemy.talentManager = new TalentManager();
        // Player 4 on team 2, remote, starting at (7, 0, 3). Team 1 heroes above start at (-7, 0,
        // 3) and (-7, 0, -3).
        arrayHeroNetwork[3] = CreateHeroCharacter(player, 4, 2, 1, false,
            gameSettings, false, null, posX: posX).heroNetwork;
        remoteEnemy = (heroChar)arrayHeroNetwork[3].heroCharacter;
        remoteEnemy.talentManager = new TalentManager();
        // Only the two local heroes are made untraceable; the remote ones keep their default
        // state.
        localEnemy.heroCondition.StateManager.EnableUntraceable(true);
        localPlayer.heroCondition.StateManager.EnableUntraceable(true);

        match.PausePossesion();

    }

    /// <summary>
    /// Returns an instantiated element of Game Settings 
    /// </summary>
    /// <param name="character">The hero that want to be loaded</param>
    /// <returns> Returns the settings of the hero</returns>
    public static ScriptableObject GetHeroSettings(HeroNames.Names character)
    {
        switch (character)
        {
            // Each case loads Resources/Hero/<Name>Settings. The return value is the loaded asset,
            // not an instantiated copy, so edits to it affect every later load in the session.
            case (HeroNames.Names.Korban):
                return Resources.Load("Hero/KorbanSettings", typeof(KorbanSettings)) as KorbanSettings;
            case (HeroNames.Names.Ryunosuke):
                return Resources.Load("Hero/RyunosukeSettings", typeof(RyunosukeSettings)) as RyunosukeSettings;
            case (HeroNames.Names.Mendelae):
                return Resources.Load("Hero/MendelaeSettings", typeof(MendelaeSettings)) as MendelaeSettings;
            case (HeroNames.Names.Pryckon):
                return Resources.Load("Hero/PryckonSettings", typeof(PryckonSettings)) as PryckonSettings;
            case (HeroNames.Names.Ylwa):
                return Resources.Load("Hero/YlwaSettings", typeof(YlwaSettings)) as YlwaSettings;
            case (HeroNames.Names.Zythrall):
                return Resources.Load("Hero/ZythrallSettings", typeof(ZythrallSettings)) as ZythrallSettings;
            case (HeroNames.Names.Darcey):
                return Resources.Load("Hero/DarceySettings", typeof(DarceySettings)) as DarceySettings;
            case (HeroNames.Names.Sakara):
                return Resources.Load("Hero/SakaraSettings", typeof(SakaraSettings)) as SakaraSettings;
            // Heroes without a case log an error and return null, so callers must handle null.
            default:
                Debug.LogError("No esta implementado el personaje en el test");
                return null;

        }
    }
}

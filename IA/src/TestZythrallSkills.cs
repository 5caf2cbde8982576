/*
 * Integration test component that sets up a match with a Zythrall hero and checks one Zythrall
 * skill, chosen by the GameObject's name. Awake finds the scene's Match, creates and places the
 * ball, loads GameSettings and forces offline mode. It then sets the state to Playing, assigns the
 * inspector goals, initializes the match and only after that the ball. Start creates the hero and
 * starts one test coroutine. Each coroutine sets talent flags, triggers a skill, waits real
 * seconds through SyncClock and checks positions, ball damage, goal hp or stun state. It reports
 * the result through IntegrationTest.Pass or Fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[IntegrationTest.SucceedWithAssertions]
public class TestZythrallSkills : MonoBehaviour {

    GameSettings gameSettings;
    BallController ballController;
    /// <summary>
    /// enemy is only created by the tests that need an opponent; in the other tests it stays null.
    /// </summary>
    HeroNetwork hero, enemy;
    ZythrallController zythrall;
    HeroLaunchData launchData;
    Match match;
    /// <summary>
    /// Set in the inspector; Awake copies them into the match, and some tests call SetLocalGoal on
    /// them.
    /// </summary>
    public Goal goal2, goal1;

    /// <summary>
    /// Fills the launchData field with fixed values for a hero launch from x = 8 heading toward -x.
    /// It writes onlineMode on the GameSettings passed in, which may differ from the field of the
    /// same name.
    /// </summary>
    private void LoadLaunchData(string testName, GameSettings gameSettings)
    {
        launchData = new HeroNormalLaunchData();

        launchData.applyDelay = 0f;
        launchData.speedBonificationCombo = 0f;
        launchData.listSpeedModificatorSkill = new List<SkillsNatureStackState>();
        launchData.damageBonificationCombo = 0f;
        launchData.listDamageModificatorSkill = new List<SkillsNatureStackState>();
        launchData.currentStreak = 0;
        launchData.isImproved = false;
        launchData.bonusType = 0;
        launchData.baseAnimationTime = 0.3f;

        // Test names containing "Online" keep the current online mode and get a 0.1 delay; any
        // other name forces offline mode with no delay.
        if (testName.Contains("Online"))
        {
            launchData.applyDelay = 0.1f;
        }
        else
        {
            gameSettings.GameNetworkSettings.onlineMode = false;
            launchData.applyDelay = 0f;
        }

        launchData.player = 0;
        launchData.team = 0;

        launchData.position = new Vector3(8f, 0f, 0f);
        launchData.direction = new Vector2(-1, 0f);
        launchData.isCritic = false;
        launchData.basicCriticProbability = 0f;
        launchData.isJumping = false;
        launchData.isLaunchHero = true;
        launchData.isPass = false;
        launchData.isSkill = false;
        launchData.haveEffect = false;
        launchData.withAnimation = true;
        launchData.animationDuration = 0f;
        launchData.playSound = false;
        launchData.normalDistance = 1.29f;
        launchData.criticDistance = 1.1f;
        launchData.correctLaunchHeight = 0f;
        launchData.speed = 12f;
        launchData.damage = 5.8f;
        launchData.criticalFactor = 0f;
        launchData.isSend = true;
        launchData.yVelocity = 0f;
        launchData.defaultDirection = new Vector2(1f, 0f);
        launchData.increaseStreak = true;
        launchData.confirmationCompensation = 0;

    }

    void Awake()
    {
        // The scene must contain an object tagged "Match" that has a Match component, or this line
        // throws.
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        ballController = TestCreator.CreateBallController(null);
        ballController.myTransform.position = new Vector3(0, 2f, 0);
        // Loaded as an asset from a Resources folder; the onlineMode change on the next line is
        // made on that loaded object.
        gameSettings = (GameSettings) Resources.Load("GameSettings", typeof(GameSettings));
        gameSettings.GameNetworkSettings.onlineMode = false;
        match.CurrentGameState = Match.GameState.Playing;
        match.goal1 = goal1;
        match.goal2 = goal2;
        ArenaCollidersInitialize initialize = FindObjectOfType<ArenaCollidersInitialize>();
        match.Initialize(gameSettings, initialize, null, null, null, null, null, null, null, null, null);
        // Ball setup reads match.manageBall and its START_IDBALL, so it comes after
        // match.Initialize.
        ballController.Initialize(match, match.manageBall, gameSettings, match.manageBall.START_IDBALL, null, null, null);
    }

    // Use this for initialization
    void Start () {

        // Team 1 hero at x = -5, linked to match.ball; the enemy tests later place a team 2 Korban
        // at x = 5.
        hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Zythrall, match.GetGameSettings(), 1, 1, 1, true, match.ball, null, new Vector3(-5f, 0, 0), null, 5f);
        zythrall = hero.heroCharacter.GetComponent<ZythrallController>();

        // The GameObject name picks the test, and at most one name matches; a name with no match
        // starts nothing. "TestBasicOffensiveNoTalent" starts the method spelled
        // TestBasicOffensiveeNoTalent.
        if (name == "TestBasicDefensiveNoTalent")
        {
            StartCoroutine(TestBasicDefensiveNoTalent());
        }
        if(name == "TestBasicDefensiveTalents")
        {
            StartCoroutine(TestBasicDefensiveTalents());
        }
        if (name == "TestUltimateDefensiveNoTalent")
        {
            StartCoroutine(TestUltimateDefensiveNoTalent());
        }
        if (name == "TestUltimateDefensiveTalents")
        {
            StartCoroutine(TestUltimateDefensiveTalents());
        }
        if (name == "TestBasicOffensiveNoTalent")
        {
            StartCoroutine(TestBasicOffensiveeNoTalent());
        }
        if (name == "TestBasicOffensiveTalentBuild2")
        {
            StartCoroutine(TestBasicOffensiveTalentBuild2());
        }
        if (name == "TestBasicOffensiveTalentBuild1")
        {
            StartCoroutine(TestBasicOffensiveTalentBuild1());
        }
        if (name == "TestUltimateOffensiveNoTalent")
        {
            StartCoroutine(TestUltimateOffensiveNoTalent());
        }
        if (name == "TestUltimateOffensiveTalents")
        {
            StartCoroutine(TestUltimateOffensiveTalents());
        }
    }

    /// <summary>
    /// Both basic defensive talents are off; the basic skill should move the enemy. The enemy
    /// position is read 0.5 s after Basic, then compared 0.1 s later, and an unchanged position
    /// fails.
    /// </summary>
    IEnumerator TestBasicDefensiveNoTalent()
    {
        enemy = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, match.ball, null, new Vector3(5, 0, 0), null, 5f);
        hero.heroCharacter.talentManager.build1BasicDefensive = false;
        hero.heroCharacter.talentManager.build2BasicDefensive = false;
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        Vector3 pos = enemy.myTransform.position;
        yield return SyncClock.Instance.WaitForRealSeconds(0.1f);
        if(pos == enemy.myTransform.position)
        {
            Debug.LogError("El enemigo no esta siendo atraido");
            IntegrationTest.Fail();
            yield break;
        }
        
        IntegrationTest.Pass();
    }

    IEnumerator TestBasicDefensiveTalents()
    {
        enemy = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, match.ball, null, new Vector3(5, 0, 0), null, 5f);
        hero.heroCharacter.talentManager.build1BasicDefensive = true;
        hero.heroCharacter.talentManager.build2BasicDefensive = true;
        hero.heroCharacter.heroController.Basic();
        // The pylon duration is set after Basic() has already been called.
        zythrall.settings.gravitationalPylonSettings.duration = 3f;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        Vector3 pos = enemy.myTransform.position;
        // Movement is checked over a 1 s window, starting 0.5 s after the cast.
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        if (pos == enemy.myTransform.position)
        {
            Debug.LogError("El enemigo no esta siendo atraido");
            IntegrationTest.Fail();
            yield break;
        }
        // About 3.5 s after the cast the enemy must carry the Stun state.
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        if (!enemy.heroCondition.StateManager.IsActive(StateData.Type.Stun))
        {
            Debug.LogError("El enemigo no esta estuneado");
            IntegrationTest.Fail();
            yield break;
        }
        IntegrationTest.Pass();
    }

    /// <summary>
    /// A team 2 ball is launched left at speed 20 with damage 20. Two seconds later the ultimate is
    /// cast; after another 4 s, goal1 hp below 75.4 fails the test.
    /// </summary>
    IEnumerator TestUltimateDefensiveNoTalent()
    {
        goal2.SetLocalGoal(2);
        goal1.SetLocalGoal(1);
        zythrall.talentManager.build1UltimateDefensive = false;
        zythrall.talentManager.build2UltimateDefensive = false;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        zythrall.settings.mechanicalSlavesSettings.duration = 4f;
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.direction = Vector2.left;
        launch.speed = 20;
        launch.damage = 20;
        StartCoroutine(ballController.Launch(launch));
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(4f);
        EditorTools.EditorDebug.Log(goal1.hp);
        if (goal1.hp < 75.4)
        {
            IntegrationTest.Fail("No se curo la portería");
        }
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
    }

    /// <summary>
    /// The same scenario with both ultimate talents on; here the duration is set before the first
    /// wait, and the hp threshold rises to 75.6.
    /// </summary>
    IEnumerator TestUltimateDefensiveTalents()
    {
        goal2.SetLocalGoal(2);
        goal1.SetLocalGoal(1);
        zythrall.talentManager.build1UltimateDefensive = true;
        zythrall.talentManager.build2UltimateDefensive = true;
        zythrall.settings.mechanicalSlavesSettings.duration = 4f;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.direction = Vector2.left;
        launch.speed = 20;
        launch.damage = 20;
        StartCoroutine(ballController.Launch(launch));
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(4f);
        EditorTools.EditorDebug.Log(goal1.hp);
        if (goal1.hp < 75.6)
        {
            IntegrationTest.Fail("No se incremento la curación");
        }
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
    }
    /// <summary>
    /// The ball is moved onto the hero at x = -5 before Basic. Two seconds later the hero launches
    /// it right with damage 20. Damage is read 0.5 s later and again after another 1.5 s.
    /// </summary>
    IEnumerator TestBasicOffensiveeNoTalent()
    {
        enemy = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, match.ball, null, new Vector3(5, 0, 0), null, 5f);
        hero.heroCharacter.talentManager.build1BasicOffensive = false;
        hero.heroCharacter.talentManager.build2BasicOffensive = false;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5, 0, 0);
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        HeroNormalLaunchData launchData = new HeroNormalLaunchData();
        launchData.team = 1;
        launchData.player = 1;
        launchData.direction = Vector2.right;
        launchData.speed = 20;
        launchData.damage = 20;
        hero.heroCharacter.PrepareLaunch(launchData);
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        float dmg1 = ballController.GetDamage();
        yield return SyncClock.Instance.WaitForRealSeconds(1.5f);
        // The test fails when the ratio of the second damage reading to the first is more than
        // 0.01 from 1.3. For example, 20 then 26 gives 1.3, which passes.
        if(Mathf.Abs(ballController.GetDamage()/dmg1-(1+0.3f)) > 0.01f)
        {
            IntegrationTest.Fail("El daño " + ballController.GetDamage() + " no esta incrementado en 25%");
            yield break;
        }
        // The two enemy jumps come after the damage check, and nothing about them is checked.
        enemy.heroCharacter.heroController.Jump();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        yield return SyncClock.Instance.WaitForRealSeconds(1.5f);
        enemy.heroCharacter.heroController.Jump();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);

        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        IntegrationTest.Pass();
    }
    /// <summary>
    /// Only build1 is turned on, and build2 keeps its current value. This coroutine calls neither
    /// Pass nor Fail.
    /// </summary>
    IEnumerator TestBasicOffensiveTalentBuild1()
    {
        enemy = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, match.ball, null, new Vector3(5, 0, 0), null, 5f);
        hero.heroCharacter.talentManager.build1BasicOffensive = true;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5, 0, 0);
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        enemy.heroCharacter.heroController.Jump();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        yield return SyncClock.Instance.WaitForRealSeconds(1.5f);
        enemy.heroCharacter.heroController.Jump();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);

        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);

    }
    /// <summary>
    /// build2 is turned on and the ball is placed on the hero before Basic. The hero then launches
    /// right with the critic probability modifier enabled.
    /// </summary>
    IEnumerator TestBasicOffensiveTalentBuild2()
    {
        goal2.SetLocalGoal(2);
        goal1.SetLocalGoal(1);
        hero.heroCharacter.talentManager.build2BasicOffensive = true;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5, 0, 0);
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        HeroNormalLaunchData launchData = new HeroNormalLaunchData();
        launchData.team = 1;
        launchData.player = 1;
        launchData.EnableCriticProbabilityModificator(0f, true);
        launchData.direction = Vector2.right;
        hero.heroCharacter.PrepareLaunch(launchData);
        // Both goals are set to 5 hp after PrepareLaunch, so the check below sees only what
        // happens during the following 2 s.
        match.goal1.hp = 5f;
        match.goal2.hp = 5f;
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        // Mathf.Approximately allows only a tiny float tolerance. Goal1 must rise from 5 to
        // exactly 5.1225, a gain of 0.1225, which is 5% of 2.45.
        if(!Mathf.Approximately(goal1.hp, 5.1225f))
        {
            IntegrationTest.Fail("No se recupero un 5% del daño realizado");
        }
        else
        {
            IntegrationTest.Pass();
        }
    }
    /// <summary>
    /// Casts the ultimate with the ball on the hero, then passes after 2.5 s if nothing threw; no
    /// value is checked.
    /// </summary>
    IEnumerator TestUltimateOffensiveNoTalent()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5, 0, 0);
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(2.5f);
        IntegrationTest.Pass();
    }

    /// <summary>
    /// The same as the no-talent case, with both ultimate offensive talents set before the cast and
    /// only 0.5 s of waiting.
    /// </summary>
    IEnumerator TestUltimateOffensiveTalents()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5, 0, 0);
        zythrall.talentManager.build1UltimateOffensive = true;
        zythrall.talentManager.build2UltimateOffensive = true;
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        IntegrationTest.Pass();
    }

    /// <summary>
    /// Destroys the hero object and its visual; the enemy, when one was created, is not destroyed
    /// here.
    /// </summary>
    void OnDisable()
    {
        Destroy(hero.gameObject);
        Destroy(hero.heroVisual);
    }
}

/*
 * Runs integration tests of the Pryckon hero's basic offensive and defensive skills with online
 * mode switched off. Awake prepares the match, the settings assets and the ball. Start creates one
 * Pryckon at (-2, 0, 0) and runs the test coroutine whose name equals this GameObject's name; a
 * name that matches none runs nothing. The offensive tests place Korban enemies, trigger Basic,
 * wait in real seconds and then pass or fail on whether the Drunk or Felled states are active. The
 * defensive tests throw the ball through the skill and compare ball speed or the ball's modifier
 * lists against values from PryckonSettings.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

//OJO que los tests son por skillNetwork y no local
[IntegrationTest.SucceedWithAssertions()]
public class TestPryckonSkills : MonoBehaviour
{
    /// <summary>
    /// Settings assets come from Resources in Awake; the tests write into them, so the changed
    /// values apply to anything else using the same loaded assets during the run.
    /// </summary>
    private GameSettings gameSettings;
    private BallController ballController;
    private HeroNetwork hero;
    private PryckonController pryckon;
    private HeroLaunchData launchData;
    private Match match;
    private PryckonSettings pryckonSettings;

    /// <summary>
    /// Awake runs before any Start, so the match and ball are ready when Start creates the hero.
    /// </summary>
    private void Awake()
    {
        // Needs a GameObject tagged Match that carries a Match component; without one,
        // GetComponent throws.
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
        pryckonSettings = (PryckonSettings)Resources.Load("Hero/PryckonSettings", typeof(PryckonSettings));
        // Switches networking off so the skills run locally through the network hero path.
        gameSettings.GameNetworkSettings.onlineMode = false;
        match.CurrentGameState = Match.GameState.Playing;
        ArenaCollidersInitialize _arenaCollidersInitialize = FindObjectOfType<ArenaCollidersInitialize>();
        // Only the game settings and arena colliders are given; every other dependency is passed
        // as null.
        match.Initialize(gameSettings, _arenaCollidersInitialize, null, null, null, null, null, null, null, null, null);
        ballController = match.ball;
        // Puts the ball at (0, 2, 0) before any test throws it.
        ballController.myTransform.position = new Vector3(0, 2, 0);
    }

    private void Start () {        
        // Creates the Pryckon under test at (-2, 0, 0); all tests share this hero.
        hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Pryckon, match.GetGameSettings(), 1, 1, 1, true, true, match.ball, new Vector3(-2f, 0, 0), null, 5);
        // The tests toggle talents through this controller's talentManager before casting.
        pryckon = hero.heroCharacter.GetComponent<PryckonController>();
        
        // Exact, case-sensitive name checks, so each scene object named after a test runs only
        // that test.
        if (this.name == "TestBasicOffensive")
            StartCoroutine(TestBasicOffensive());
        if (this.name == "TestBasicOffensiveTalent1")
            StartCoroutine(TestBasicOffensiveTalent1());
        if (this.name == "TestBasicOffensiveTalent2")
            StartCoroutine(TestBasicOffensiveTalent2());
        if (this.name == "TestBasicOffensiveStopSkills")
            StartCoroutine(TestBasicOffensiveStopSkills());
        if (this.name == "TestBasicOffensiveTalent2StopSkills")
            StartCoroutine(TestBasicOffensiveTalent2StopSkills());

        if (this.name == "TestBasicDefensive")
            StartCoroutine(TestBasicDefensive());
        if (this.name == "TestBasicDefensiveTalent1")
            StartCoroutine(TestBasicDefensiveTalent1());
        if (this.name == "TestBasicDefensiveTalent2")
            StartCoroutine(TestBasicDefensiveTalent2());
        if (this.name == "TestBasicDefensiveStopSkills")
            StartCoroutine(TestBasicDefensiveStopSkills());
    }

    #region Tests Offensive
    /// <summary>
    /// Both talents off; the enemy stands at x = 5, seven units to the right of Pryckon, which is
    /// turned to face +x before casting, and must be Drunk two seconds later.
    /// </summary>
    private IEnumerator TestBasicOffensive()
    {
        pryckon.talentManager.build1BasicOffensive = false;
        pryckon.talentManager.build2BasicOffensive = false;
        //Creo a un enemigo al que debería pegarle
        HeroNetwork auxHero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 0), null, 5);
        //Dejo que el objetivo sea visible
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        //Pryckon basic
        hero.heroCharacter.SetLastDirection(new Vector2(1, 0));
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        if (auxHero.heroCondition.StateManager.IsActive(StateData.Type.Drunk))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
        DestroyHeroes();
    }

    /// <summary>
    /// With talent 1 on, the target must be both Drunk and Felled after a 1.5 s wait.
    /// </summary>
    private IEnumerator TestBasicOffensiveTalent1()
    {
        pryckon.talentManager.build1BasicOffensive = true;
        pryckon.talentManager.build2BasicOffensive = false;
        //Creo a un enemigo al que debería pegarle
        HeroNetwork auxHero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 0), null, 5);
        //Dejo que el objetivo sea visible
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        //Pryckon basic
        hero.heroCharacter.SetLastDirection(new Vector2(1, 0));
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(1.5f);
        if (auxHero.heroCondition.StateManager.IsActive(StateData.Type.Drunk)
            && (auxHero.heroCondition.StateManager.IsActive(StateData.Type.Felled)))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
        DestroyHeroes();
    }

    /// <summary>
    /// With talent 2 on, three enemies stand at x = 5 with z at 0, 5 and -5, and all three must be
    /// Drunk; no facing is set, so the cast uses the hero's current direction.
    /// </summary>
    private IEnumerator TestBasicOffensiveTalent2()
    {
        pryckon.talentManager.build1BasicOffensive = false;
        pryckon.talentManager.build2BasicOffensive = true;
        //Creo a un enemigo al que debería pegarle
        HeroNetwork auxHero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 0), null, 5);
        HeroNetwork auxHero2 = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 5f), null, 5);
        HeroNetwork auxHero3 = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, -5f), null, 5);

        //Dejo que el objetivo sea visible
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        //Pryckon basic
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        if (auxHero.heroCondition.StateManager.IsActive(StateData.Type.Drunk) 
            && auxHero2.heroCondition.StateManager.IsActive(StateData.Type.Drunk)
            && auxHero3.heroCondition.StateManager.IsActive(StateData.Type.Drunk))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();

        DestroyHeroes();
    }

    /// <summary>
    /// Stops the skill 0.2 s after the cast; the test passes only if the enemy is still not Drunk
    /// two seconds later.
    /// </summary>
    private IEnumerator TestBasicOffensiveStopSkills()
    {
        pryckon.talentManager.build1BasicOffensive = false;
        pryckon.talentManager.build2BasicOffensive = false;
        //Creo a un enemigo al que debería pegarle
        HeroNetwork auxHero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 0), null, 5);
        //Dejo que el objetivo sea visible
        yield return SyncClock.Instance.WaitForRealSeconds(1f);

        //Pryckon basic
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        SkillData stopSkill = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.StopSkill);
        // Marks the stop as caused by a Silence state being enabled.
        stopSkill.fromState = new StateData(StateData.Type.Silence, StateData.StateEvent.Enable);
        // Matches the local flag of the stop to the hero's, as the skill event path expects.
        stopSkill.isLocal = hero.isLocalPlayer;
        hero.heroCharacter.Skills.Stop(stopSkill);
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        if (!auxHero.heroCondition.StateManager.IsActive(StateData.Type.Drunk))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
        DestroyHeroes();
    }

    /// <summary>
    /// Same stop sequence as the untalented case, but with talent 2 and three targets, none of
    /// which may become Drunk.
    /// </summary>
    private IEnumerator TestBasicOffensiveTalent2StopSkills()
    {
        pryckon.talentManager.build1BasicOffensive = false;
        pryckon.talentManager.build2BasicOffensive = true;
        //Creo a un enemigo al que debería pegarle
        HeroNetwork auxHero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 0), null, 5);
        HeroNetwork auxHero2 = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, 5f), null, 5);
        HeroNetwork auxHero3 = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f, 0, -5f), null, 5);
        //Dejo que el objetivo sea visible
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        //Pryckon basic
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        SkillData stopSkill = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.StopSkill);
        stopSkill.fromState = new StateData(StateData.Type.Silence, StateData.StateEvent.Enable);
        stopSkill.isLocal = hero.isLocalPlayer;
        hero.heroCharacter.Skills.Stop(stopSkill);
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        if (!auxHero.heroCondition.StateManager.IsActive(StateData.Type.Drunk)
            && !auxHero2.heroCondition.StateManager.IsActive(StateData.Type.Drunk)
            && !auxHero3.heroCondition.StateManager.IsActive(StateData.Type.Drunk))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
        DestroyHeroes();
    }
    #endregion

    #region Defensive Tests   
    /// <summary>
    /// Sets the skill duration to 2 s, casts, moves Pryckon away, then has team 2 throw the ball
    /// from (7, 0, 0) toward -x at speed 15.
    /// </summary>
    private IEnumerator TestBasicDefensive()
    {
        pryckon.talentManager.build1BasicDefensive = false;
        pryckon.talentManager.build2BasicDefensive = false;
        pryckonSettings.magneticAnomalySettings.duration = 2;

        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        hero.heroCharacter.myTransform.position = new Vector3(-10, 0, 5);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.position = new Vector3(7, 0, 0);
        launch.direction = new Vector2(-1, -0.9f);
        launch.speed = 15;
        launch.damage = 15;
        ballController.SetLastLaunchPlayerAndTeam(2, 2);
        StartCoroutine(ballController.Launch(launch));
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        // The first speed reading comes 0.2 s after the throw and the second one second later; the
        // test passes only on exact float equality with initial times slowsCoef, for example 15
        // times 0.5 giving 7.5.
        float initialSpeed = ballController.ballBaseParameters.speed;
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        float slowSpeed = ballController.ballBaseParameters.speed;
        if (slowSpeed == initialSpeed * pryckonSettings.magneticAnomalySettings.slowsCoef)
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
    }

    /// <summary>
    /// Pryckon throws the ball itself at speed 10 while the last launcher is set to team 2, player
    /// 2, so the talent's modifiers can apply to the throw.
    /// </summary>
    private IEnumerator TestBasicDefensiveTalent1()
    {
        pryckon.talentManager.build1BasicDefensive = true;
        pryckon.talentManager.build2BasicDefensive = false;
        pryckonSettings.magneticAnomalySettings.duration = 2;

        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 1;
        launch.player = 1;
        launch.direction = new Vector2(1, 0.9f);
        launch.speed = 10;
        launch.damage = 10;
        ballController.SetLastLaunchPlayerAndTeam(2, 2);
        hero.heroCharacter.PrepareLaunch(launch);
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        // Reads the first entry of each modifier list, so an empty list throws
        // ArgumentOutOfRangeException instead of failing the test.
        List<SkillsNatureStackState> speedModifierCoef = ballController.ballCondition.GetSpeedModifier();
        List<SkillsNatureStackState> damageModifierCoef = ballController.ballCondition.GetDamageModifier();
        if (speedModifierCoef[0].coef == pryckonSettings.magneticAnomalySettings.speedCoefDefensiveTalent
            && damageModifierCoef[0].coef == pryckonSettings.magneticAnomalySettings.empowerCoef1DefensiveTalent)
        {
            IntegrationTest.Pass();
        }
        else
            IntegrationTest.Fail();
    }

    /// <summary>
    /// Same throw as the untalented case but at speed 30, with talent 2 adding
    /// build2BallSlowIncrement to slowsCoef.
    /// </summary>
    private IEnumerator TestBasicDefensiveTalent2()
    {
        pryckon.talentManager.build1BasicDefensive = false;
        pryckon.talentManager.build2BasicDefensive = true;
        pryckonSettings.magneticAnomalySettings.duration = 2;

        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        hero.heroCharacter.myTransform.position = new Vector3(-10, 0, 5);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.position = new Vector3(7, 0, 0);
        launch.direction = new Vector2(-1, -0.9f);
        launch.speed = 30;
        launch.damage = 30;
        ballController.SetLastLaunchPlayerAndTeam(2, 2);
        StartCoroutine(ballController.Launch(launch));
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        float initialSpeed = ballController.ballBaseParameters.speed;
        yield return SyncClock.Instance.WaitForRealSeconds(0.9f);
        float slowSpeed = ballController.ballBaseParameters.speed;
        // The expected speed is initial minus initial times the summed coefficient; for example,
        // 30 with 0.3 + 0.2 gives 15. Mathf.Approximately absorbs float rounding.
        float finalCoef = pryckonSettings.magneticAnomalySettings.slowsCoef + pryckonSettings.magneticAnomalySettings.build2BallSlowIncrement;
        if (Mathf.Approximately(slowSpeed, initialSpeed - (initialSpeed * finalCoef)))
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
    }

    /// <summary>
    /// Stops the defensive skill 0.5 s after casting and before the ball is thrown, so the ball
    /// should keep its speed between the two readings.
    /// </summary>
    private IEnumerator TestBasicDefensiveStopSkills()
    {
        pryckon.talentManager.build1BasicDefensive = false;
        pryckon.talentManager.build2BasicDefensive = false;
        pryckonSettings.magneticAnomalySettings.duration = 2;

        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        SkillData stopSkill = new SkillData(SkillData.SkillType.BasicDefensive, SkillData.EventType.StopSkill);
        stopSkill.fromState = new StateData(StateData.Type.Silence, StateData.StateEvent.Enable);
        stopSkill.isLocal = hero.isLocalPlayer;
        hero.heroCharacter.Skills.Stop(stopSkill);
        hero.heroCharacter.myTransform.position = new Vector3(-10, 0, 5);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.position = new Vector3(7, 0, 0);
        launch.direction = new Vector2(-1, -0.9f);
        launch.speed = 30;
        launch.damage = 30;
        ballController.SetLastLaunchPlayerAndTeam(2, 2);
        StartCoroutine(ballController.Launch(launch));
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        float initialSpeed = ballController.ballBaseParameters.speed;
        yield return SyncClock.Instance.WaitForRealSeconds(0.9f);
        float slowSpeed = ballController.ballBaseParameters.speed;
        // Exact equality: any slowdown between the readings, however small, fails the test.
        if (initialSpeed == slowSpeed)
            IntegrationTest.Pass();
        else
            IntegrationTest.Fail();
    }
    #endregion

    /// <summary>
    /// Scans every active GameObject and destroys those on the Player or PlayerVisual layers, which
    /// covers Pryckon and the created enemies; destruction is deferred to the end of the frame.
    /// </summary>
    private void DestroyHeroes()
    {
        var aux = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (var go in aux)
        {
            // NameToLayer returns -1 for a layer name that does not exist, so with a missing layer
            // nothing matches that check.
            if (go.layer == LayerMask.NameToLayer("Player") || go.layer == LayerMask.NameToLayer("PlayerVisual"))
                DestroyObject(go);
        }
    }
}

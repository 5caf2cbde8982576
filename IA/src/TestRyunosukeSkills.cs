/*
 * Integration test that sets up a match and its ball, spawns a Ryunosuke hero and runs the one
 * coroutine chosen by the GameObject's name, checking where the hero and ball end up and what
 * damage and speed the ball carries after his basic and ultimate skills. Awake fills the shared
 * state (match, settings, ball at (0,2,0)) before Start creates the hero, so Start can rely on
 * match.ball already being set. The coroutines wait in real seconds through SyncClock, drive the
 * hero, then call Fail with a logged reason at the first mismatched value, or Pass. Comparisons
 * use Mathf.Approximately, so expected values must match to float precision, not just to the
 * rounded figures in the log messages.
 */
using EditorTools;
using System.Collections;
using System.Collections.Generic;
using static IntegrationTest;
using UnityEngine;

[SucceedWithAssertions]
public class TestRyunosukeSkills : MonoBehaviour
{
    /// <summary>
    /// Settings asset loaded in Awake; online mode is switched off on the loaded object itself, not
    /// on a copy made here.
    /// </summary>
    GameSettings gameSettings;
    /// <summary>
    /// The match's own ball, read from match.ball after Match.Initialize; launches and the damage
    /// and speed checks all go through it.
    /// </summary>
    BallController ballController;
    /// <summary>
    /// Network wrapper created in Start; its heroCharacter supplies the transform, strength and
    /// controller that the checks read.
    /// </summary>
    HeroNetwork hero;
    /// <summary>
    /// Ryunosuke component of the hero, used to set talent flags and to call PrepareLaunch and
    /// SetLastDirection.
    /// </summary>
    RyunosukeController ryu;
    HeroLaunchData launchData;
    Match match;

    /// <summary>
    /// Fills launchData with a baseline normal launch: zero combo bonuses, empty modifier lists,
    /// start at (8,0,0) heading -x, speed 12, damage 5.8. A name containing "Online" (a
    /// case-sensitive substring check) gets applyDelay 0.1; any other name switches the settings'
    /// online mode off and keeps applyDelay 0.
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
        launchData.baseAnimationTime = 0.3f; // no importa que sea exacto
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
        launchData.direction = new Vector2(-1f, 0f);
        launchData.isCritic = false;
        launchData.basicCriticProbability = 0;
        launchData.isJumping = false;
        launchData.isLaunchHero = true;
        launchData.isPass = false;
        launchData.isSkill = false;
        launchData.haveEffect = false;
        launchData.withAnimation = true;
        launchData.animationDuration = 0;
        launchData.playSound = false;
        launchData.normalDistance = 1.29f;
        launchData.criticDistance = 1.1f;
        launchData.correctLaunchHeight = 0f;
        launchData.speed = 12f;
        launchData.damage = 5.8f;
        launchData.criticalFactor = 0f;
        launchData.isSend = true;
        launchData.yVelocity = 0f;
        launchData.defaultDirection = new Vector2(1, 0);
        launchData.increaseStreak = true;
        launchData.confirmationCompensation = 0;
    }
    
    private void Awake()
    {
        // Needs a GameObject tagged "Match" that has a Match component; if none is found, the
        // GetComponent call on null throws here.
        this.match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        gameSettings.GameNetworkSettings.onlineMode = false;
        match.CurrentGameState = Match.GameState.Playing;
        var arena = GameObject.FindObjectOfType<ArenaCollidersInitialize>();
        // The arena colliders are found in the scene and passed in; match.ball is read only after
        // this call.
        match.Initialize(gameSettings, arena);
        ballController = match.ball;
        ballController.myTransform.position = new Vector3(0, 2, 0);

    }    

    private void Start()
    {
        // Runs in Start rather than Awake so the match is already initialized when its settings
        // and ball are passed to TestCreator.
        this.hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Ryunosuke, match.GetGameSettings(),
            1, 1, 1, true, match.ball, null, new Vector3(), null, 5f);
        this.ryu = hero.heroCharacter.GetComponent<RyunosukeController>();
        // Names are compared exactly; a name that matches none of the six starts no coroutine, so
        // nothing calls Pass or Fail.
        if (name == "TestBasicDefensiveNoTalents")
        {
            StartCoroutine(TestBasicDefensiveNoTalents());
        }
        if (name == "TestBasicDefensiveTalents")
        {
            StartCoroutine(TestBasicDefensiveTalents());
        }
        if (name == "TestBasicOffensiveNoTalent")
        {
            StartCoroutine(TestBasicOffensiveNoTalent());
        }
        if (name == "TestBasicOffensiveTalents")
        {
            StartCoroutine(TestBasicOffensiveTalents());
        }
        if (name == "TestUltimateDefensiveNoTalents")
        {
            StartCoroutine(TestUltimateDefensiveNoTalents());
        }
        if (name == "TestUltimateDefensiveTalents")
        {
            StartCoroutine(TestUltimateDefensiveTalents());
        }
    }

    /// <summary>
    /// Launches the ball leftward at speed 20 as team 2, player 2, then fires Basic with both basic
    /// defensive talents off. After 0.5 s the hero's x must be -2.068212, and 0.2 s later the ball
    /// must sit at that same x. Then, after Ryunosuke throws to the right and 1 s passes, the
    /// ball's damage must be 1.687854.
    /// </summary>
    IEnumerator TestBasicDefensiveNoTalents()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.team = 2;
        launch.player = 2;
        launch.direction = Vector2.left;
        launch.speed = 20f;
        // Launch runs as its own coroutine, so Basic below is called in the same frame the launch
        // starts, without waiting for it.
        StartCoroutine(ballController.Launch(launch));
        ryu.talentManager.build1BasicDefensive = false;
        ryu.talentManager.build2BasicDefensive = false;
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        if (!Mathf.Approximately(hero.heroCharacter.myTransform.position.x, -2.068212f))
        {
            Debug.LogError("No se teletransporto, pos: "+ hero.heroCharacter.myTransform.position.x);
            Fail();
            yield break;
        }
        // Need to wait some frames, sometimes the ball is not launched in a previous frame
        yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
        // The ball at the hero's x is the sign that it was received.
        if (!Mathf.Approximately(ballController.myTransform.position.x, -2.068212f))
        {
            Debug.LogError("No se recepciono la bola");
            Fail();
            yield break;
        }
        HeroNormalLaunchData heroLaunch = new HeroNormalLaunchData();
        heroLaunch.type = HeroLaunchData.LaunchType.normal;
        heroLaunch.direction = Vector2.right;
        // Only type and direction are set; the 1 s wait lets the throw resolve before damage is
        // read.
        ryu.PrepareLaunch(heroLaunch);
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        if (!Mathf.Approximately(ballController.GetDamage(), 1.687854f))
        {
            EditorDebug.Log("El daño deberia ser 1.68 pero es " + ballController.GetDamage());
            Fail();
            yield break;
        }
        Pass();
    }

    /// <summary>
    /// With both basic defensive talents on, the flags are set before the first wait. A
    /// default-speed leftward launch is followed by Basic, and 0.5 s later the hero must be back at
    /// x = -5.5. Then a right throw built with damage 20 and speed 20 must leave the ball's damage
    /// at 2.00935, not at the 20 written into the launch data.
    /// </summary>
    IEnumerator TestBasicDefensiveTalents()
    {
        ryu.talentManager.build1BasicDefensive = true;
        ryu.talentManager.build2BasicDefensive = true;
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        HeroNormalLaunchData launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.direction = Vector2.left;
        StartCoroutine(ballController.Launch(launch));
        hero.heroCharacter.heroController.Basic();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        if (!Mathf.Approximately(hero.heroCharacter.myTransform.position.x, -5.5f))
        {
            Debug.LogError("no volvio a la posicion original, pos: "+ hero.heroCharacter.myTransform.position.x + " original pos: "+ -5.5f);
            Fail();
            yield break;
        }
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        HeroNormalLaunchData heroLaunch = new HeroNormalLaunchData();
        heroLaunch.type = HeroLaunchData.LaunchType.normal;
        heroLaunch.team = 2;
        heroLaunch.player = 2;
        heroLaunch.direction = Vector2.right;
        heroLaunch.speed = 20f;
        heroLaunch.damage = 20f;
        ryu.PrepareLaunch(heroLaunch);
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        if (!Mathf.Approximately(ballController.GetDamage(), 2.00935f))
        {
            EditorDebug.Log("El daño deberia ser  2  pero es " + ballController.GetDamage());
            Fail();
            yield break;
        }
        Pass();
    }
    
    /// <summary>
    /// Places the ball at (-5,0,0), fires Basic with no talent flags touched, sets the last
    /// direction to the right, and calls Pass in the same frame without checking any outcome.
    /// </summary>
    IEnumerator TestBasicOffensiveNoTalent()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5f, 0, 0f);
        ryu.heroController.Basic();
        ryu.SetLastDirection(Vector2.right);
        Pass();
    }

    /// <summary>
    /// Same steps as the no-talent offensive case, but with both basic offensive talent flags set
    /// before Basic.
    /// </summary>
    IEnumerator TestBasicOffensiveTalents()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        ballController.myTransform.position = new Vector3(-5f, 0, 0f);
        ryu.talentManager.build1BasicOffensive = true;
        ryu.talentManager.build2BasicOffensive = true;
        ryu.heroController.Basic();
        ryu.SetLastDirection(Vector2.right);
        Pass();
    }

    /// <summary>
    /// Starts without an initial wait and clears the two basic defensive talent flags. It fires
    /// Ultimate and requires strength to differ from its earlier value after 0.5 s. A leftward
    /// launch then goes through PrepareLaunch, and after 1 s the ball must carry damage 2.7174 and
    /// speed 14.028.
    /// </summary>
    IEnumerator TestUltimateDefensiveNoTalents()
    {
        
        ryu.talentManager.build1BasicDefensive = false;
        ryu.talentManager.build2BasicDefensive = false;
        var originalStr = hero.heroCharacter.strength;
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        // Exact equality is used here, so any change at all in strength passes this step.
        if (hero.heroCharacter.strength == originalStr)
        {
            EditorDebug.Log("No se modificaron atributos");
            Fail();
            yield break;
        }
        
        var launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.direction = Vector2.left;
        // Enabled on this instance before PrepareLaunch; the talents variant later reads
        // criticDamageModificator from this same object.
        launch.EnableCriticDamageModificator(0f);
        ryu.PrepareLaunch(launch);
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        if (!Mathf.Approximately(ballController.GetDamage(), 2.7174f ))
        {
            Debug.LogError("Daño equivocado, se esperaba 2.71 y se recibio "+ballController.GetDamage());
            Fail();
            yield break;
        }

        if (!Mathf.Approximately(ballController.GetSpeed(), 14.028f))
        {
            Debug.LogError("Velocidad equivocada, se esperaba 14.02 y se recibio "+ballController.GetSpeed());
            Fail();
            yield break;
        }
        Pass();
    }
    
    /// <summary>
    /// With both ultimate defensive talent flags on, requires strength to change after Ultimate.
    /// The launch object passed to PrepareLaunch must afterwards hold at least one critic damage
    /// modifier, and the ball must reach damage 3.235 and speed 16.7.
    /// </summary>
    IEnumerator TestUltimateDefensiveTalents()
    {
        ryu.talentManager.build1UltimateDefensive = true;
        ryu.talentManager.build2UltimateDefensive = true;
        var originalStr = hero.heroCharacter.strength;
        hero.heroCharacter.heroController.Ultimate();
        yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        if (hero.heroCharacter.strength == originalStr)
        {
            EditorDebug.Log("No se modificaron atributos");
            Fail();
            yield break;
        }

        var launch = new HeroNormalLaunchData();
        launch.type = HeroLaunchData.LaunchType.normal;
        launch.direction = Vector2.left;
        launch.EnableCriticDamageModificator(0f);
        ryu.PrepareLaunch(launch);
        yield return SyncClock.Instance.WaitForRealSeconds(1f);
        // The count is read from the local launch instance, so an entry only passes this check if
        // it was added to the object that was passed in.
        if (launch.criticDamageModificator.Count < 1)
        {
            EditorDebug.Log("No se creo el modificador de critico");
            Fail();
            yield break;
        }

        if (!Mathf.Approximately(ballController.GetDamage(), 3.235f ))
        {
            Debug.LogError("Daño equivocado, se esperaba 3.235 y se recibio "+ballController.GetDamage());
            Fail();
            yield break;
        }

        if (!Mathf.Approximately(ballController.GetSpeed(), 16.7f))
        {
            Debug.LogError("Velocidad equivocada, se esperaba 16.7f y se recibio "+ballController.GetSpeed());
            Fail();
            yield break;
        }
        Pass();
    }
}

/*
 * Generic skill test driven by two inspector fields, heroName and launchInFrames, and by
 * substrings of the GameObject's name. Awake creates and initializes a ball and the match only for
 * names containing "Offensive". Start sets the offline sync delay (0.1 for "Late", 0 otherwise),
 * creates the hero with 100 energy and, for "Late", disables its capsule collider. FixedUpdate
 * counts physics steps and, on step launchInFrames, fires Basic or Ultimate, either through the
 * hero controller or, for "Remote" basics, through a hand-built SkillData.
 */
using System.Collections.Generic;
using static IntegrationTest;
using UnityEngine;

[SucceedWithAssertions]
public class TestSkills : MonoBehaviour
{
    GameSettings gameSettings;
    BallController ballController;
    HeroCharacter hero;
    HeroLaunchData launchData;
    Match match;

    public HeroNames.Names heroName;
    /// <summary>
    /// One-based physics-step index: countFrames is already 1 at the first comparison, so a value
    /// of 0 or less never fires a skill.
    /// </summary>
    public int launchInFrames;
    string testName;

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
    int countFrames;
    private void Awake()
    {
        this.testName = this.name;
        this.countFrames = 0;
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        gameSettings.GameNetworkSettings.onlineMode = false;
        // For names without "Offensive", ballController stays null and the match is not
        // initialized here, yet Start still passes match.ball to the hero.
        if (this.testName.Contains("Offensive"))
        {
            ballController = TestCreator.CreateBallController();
            this.ballController.myTransform.position = new Vector3(-5,2,0);
            match.CurrentGameState = Match.GameState.Playing;
            var arena = GameObject.FindObjectOfType<ArenaCollidersInitialize>();
            match.Initialize(gameSettings, arena);
            // The ball is initialized with the match's manageBall and its START_IDBALL, after the
            // match itself has been initialized.
            ballController.Initialize(match, match.manageBall, gameSettings, match.manageBall.START_IDBALL);
        }

    }

    private void Start()
    {
        // Depends on the test name get the delay offline to use
        if (testName.Contains("Late"))
        {
            gameSettings.SyncClockSettings.DelayOffline = 0.1f;
        }
        else
        {
            gameSettings.SyncClockSettings.DelayOffline = 0f;
        }

        // Created after DelayOffline is set; energy is filled to 100 before the triggering step
        // arrives.
        hero = TestCreator.CreateHeroCharacter(heroName, 1, 1, 1, true, gameSettings, true, match.ball);
        hero.SetCurrentEnergy(100f);
        
        if (testName.Contains("Late"))
        {
            // GetComponent returns null, and this line throws, if the created hero has no
            // CapsuleCollider.
            hero.GetComponent<CapsuleCollider>().enabled = false;
        }

    }

    void FixedUpdate()
    {
        countFrames++;
        // Fires once only, because countFrames keeps rising past launchInFrames.
        if (countFrames == this.launchInFrames)
        {
            if (!testName.Contains("Remote"))
            {
                if (testName.Contains("Basic"))
                {
                    hero.heroController.Basic();
                }
                if (testName.Contains("Ultimate"))
                {
                    hero.heroController.Ultimate();
                }
            }
            else
            {
                // For "Remote" names, Basic goes through the local method below, while Ultimate
                // still goes through the controller.
                if(testName.Contains("Basic"))
                    Basic();
                if(testName.Contains("Ultimate"))
                    hero.heroController.Ultimate();
            }
        }
    }
    
    /// <summary>
    /// With the ball, sends a BasicOffensive StartSkill event. Without it, sends a BasicDefensive
    /// StartSkill marked non-local with delays and trip of 0.1 and compensation 0. "After" names
    /// use local 0.05, remote 0.1, trip 0.075 and compensation -0.025; "Before" names use local
    /// 0.1, remote 0.05, trip 0.075 and compensation 0.025. Each compensation equals localDelay
    /// minus tripTime.
    /// </summary>
    void Basic()
    {
        if (hero.HaveBall())
        {
            var skillData = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.StartSkill);
            hero.Skills.Event(skillData);
        }
        else
        {
            var skillData = new SkillData(SkillData.SkillType.BasicDefensive, SkillData.EventType.StartSkill);
            skillData.isLocal = false;
            skillData.localDelay = 0.1f;
            skillData.remoteDelay = 0.1f;
            skillData.tripTime = 0.1f;
            skillData.delayCompensation = 0f;
            // "After" is tested first, so a name containing both substrings takes the After
            // timings.
            if (testName.Contains("After"))
            {
                skillData.localDelay = 0.05f;
                skillData.remoteDelay = 0.1f;
                skillData.tripTime = 0.075f;
                skillData.delayCompensation = -0.025f;
            }
            else if (testName.Contains("Before"))
            {
                skillData.localDelay = 0.1f;
                skillData.remoteDelay = 0.05f;
                skillData.tripTime = 0.075f;
                skillData.delayCompensation = 0.025f;
            }
            hero.Skills.Event(skillData);
        }
    }
}

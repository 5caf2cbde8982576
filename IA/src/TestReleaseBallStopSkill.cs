/*
 * Tests that a hero holding the ball releases it when a control state or an interrupted action
 * hits it. The GameObject's name selects every variant: "Online" turns online mode on, "Remote"
 * makes the hero non-local and routes launches and skills through the network side, and the other
 * name parts choose the state or action. Awake builds one ball and one Korban hero at x = -5 and
 * prepares normal launch data. FixedUpdate waits past step 100, checks that the hero holds the
 * ball, and applies the chosen action once. For the break and stop-skill cases it then counts down
 * delayedFrames before applying a stun.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

// +testname TestReleaseBallStopSkillBasicStunOnline   
// +testname TestReleaseBallStopSkillBasicStunOnlineConfirmation
// +testname TestReleaseBallStopSkillBasicStunRemote
// +testname TestReleaseBallStopSkillBasicFelledOnline
// +testname TestReleaseBallStopSkillBasicFelledOnlineConfirmation
// +testname TestReleaseBallStopSkillBasicFelledRemote
// +testname TestReleaseBallStopSkillBasicFearOnline
// +testname TestReleaseBallStopSkillBasicFearOnlineConfirmation
// +testname TestReleaseBallStopSkillBasicFearRemote
// +testname TestReleaseBallStopSkillInstaBreakLaunchStunOnline
// +testname TestReleaseBallStopSkillInstaBreakLaunchStunOnlineConfirmation
// +testname TestReleaseBallStopSkillInstaBreakLaunchStunRemote
// +testname TestReleaseBallStopSkillMiddleBreakLaunchStunOnline
// +testname TestReleaseBallStopSkillMiddleBreakLaunchStunOnlineConfirmation
// +testname TestReleaseBallStopSkillMiddleBreakLaunchStunRemote
// +testname TestReleaseBallStopSkillFinishBreakLaunchStunOnline
// +testname TestReleaseBallStopSkillFinishBreakLaunchStunOnlineConfirmation
// +testname TestReleaseBallStopSkillFinishBreakLaunchStunRemote
// +testname TestReleaseBallStopSkillStopSkillsStunOnline
// +testname TestReleaseBallStopSkillStopSkillsStunOnlineConfirmation
// +testname TestReleaseBallStopSkillStopSkillsStunRemote

public class TestReleaseBallStopSkill : MonoBehaviour
{
    private GameSettings gameSettings;
    private BallController ballController;
    private Match match;
    private HeroCharacter hero;

    private int countFrames;
    /// <summary>
    /// Set once the action has been applied. Together with delayedFrames at zero, it stops all
    /// further work in FixedUpdate.
    /// </summary>
    private bool relesed;
    
    /// <summary>
    /// Steps left before the delayed stun, where 0 means no countdown is running.
    /// </summary>
    private int delayedFrames;

    private HeroNormalLaunchData launchData;

    void Awake()
    {
        gameSettings = (GameSettings) Resources.Load("GameSettings", typeof(GameSettings));
        // The Remote names contain no "Online", so those variants run with online mode off and a
        // non-local hero.
        gameSettings.GameNetworkSettings.onlineMode = base.name.Contains("Online") ? true : false; 
        bool local = base.name.Contains("Remote") ? false : true;
		match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        ballController = TestCreator.CreateBallController(gameSettings);
        ballController.myTransform.position = new Vector3(-5, 2, 0);
        ballController.Initialize(match, match.manageBall, gameSettings, match.manageBall.START_IDBALL);
		match.CurrentGameState = Match.GameState.Playing;
        ArenaCollidersInitialize arenaCollidersInitialize = FindObjectOfType<ArenaCollidersInitialize>();
        match.Initialize(gameSettings, arenaCollidersInitialize);
        hero = TestCreator.CreateHeroCharacter(HeroNames.Names.Korban, gameSettings: gameSettings, isLocalPlayer: local, ballController: ballController);
        hero.myTransform.position = new Vector3(-5,0,0);

        launchData = TestCreator.CreateNormalLaunchData();
        launchData.position = new Vector3(-5, 0, 0);

        countFrames = 0;
    }

    void FixedUpdate()
    {
        // The test is finished once the action has run and no countdown is pending.
        if (relesed && delayedFrames == 0)
            return;

        // During a countdown the step counter is frozen, and the stun lands on the step where the
        // count reaches zero. For example, MiddleBreakLaunch sets 15, so the stun comes on the
        // 15th step after the launch.
        if (delayedFrames > 0)
        {
            delayedFrames--;
            if (delayedFrames == 0)
            {
                // Only the StopSkills Online Confirmation variant feeds the hero a skill launch
                // just before the stun. It is built from fresh normal launch data with the stun
                // and pierce flags set and the hero's current position.
                if (base.name.Contains("StopSkills") && base.name.Contains("Online") && base.name.Contains("Confirmation"))
                {
                    HeroNormalLaunchData launchDataFake = TestCreator.CreateNormalLaunchData();
                    launchDataFake.direction = new Vector3(1, 0, 0);
                    launchDataFake.isSkill = true;
                    launchDataFake.withAnimation = false;
                    launchDataFake.animationDuration = 0.5f;
                    launchDataFake.correctLaunchHeight = 0f;
                    launchDataFake.playSound = false;
                    launchDataFake.position = hero.myTransform.position;
                    launchDataFake.haveEffect = true; 
                    launchDataFake.localDelay = 0.07f;
                    launchDataFake.isSend = true;
                    launchDataFake.stun = true;
                    launchDataFake.pierce = true;
                    hero.PrepareLaunch(launchDataFake);
                }
                hero.heroCondition.StateManager.EnableStun(false, true, 0);
            }
            return;
        }

        countFrames++;
        // countFrames is incremented first, so this branch runs from the 101st counted step
        // onward.
        if (countFrames > 100)
        {
		    // When the hero has no ball, a failure is reported but relesed stays false, so the
		    // check repeats on every following step.
		    if(!hero.HaveBall(true))
			    IntegrationTest.Fail("El PJ no tiene la bola, no se puede continuar con el test");
            else
            {
                relesed = true;
                // These are separate if checks, so a name matching several parts applies each
                // matching action in turn.
                if (base.name.Contains("BasicStun"))
                    hero.heroCondition.StateManager.EnableStun(false, true, 0);
                if(base.name.Contains("BasicFelled"))
                    hero.heroCondition.StateManager.EnableFelled(false, true, hero.myTransform, 0);
                if (base.name.Contains("BasicFear"))
                    hero.heroCondition.StateManager.EnableFear(false, true, Vector3.zero, 0);
                // InstaBreakLaunch stuns in the same step as the launch, with no countdown.
                if (base.name.Contains("InstaBreakLaunch"))
                {
                    // Local variants launch through the controller, while Remote variants call
                    // ExecuteLaunch on the network component with the same data.
                    if (!base.name.Contains("Remote"))
                        hero.heroController.Launch(launchData);
                    else
                        hero.heroNetwork.ExecuteLaunch(launchData);

                    hero.heroCondition.StateManager.EnableStun(false, true, 0);

                    
                }
                if (base.name.Contains("MiddleBreakLaunch"))
                {
                    if (!base.name.Contains("Remote"))
                        hero.heroController.Launch(launchData);
                    else
                        hero.heroNetwork.ExecuteLaunch(launchData);
                    // MiddleBreakLaunch delays the stun by 15 steps, and FinishBreakLaunch below
                    // uses 28.
                    delayedFrames = 15;
                    

                }
                if (base.name.Contains("FinishBreakLaunch"))
                {
                    if (!base.name.Contains("Remote"))
                        hero.heroController.Launch(launchData);
                    else
                        hero.heroNetwork.ExecuteLaunch(launchData);
                    delayedFrames = 28;
                }

                // StopSkills starts the basic skill, either through the controller or, for Remote,
                // by passing a BasicOffensive StartSkill event from TestCreator to the hero's
                // skills. It then waits 50 steps before stunning.
                if (base.name.Contains("StopSkills"))
                {
                    if(!base.name.Contains("Remote"))
                        hero.heroController.Basic();
                    else
                    {
                        var skillData = TestCreator.CreateSkillData(
                            SkillData.SkillType.BasicOffensive, 
                            SkillData.EventType.StartSkill, 
                            hero, 
                            0f, 
                            0.07f,
                            0.07f,
                            0.07f);
                        hero.Skills.Event(skillData);
                    }

                    delayedFrames = 50;
                }
            }

        }

    }

    private void OnDisable()
    {
        DestroyTest();
    }

    private void DestroyTest()
    {
        // Removes every object on the Player, PlayerVisual, Ball or BallOnline layers when the
        // component is disabled.
        GameObject[] gameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in gameObjects)
        {
            if (go.layer == LayerMask.NameToLayer("Player") || go.layer == LayerMask.NameToLayer("PlayerVisual") || go.layer == LayerMask.NameToLayer("Ball") ||
                go.layer == LayerMask.NameToLayer("BallOnline"))
            {
                DestroyObject(go);
            }
        }
    }
}

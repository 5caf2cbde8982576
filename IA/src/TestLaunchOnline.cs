/*
 * Frame-scripted online launch test, marked ignored. FixedUpdate counts physics steps, and on step
 * 50 it takes the first hero of each Match team, sets the game state to Init and has the first
 * hero make a normal launch. On step 60 the second hero blocks.
 */
using UnityEngine;
//+testname NormalLaunchOnlineNoMoveEnemyNoPosition

[IntegrationTest.TimeoutAttribute(10.0f)]
[IntegrationTest.DynamicTest("RemoteLaunch")]
[IntegrationTest.IgnoreAttribute]
[IntegrationTest.SucceedWithAssertions]

public class TestLaunchOnline : MonoBehaviour {
    public BallController ball;
    public BallController ballRemote;

    private HeroCharacter korban1;
    private HeroCharacter korban2;

    private int countFrames;

    // Use this for initialization
    void Start()
    {
        countFrames = 0;
    }
	
	void FixedUpdate () {


	    if (countFrames == 50)
	    {
            // Assumes Match.Instance already holds at least one hero per team. korban2 is assigned
            // only here, so step 60 relies on step 50 having run.
            korban1 = Match.Instance.team1[0];
            korban2 = Match.Instance.team2[0];
            Match.Instance.CurrentGameState = Match.GameState.Init;
	        HeroNormalLaunchData launchData = new HeroNormalLaunchData();
	        launchData.direction = new Vector2(1,0);

            korban1.heroController.NormalLaunch();
        }
        if (countFrames == 60)
        {
            korban2.heroController.Block();
        }

        countFrames++;
    }
}

/*
 * Drives a scripted exchange between the first hero of each team. Fifty fixed steps after team1
 * has a hero, that hero launches normally, and ten steps later the team2 hero blocks.
 */
using UnityEngine;

[IntegrationTest.Timeout (10)]
[IntegrationTest.Ignore]
[IntegrationTest.SucceedWithAssertions]
[IntegrationTest.DynamicTest ("ListBallActions")]

public class ListBallActionsTest : MonoBehaviour
{
	public BallController ball;

	HeroCharacter korban1;
	HeroCharacter korban2;
	private int countFrames;

	private void Start()
	{
		countFrames = 0;
	}

	private void FixedUpdate()
	{
		// No steps are counted until the first team1 slot is filled.
		if (Match.Instance.team1[0] == null)
			return;

		countFrames++;

		if (countFrames == 50) {
			korban1 = Match.Instance.team1[0];
			korban2 = Match.Instance.team2[0];
			Match.Instance.CurrentGameState = Match.GameState.Init;
			HeroNormalLaunchData launchData = new HeroNormalLaunchData ();
			launchData.direction = new Vector2 (1, 0);
			korban1.heroController.NormalLaunch ();
		}else if(countFrames == 60){
			korban2.heroController.Block();
		}
	}
}

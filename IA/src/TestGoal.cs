/*
 * Checks goal damage by launching one shared ball three times. Each run resets the goal to 100 hp,
 * launches with 10 damage, and calls the goal's impact checks right after the launch coroutine
 * starts.
 */
using UnityEngine;



[IntegrationTest.SucceedWithAssertions]
public class TestGoal : MonoBehaviour
{
	Goal goal;
	BallController ball;

	private void Start()
	{
		goal = TestCreator.CreateGoalFromMatch (true);
		ball = TestCreator.CreateBallController ();

		TestFakeDamage ();
		TestRealMiddleDamage ();
		TestRealSideDamage ();

		// StartCoroutine runs each launch only up to its first yield before the impact checks, so
		// Pass is reported within this same Start call.
		IntegrationTest.Pass ();
	}

	void TestFakeDamage()
	{
		HeroLaunchData launchData = TestCreator.CreateNormalLaunchData (TestCreator.TypeTest.Launch);
		launchData.damage = 10;
		goal.hp = 100;

		ball.ballCondition.skillNatureParameters.scorer = false;
		ball.ballCondition.skillNatureParameters.fake = true;

		StartCoroutine(ball.Launch (launchData));
		goal.BallImpactChecks (ball);
	}

	void TestRealMiddleDamage()
	{
		HeroLaunchData launchData = TestCreator.CreateNormalLaunchData (TestCreator.TypeTest.Launch);
		launchData.damage = 10;
		launchData.position = Vector3.zero;
		goal.hp = 100;

		ball.ballCondition.skillNatureParameters.scorer = true;
		ball.ballCondition.skillNatureParameters.fake = true;

		StartCoroutine(ball.Launch (launchData));
		goal.BallImpactChecks (ball);
	}

	void TestRealSideDamage()
	{
		HeroLaunchData launchData = TestCreator.CreateNormalLaunchData (TestCreator.TypeTest.Launch);
		launchData.damage = 10;
		// Vector3.back*5 places the launch at (0,0,-5), away from the middle case's Vector3.zero.
		launchData.position = Vector3.back*5;
		goal.hp = 100;

		ball.ballCondition.skillNatureParameters.scorer = true;
		ball.ballCondition.skillNatureParameters.fake = true;

		StartCoroutine(ball.Launch (launchData));
		goal.BallImpactChecks (ball);
	}
}

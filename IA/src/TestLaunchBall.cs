/*
 * Integration test, marked ignored, for a normal launch against a Zurg enemy. A coroutine waits
 * one real second, then switches the match to Init and then Playing. It builds normal launch data
 * whose remote delay matches the frame count and advances all objects by that many frames through
 * PredictionTool. Finally it asserts that Zurg ended with an x between 2.9 and 3.2.
 */
using System.Collections;
using UnityEngine;

[IntegrationTest.IgnoreAttribute]
[IntegrationTest.TimeoutAttribute(10.0f)]
[IntegrationTest.DynamicTest("ListBallActions")]
[IntegrationTest.SucceedWithAssertions]
public class TestLaunchBall : MonoBehaviour
{
	public int frames;
	public HeroVisual heroVisual;
	public HeroCharacter heroCharacter;
	public BallController ball;
	public Vector2 ballDirection;
	public SkillsNature zurg;
	public Vector2 zurgDirection;
	public float zurgSpeed = 10f;

	void Start()
	{
		StartCoroutine(BeginTest());
		// StartCoroutine runs BeginTest only up to its first yield, so online mode is already on
		// when the launch code runs a second later.
		GameNetworkManager.Instance.GameSettings.GameNetworkSettings.onlineMode = true;
	}

	private IEnumerator BeginTest()
	{
		yield return SyncClock.Instance.WaitForRealSeconds(1.0f);
		Match.Instance.CurrentGameState = Match.GameState.Init;		

		DoNormalLaunch();

		PredictionTool.AdvanceAllObjects(frames, true);
		yield return SyncClock.Instance.WaitForFrames(5); // Espera a que el enemigo muera.

		IntegrationTest.Assert(zurg.myTransform.position.x > 2.9 && zurg.myTransform.position.x < 3.2f, "Zurg no murio donde debería.");
		
		yield return SyncClock.Instance.WaitForFrames(5); // Espera a que zurg llegue a su posición final.
		IntegrationTest.Pass();
	}

	private void DoNormalLaunch()
	{
		Match.Instance.CurrentGameState = Match.GameState.Playing;
		HeroNormalLaunchData launchData = new HeroNormalLaunchData { direction = ballDirection.normalized, speed = 10f, isLaunchHero = false, damage = 20f };
		// remoteDelay is the frame count converted to seconds; for example, 10 frames at a 0.02 s
		// fixed step gives 0.2 s.
		launchData.remoteDelay = frames * Time.fixedDeltaTime;
		// Marks the hero's network side as not the local player before the objects are advanced.
		heroVisual.heroCharacter.heroNetwork.isLocalPlayer = false;
	}

	private void MoveZurg()
	{
		zurgDirection.Normalize();
		zurg.myRigidbody.velocity = new Vector3(zurgDirection.x, 0, zurgDirection.y);
		zurg.myRigidbody.velocity *= zurgSpeed;
	}

	void OnDrawGizmos()
	{
		if(ball == null)
			return;

		Gizmos.color = Color.green;
		
		if (ball != null)
		{
			// Draws a two-unit green ray from one unit above the hero, mapping ballDirection's x
			// and y onto world x and z.
			Vector3 origin = heroVisual.transform.position + Vector3.up;
			Vector3 direction = new Vector3(ballDirection.x, 0, ballDirection.y);
			Gizmos.DrawRay(origin, direction.normalized * 2);
		}
	}
}

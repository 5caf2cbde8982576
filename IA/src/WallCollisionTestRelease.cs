/*
 * Sits on a wall trigger and checks released balls that hit it. Each unparented ball entering the
 * trigger must be at normal launch height. A BallController must move at release speed and deal
 * release damage, and its position, launch frame delay and time are stored by team. A BallVisual
 * must hit the same point at release speed, and its arrival time is stored by team. The fourth
 * impact runs the timing comparison and passes the test if nothing has failed.
 */
using UnityEngine;

//+testname TestReleaseBallWallCollisions + testname TestReleaseThrownWallCollisions
public class WallCollisionTestRelease : MonoBehaviour
{
	private GameSettings gameSettings;
	private Vector3 realBallPosition;
	private Vector3 visualBallPosition;
	private bool failed;

	/// <summary>
	/// One entry per team, indexed by team minus one, so only teams 1 and 2 fit.
	/// </summary>
	private DelayData[] ballData;
	private int ballImpacted;

	public struct DelayData
	{
		public int controllerFrames;
		public float controllerTime;
		public int visualFrames;
		public float visualTime;
	}

	void Awake()
	{
		gameSettings = TestCreator.CreateGameSettings();
		ballData = new DelayData[2];
		ballImpacted = 0;
	}

	void OnTriggerEnter(Collider other)
	{
		BallBase ball = other.gameObject.GetComponent<BallBase>();
		// Balls that have a parent are ignored, so only free balls count as impacts.
		if (ball != null && ball.myTransform.parent == null)
		{
			ballImpacted++;
			CheckHigh(ball);

			BallController ballController = other.gameObject.GetComponent<BallController>();
			if (ballController != null)
			{
				// Runs before the visual branch, which compares against the realBallPosition
				// stored here.
				CheckControllerData(ballController);
				CreateDelayData(ballController);
			}

			BallVisual ballVisual = other.gameObject.GetComponent<BallVisual>();
			if (ballVisual != null)
			{
				SaveDelayData(ballVisual);
				CheckDelayData(ballVisual);
			}

			// The timing comparison runs once, on the fourth counted impact.
			if (ballImpacted == 4)
			{
				CheckDelays();
				if(!failed)
					TestCreator.TestPass();
			}
		}
	}

	void CheckControllerData(BallController ballController)
	{
		realBallPosition = ballController.myTransform.position;
		// Mathf.Approximately allows only a tiny difference, so the speed must match the setting
		// almost exactly.
		if (!Mathf.Approximately(ballController.myRigidbody.velocity.magnitude, gameSettings.HeroSettings.releaseBallSpeed))
		{
			failed = TestCreator.TestFail("La velocidad de la bola real no coincide con parametrización");
		}
		if (!Mathf.Approximately(ballController.GetDamage(), gameSettings.HeroSettings.releaseBallDamage))
		{
			failed = TestCreator.TestFail("El daño de la bola en el releaseBall no coincide con parametrización");
		}
	}

	void CreateDelayData(BallController ballController)
	{
		// Team 1 writes ballData[0] and team 2 writes ballData[1]. The entry is reset here, so the
		// visual time for that team must be recorded afterward.
		int team = ballController.ballCondition.skillNatureParameters.team -1;
		ballData[team] = new DelayData();
		ballData[team].controllerFrames = ballController.ballControllerParameters.launchApplyFrameDelay;
		ballData[team].controllerTime = Time.time;
	}

	void SaveDelayData(BallVisual ballVisual)
	{
		visualBallPosition = ballVisual.myTransform.position;
		// Each coordinate is compared separately against the last controller position recorded.
		if (!Mathf.Approximately(realBallPosition.x, visualBallPosition.x) || !Mathf.Approximately(realBallPosition.y, visualBallPosition.y) || !Mathf.Approximately(realBallPosition.z, visualBallPosition.z))
		{
			failed = TestCreator.TestFail("La bola real y la bola visual no han impactado en el mismo punto");
		}
		if (!Mathf.Approximately(ballVisual.myRigidbody.velocity.magnitude, gameSettings.HeroSettings.releaseBallSpeed))
		{
			failed = TestCreator.TestFail("La velocidad de la bola visual no coincide con parametrización");
		}

	}

	void CheckDelayData(BallVisual ballVisual)
	{
		int team = ballVisual.ballController.ballCondition.skillNatureParameters.team - 1;
		ballData[team].visualTime = Time.time;
	}

	void CheckHigh(BallBase ball)
	{
		if (!Mathf.Approximately(ball.myTransform.position.y, gameSettings.HeroSettings.normalLaunchHeight))
		{
			failed = TestCreator.TestFail("La altura del reflect no coincide con parametrización");
		}
	}

	void CheckDelays()
	{
		// Both visuals must have arrived at nearly the same Time.time.
		if (!Mathf.Approximately(ballData[0].visualTime, ballData[1].visualTime))
		{
			failed = TestCreator.TestFail("Las visuales de la bola han llegado en tiempos diferentes Time1: " + ballData[0].visualTime + " Time2: " + ballData[1].visualTime);
		}

		for (int i = 0; i < 2; i++)
		{
			// The time difference is rounded to a whole number and compared with that controller's
			// launch frame delay.
			int framesBall = Mathf.RoundToInt(ballData[1].visualTime - ballData[i].controllerTime);
			if (framesBall != ballData[i].controllerFrames)
			{
				failed = TestCreator.TestFail("La bola visual " + (i+1) + " no ha llegado sincronizada con respecto al delay. FramesDif: " + framesBall + " FramesController: " + ballData[i].controllerFrames);
			}
		}
	}

}

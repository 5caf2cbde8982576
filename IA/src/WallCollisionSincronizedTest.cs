/*
 * Compares when the local and remote visual balls reach this trigger, counting fixed steps from
 * Start. An unparented BallVisual counts as local when its z is positive and as remote otherwise.
 * The second such hit decides the test, passing only if both arrived on the same step, and then
 * destroys objects on the player and ball layers.
 */
using UnityEngine;

public class WallCollisionSincronizedTest : MonoBehaviour
{
	private int framesLocalToCollision;
	private int framesRemoteToCollision;
	private int countFrames;
	private bool firstImpact;

	private void Start()
	{
		framesLocalToCollision = 0;
		framesRemoteToCollision = 0;
		countFrames = 0;
		firstImpact = true;

	}

	private void FixedUpdate()
	{
		countFrames++;
	}

	private void OnTriggerEnter(Collider other)
	{
		BallBase ball = other.gameObject.GetComponent<BallBase>();
		// Parented balls are skipped, as are BallBase types other than BallVisual.
		if(ball != null && ball.myTransform.parent == null)
		{
			if(ball.GetType() == typeof(BallVisual))
			{
				if(ball.myTransform.position.z > 0)
				{
					BallVisual ballVisual = (BallVisual)ball;

					framesLocalToCollision = countFrames;
					if(!firstImpact)
					{
						PassTest();
					}
					firstImpact = false;
				}

				else
				{
					BallVisual ballVisual = (BallVisual)ball;
					framesRemoteToCollision = countFrames;
					if(!firstImpact)
					{
						PassTest();
					}
					firstImpact = false;

				}

			}
		}
	}

	private void PassTest()
	{
		if(framesLocalToCollision-framesRemoteToCollision == 0)
		{
			IntegrationTest.Pass ();
		}
		else
		{
			IntegrationTest.Fail ();
		}

		GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject obj in objects)
		{
			if(obj.layer == LayerMask.NameToLayer("Player") || obj.layer == LayerMask.NameToLayer("PlayerVisual") || obj.layer == LayerMask.NameToLayer("Ball") || obj.layer == LayerMask.NameToLayer("BallOnline"))
				DestroyObject(obj);
		}
	}
}

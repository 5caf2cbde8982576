/*
 * Checks that the visual ball hits this trigger at the same position as the BallController, and
 * exactly the controller's launch apply delay later in fixed steps. Each unparented ball records
 * its position and step on entry. The second entry, of either type, runs the check and then
 * destroys objects on the player and ball layers.
 */
using UnityEngine;

public class WallCollisionTest : MonoBehaviour
{
	private Vector3 ballPositionCollision;
	private Vector3 ballVisualPositionCollision;
	private int framesToCollision;
	private int framesVisualToCollision;
	private int countFrames;
	private int diffFrames;
	private bool firstImpact;

	private void Start()
	{
		ballPositionCollision = Vector3.zero;
		framesToCollision = 0;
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
		if(ball != null && ball.myTransform.parent == null)
		{
			if(ball.GetType() == typeof(BallController))
			{
				BallController ballController = (BallController)ball;
				ballPositionCollision = ballController.myTransform.position;
				// Example: with a delay of 3, a controller hit on step 40 needs the visual hit on
				// step 43.
				diffFrames = ballController.ballControllerParameters.launchApplyFrameDelay;
				framesToCollision = countFrames;
				if(!firstImpact)
				{
					PassTest();
				}
				firstImpact = false;

			}
			else
			{
				// Any BallBase that is not exactly a BallController is cast to BallVisual here.
				BallVisual ballVisual = (BallVisual)ball;
				ballVisualPositionCollision = ballVisual.myTransform.position;
				framesVisualToCollision = countFrames;
				if(!firstImpact)
				{
					PassTest();
				}
				firstImpact = false;

			}

		}
	}

	private void PassTest()
	{

		if(ballVisualPositionCollision == ballPositionCollision && framesVisualToCollision - framesToCollision == diffFrames)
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

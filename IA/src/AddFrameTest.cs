/*
 * An integration test, currently ignored and with a ten-second timeout, that counts physics steps:
 * Start zeroes countFrames and each FixedUpdate adds one.
 */
using UnityEngine;

[IntegrationTest.SucceedWithAssertions]
[IntegrationTest.Timeout(10)]
[IntegrationTest.Ignore]
[IntegrationTest.DynamicTest("ListBallActions")]
public class AddFrameTest : MonoBehaviour
{
	public BallController ball;
	HeroCharacter korban;
	HeroCharacter prykon;
	public PryckonSkills.MagneticAnomalyController magnetic;
	int countFrames;
	bool entre;

	private void Start ()
	{
		countFrames = 0;
		entre = false;
	}



	private void FixedUpdate ()
	{
		countFrames++;
	}
}

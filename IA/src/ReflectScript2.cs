/*
 * SkillsNature subclass whose Reflect override only forwards to the base reflect, with no
 * test-name branching.
 */
using UnityTest;

public class ReflectScript2 : SkillsNature {

	public TestRunner testRunner;

	private ModifierData data;
	private int countFrames;
	private int retardedFrames = -1;

	protected override void Reflect (BallController ballControllerData, ModifierData ballData){
		base.Reflect(ballControllerData, ballData);
	}
}

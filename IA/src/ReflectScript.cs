/*
 * Test double for the skill reflect step. Reflect always clears the ball's player owner, then
 * branches on substrings of the running test's name. A name with "Modify" adds a 0.2 speed
 * increment. A name with "Late" rebuilds the reflected ball data locally and arms a countdown that
 * FixedUpdate runs down to call ConfirmReflect once with that data. Any other name goes to the
 * base reflect.
 */
using UnityEngine;
using UnityTest;

public class ReflectScript : SkillsNature {

	public TestRunner testRunner;

	private ModifierData data;
	private int countFrames;
	private int retardedFrames = -1;

	/// <summary>
	/// retardedFrames is -1 when idle. Armed at 19, it reaches 0 after 19 fixed steps, and
	/// ConfirmReflect runs on the 20th step, which sets it back to -1 so the confirmation fires
	/// only once.
	/// </summary>
	void FixedUpdate(){
		countFrames ++;
		if(retardedFrames > 0){
			retardedFrames --;
		}else if(retardedFrames == 0){
			retardedFrames --;
			ballController.ConfirmReflect(data);
		}
	}

	protected override void Reflect (BallController ballControllerData, ModifierData ballData){
		ballData.playerOwner = 0;
		if(testRunner.currentTest.Name.Contains("Modify")){
			ballData.AddSpeedIncrement(0.2f);
		}
		if(testRunner.currentTest.Name.Contains("Late")){
			SimulateBallControllerReflect(ballControllerData, ballData);
			retardedFrames = 19; //Se acaba de ejecutar el skillNature reflect sobre el mensaje de la pelota cuando la pelota ya ha rebotado
			data = ballData;
			// Matches the countdown: 19 decrements plus the confirming step make 20 fixed frames.
			data.confirmationDelayFrames = 20; 
			ballController = ballControllerData;
			if(testRunner.currentTest.Name.Contains("Remote")){
				ballController.SetRemoteValues(ballController.ballControllerParameters.launchApplyFrameDelay, 0, true); //Ball commit
				// Every Remote late test sends the base commit first. Before then resends it with
				// the delay two frames larger, and After two frames smaller.
				if(testRunner.currentTest.Name.Contains("Before")){
					ballController.SetRemoteValues(ballController.ballControllerParameters.launchApplyFrameDelay+2, 0, true); //Ball commit
				}else if(testRunner.currentTest.Name.Contains("After")){
					ballController.SetRemoteValues(ballController.ballControllerParameters.launchApplyFrameDelay-2, 0, true); //Ball commit
				}
			}
		}else{
			base.Reflect(ballControllerData, ballData);
		}
	}

	/// <summary>
	/// Copies position, state and velocity from the controller, and adds gravity only for parabolic
	/// balls. Effect balls flip the controller's own direction.x before the direction is copied
	/// below, so the stored direction is already mirrored.
	/// </summary>
	private void SimulateBallControllerReflect (BallController ballControllerData, ModifierData ballData){
		gameSettings = (GameSettings) Resources.Load("GameSettings", typeof(GameSettings));
		ballData.position = ballControllerData.myTransform.position;
		if (ballControllerData.ballBaseParameters.ballState == ModifierData.BallState.Parabolic){
			ballData.gravity = ballControllerData.ballBaseParameters.gravity;
		}
		ballData.velocity = ballControllerData.myRigidbody.velocity;
		ballData.ballState = ballControllerData.ballBaseParameters.ballState;
		if (ballControllerData.ballBaseParameters.ballState == ModifierData.BallState.Effect){
			ballControllerData.ballBaseParameters.direction.x *= -1;
			if (ballControllerData.ballBaseParameters.isClosedEffect){
				ballData.decreasingAngle = gameSettings.BallSettings.effectOpenDecreasingAngle * ballControllerData.ballBaseParameters.speed;
			}else{
				ballData.decreasingAngle = gameSettings.BallSettings.effectClosedDecreasingAngle * ballControllerData.ballBaseParameters.speed;
			}
			ballControllerData.CalculateInitialAngle(!ballControllerData.ballBaseParameters.isClosedEffect);
			ballData.currentAngleMove = ballControllerData.ballBaseParameters.currentAngleMove;
			ballData.velocity = Quaternion.Euler(new Vector3(0,ballData.currentAngleMove,0)) * ballControllerData.ballBaseParameters.initialEffectDirection;
		}else{
			Vector3 aux = ballControllerData.myRigidbody.velocity;
			// Non-effect balls reflect by negating x: a velocity of (3,0,2) becomes (-3,0,2).
			aux.x = aux.x * -1;
			ballData.velocity = aux;
		}
		ballData.direction = new Vector3(ballControllerData.ballBaseParameters.direction.x, 0, ballControllerData.ballBaseParameters.direction.y);
		ballControllerData.EnableSphereCollider(false);
		ballData.direction = new Vector3(ballControllerData.ballBaseParameters.direction.x, 0, ballControllerData.ballBaseParameters.direction.y);
	}
}

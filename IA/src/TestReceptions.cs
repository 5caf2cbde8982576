/*
 * Checks the frame at which a networked hero's reception of the match ball takes effect. Start
 * spawns the hero at (5,0,0) with the match ball. FixedUpdate counts frames and runs one checker
 * chosen by test-name substrings: local, online, or online late. Each checker fails when hero and
 * ball state fall on the wrong side of a frame threshold and passes once past frame 150, and both
 * outcomes destroy the player and ball objects.
 */
using UnityEngine;

[IntegrationTest.SucceedWithAssertions]
public class TestReceptions : MonoBehaviour {

	private HeroNetwork hero;
	private HeroLaunchData launchData;
	private Match match;

	private string testName;

	private int countFrames;

	private const int RECEPTION_FRAME = 113;
	private const int RECEPTION_LATE_FRAME = 10;

	void Start() {
		testName = this.name;
		countFrames = 0;


		match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
		hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(5f,0,0));
		
		if(testName.Contains("Late")){
			hero.heroCharacter.GetComponent<CapsuleCollider>().enabled = false;
		}
	}
	void FixedUpdate() {
		countFrames++;
		if(!testName.Contains("Online")){
			CheckLocalReception();
		}else if(testName.Contains("Late")){
			// The simulated commit runs at frame 123, the same frame on which the late thresholds
			// switch, and before that frame's check.
			if(countFrames == (RECEPTION_FRAME+10)){
				SimulateHeroReception();
			}
			CheckLocalReceptionOnlineLate();
		}else{
			CheckLocalReceptionOnline();
		}
	}

	//Función que simula el mensaje recibido por HeroLateReceptionFreeze
	private void SimulateHeroReception(){
		match.ball.SetRemoteValues(match.ball.ballControllerParameters.launchApplyFrameDelay, 0, true);
		if(testName.Contains("Before")){
			match.ball.SetRemoteValues(match.ball.ballControllerParameters.launchApplyFrameDelay+2, 0, true);
		}else if(testName.Contains("After")){
			match.ball.SetRemoteValues(match.ball.ballControllerParameters.launchApplyFrameDelay-2, 0, true);
		}
	}

	/// <summary>
	/// Fails when the hero already holds the ball, with ball and visual both parented, before frame
	/// 113. It also fails when the hero still lacks the ball with both unparented from frame 113
	/// on, so the reception has to land exactly at 113. Mixed states trip neither branch.
	/// </summary>
	void CheckLocalReception(){
		if(
			(hero.heroCharacter.HaveBall() && match.ball.myTransform.parent != null && match.ball.ballVisual.myTransform.parent != null && countFrames < RECEPTION_FRAME) || //TIENE QUE RESPONDER ANTES O IGUAL DE RF+LAD-1
			(!hero.heroCharacter.HaveBall() && match.ball.myTransform.parent == null && match.ball.ballVisual.myTransform.parent == null && countFrames >= RECEPTION_FRAME) //SI la responde en RF+LAD su estado debería ser que no la tiene
		){
			IntegrationTest.Fail();
			DestroyTestObjects();
		}
		if(countFrames > 150){
			IntegrationTest.Pass();
			DestroyTestObjects();
		}
	}
	/// <summary>
	/// The ball keeps the 113 threshold while the visual's is 113 plus launchApplyFrameDelay. With
	/// a delay of 5, the visual must be unparented through frame 117 and parented from 118.
	/// </summary>
	void CheckLocalReceptionOnline(){
		if(
			(hero.heroCharacter.HaveBall() && match.ball.myTransform.parent != null && countFrames < RECEPTION_FRAME) || //TIENE QUE RESPONDER ANTES O IGUAL DE RF+LAD-1
			(!hero.heroCharacter.HaveBall() && match.ball.myTransform.parent == null && countFrames >= RECEPTION_FRAME) || //SI la responde en RF+LAD su estado debería ser que no la tiene
			(match.ball.ballVisual.myTransform.parent != null && countFrames < RECEPTION_FRAME+match.ball.ballControllerParameters.launchApplyFrameDelay) || 
			(match.ball.ballVisual.myTransform.parent == null && countFrames >= RECEPTION_FRAME+match.ball.ballControllerParameters.launchApplyFrameDelay)
		){
			IntegrationTest.Fail();
			DestroyTestObjects();
		}
		if(countFrames > 150){
			IntegrationTest.Pass();
			DestroyTestObjects();
		}
	}
	/// <summary>
	/// Thresholds move to 123 for the ball and to 123 plus (launchApplyFrameDelay - 10) for the
	/// visual. A delay of 12 gives 125, and a delay under 10 puts the visual's switch before the
	/// ball's.
	/// </summary>
	void CheckLocalReceptionOnlineLate(){
		if(
			(hero.heroCharacter.HaveBall() && match.ball.myTransform.parent != null && countFrames < (RECEPTION_FRAME+10)) || //TIENE QUE RESPONDER ANTES O IGUAL DE RF+LAD-1
			(!hero.heroCharacter.HaveBall() && match.ball.myTransform.parent == null && countFrames >= (RECEPTION_FRAME+10)) || //SI la responde en RF+LAD su estado debería ser que no la tiene
			(match.ball.ballVisual.myTransform.parent != null && countFrames < ((RECEPTION_FRAME+10)+(match.ball.ballControllerParameters.launchApplyFrameDelay-RECEPTION_LATE_FRAME))) || 
			(match.ball.ballVisual.myTransform.parent == null && countFrames >= ((RECEPTION_FRAME+10)+(match.ball.ballControllerParameters.launchApplyFrameDelay-RECEPTION_LATE_FRAME)))
		){
			IntegrationTest.Fail();
			DestroyTestObjects();
		}
		if(countFrames > 150){
			IntegrationTest.Pass();
			DestroyTestObjects();
		}
	}

	/// <summary>
	/// Deletes every GameObject on the Player, PlayerVisual, Ball or BallOnline layers. Unity's
	/// Destroy takes effect at the end of the frame.
	/// </summary>
	void DestroyTestObjects(){
		GameObject[] go = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (var go2 in go){
			if(
				go2.layer == LayerMask.NameToLayer("Player") || 
				go2.layer == LayerMask.NameToLayer("PlayerVisual") || 
				go2.layer == LayerMask.NameToLayer("Ball") ||
				go2.layer == LayerMask.NameToLayer("BallOnline")
			){
			    Destroy(go2);
			}
		}	
	}
}

/*
 * Sets up an online-mode match with a local and a remote hero, each given its own ball, then
 * drives one basic offensive skill through a frame script in FixedUpdate. The local hero starts
 * the skill at frame 0. At frame 10 both heroes receive the same skill data, and at frame 60 they
 * receive it again, with the speed doubled between the two deliveries.
 */
using UnityEngine;

public class TestApoloArrow : MonoBehaviour {

	private HeroCharacter heroLocal;
	private HeroCharacter heroRemote;

	private BallController localBall;
	private BallController remoteBall;
	private GameSettings gameSettings;

	private Match match;
	private SkillData skillData;
	private int countFrames;
	
	void Awake () {
		gameSettings = TestCreator.CreateGameSettings();
		gameSettings.GameNetworkSettings.onlineMode = true;
		gameSettings.GameNetworkSettings.showPredictionBall = true;

		match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
		match.CurrentGameState = Match.GameState.Playing;
		match.Initialize(gameSettings, Instantiate(gameSettings.MatchSettings.arenaColliders1vs1), null, null, null, null, null, null, null, null, null);

		localBall = TestCreator.CreateBallController(null);
		heroLocal = TestCreator.CreateHeroCharacter(HeroNames.Names.Korban, 1, 1, 1, true, gameSettings, false, localBall);
		heroLocal.myTransform.position = new Vector3(-5,0,1);

		remoteBall = TestCreator.CreateBallController(null);
		heroRemote = TestCreator.CreateHeroCharacter(HeroNames.Names.Korban, 1, 1, 1, false, gameSettings, false, remoteBall);
		heroRemote.myTransform.position = new Vector3(-5,0,-1);

		// Starting at -10 delays the first step by ten fixed frames after Awake, and skillData
		// stays null until frame 0.
		countFrames = -10;
	}
	
	void FixedUpdate () {
		if(countFrames == 0){
			skillData = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.StartSkill);
			heroLocal.Skills.Event(skillData);
		}
		if(countFrames == 10){
			heroLocal.heroNetwork.ReceiveSkillEvent(skillData);
			heroRemote.heroNetwork.ReceiveSkillEvent(skillData);
		}
		if(countFrames == 60){
			heroLocal.heroNetwork.ReceiveSkillEvent(skillData);
			// The local hero is handed the data before the speed is doubled, and the remote hero
			// gets the same object after the change.
			skillData.normalLaunchData.speed *= 2;
			heroRemote.heroNetwork.ReceiveSkillEvent(skillData);
		}
		countFrames ++;
	}
}

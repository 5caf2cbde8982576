/*
 * Launches the match ball once, with launch data shaped by the GameObject's name, for a family of
 * launch scenes. Awake loads GameSettings with online mode off, finds the tagged Match,
 * initializes it with the arena colliders and sets it to Playing. Start then places the ball,
 * builds the launch data, initializes the ball against the match's ball manager, enables its
 * sphere collider and starts the launch coroutine. Separate name fragments pick the launch
 * subtype, the online delays, the bonus setup and the start position.
 */
using UnityEngine;

public class TestLaunchs : MonoBehaviour {

	
	GameSettings gameSettings;
	HeroLaunchData launchData;
	Match match;
	
	/// <summary>
	/// Copied from the GameObject's name in Start.
	/// </summary>
	string testName;
	
	public void LoadLaunchData (string testName, GameSettings gameSettings)
	{
		// Normal is checked before Effect and Parabolic, so a name containing several of them
		// takes the first match; any other name falls back to normal.
		if(testName.Contains("Normal")) {
			launchData = new HeroNormalLaunchData ();
		}else if (testName.Contains("Effect")) {
			launchData = new HeroEffectLaunchData ();
		}else if(testName.Contains ("Parabolic")){
			launchData = new HeroParabolicLaunchData ();
		}else{
			launchData = new HeroNormalLaunchData ();
		}
		
		launchData.baseAnimationTime = 0.3f;

		// Online names get a 0.1 s apply delay while online mode itself stays off. An Online name
		// that also contains Late and Launch gets a base animation time of -0.2 instead of 0.3.
		if (testName.Contains ("Online")) {
			gameSettings.GameNetworkSettings.onlineMode = false;
			launchData.applyDelay = 0.1f;
			if(testName.Contains("Late") && testName.Contains("Launch")){
				launchData.baseAnimationTime = -0.2f;
			}
		}else{
			gameSettings.GameNetworkSettings.onlineMode = false;
			launchData.applyDelay = 0f;
		}
		
		launchData.speedBonificationCombo = 0;
		launchData.listSpeedModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
		
		launchData.damageBonificationCombo = 0;
		launchData.listDamageModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
		
		launchData.currentStreak = 0;
		launchData.isImproved = false;
		launchData.bonusType = 0;
		
		
		// Only one bonus case applies, checked Combo, then Streak, then Skill. Combo gives 0.325
		// speed and damage bonus with bonusType 1, Streak a streak of 5, and Skill two stacked
		// modifiers of -0.25 and +0.5 on speed and damage.
		if (testName.Contains ("Combo")) {
			launchData.speedBonificationCombo = 0.325f;
			launchData.listSpeedModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
			
			launchData.damageBonificationCombo = 0.325f;
			launchData.listDamageModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
			
			launchData.currentStreak = 0;
			launchData.bonusType = 1;
			launchData.isImproved = true;
		} else if (testName.Contains ("Streak")) {
			launchData.speedBonificationCombo = 0;
			launchData.listSpeedModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
			
			launchData.damageBonificationCombo = 0;
			launchData.listDamageModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
			
			launchData.currentStreak = 5;
			launchData.bonusType = 0;
			launchData.isImproved = false;
		} else if (testName.Contains ("Skill")) {
			launchData.speedBonificationCombo = 0;
			launchData.listSpeedModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> () { new SkillsNatureStackState (9999, true, false, -0.25f, 0), new SkillsNatureStackState (9999, true, false, 0.5f, 0) };
			
			launchData.damageBonificationCombo = 0;
			launchData.listDamageModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> () { new SkillsNatureStackState (9999, true, false, -0.25f, 0), new SkillsNatureStackState (9999, true, false, 0.5f, 0) };
			
			launchData.currentStreak = 0;
			launchData.bonusType = 0;
			launchData.isImproved = false;
		}

		launchData.player = 0;
		launchData.team = 0;


		// Reflect and Defensive launches start at x=7 heading left and down (-1,-0.7). Others
		// start at x=-8 heading right: level for Block names, down (1,-0.7) otherwise.
		if (testName.Contains ("Reflect")||testName.Contains ("Defensive")) {
			launchData.position = new Vector3 (7, 0, 0);
			launchData.direction = new Vector2 (-1, -0.7f);
			gameSettings.GameNetworkSettings.onlineMode = false;
		} else {
			launchData.position = new Vector3 (-8, 0, 0);
			if (!testName.Contains ("Block")) {
				launchData.direction = new Vector2 (1, -0.7f);
			} else {
				launchData.direction = new Vector2 (1, 0);
			}
		}
		
		
		launchData.isCritic = false;
		launchData.basicCriticProbability = 0;
		
		launchData.isJumping = false;
		launchData.isLaunchHero = true;
		launchData.isPass = false;
		launchData.isSkill = false;
		launchData.haveEffect = false;
		launchData.withAnimation = true;
		launchData.animationDuration = 0;
		launchData.playSound = false;
		launchData.normalDistance = 1.29f;
		launchData.criticDistance = 1.1f;
		launchData.correctLaunchHeight = 0;
		launchData.speed = 12;
		launchData.damage = 5.8f;
		launchData.criticalFactor = 0;
		launchData.isSend = true;
		launchData.yVelocity = 0;
		launchData.defaultDirection = new Vector2 (1, 0);
		launchData.increaseStreak = true;
		launchData.confirmationCompensation = 0;
	} 
	
	void Awake(){
		gameSettings = (GameSettings)Resources.Load ("GameSettings", typeof(GameSettings));
		gameSettings.GameNetworkSettings.onlineMode = false;
		match = GameObject.FindGameObjectWithTag ("Match").GetComponent<Match> ();
		ArenaCollidersInitialize arenaColliders = FindObjectOfType<ArenaCollidersInitialize> ();
		match.Initialize (gameSettings, arenaColliders, null, null, null, null, null, null, null, null, null);
		match.CurrentGameState = Match.GameState.Playing;
		
	}
	// Use this for initialization
	void Start () {
		testName = this.name;
		
		// The ball is moved to (-5,2,0), while the launch data carries its own start position.
		match.ball.myTransform.position = new Vector3 (-5, 2f, 0);
		
		LoadLaunchData (testName, gameSettings);
		
		// Initialized after LoadLaunchData, using START_IDBALL from the match's ball manager.
		match.ball.Initialize (match: match,
		                       manageBall: match.manageBall,
		                       gameSettings: gameSettings,
		                       idBall: match.manageBall.START_IDBALL);
		match.ball.ballVisual.EnableSphereCollider(true);
		StartCoroutine(match.ball.Launch(launchData));
	}
}

/*
 * Sets up an offline match and launches its ball once with a fixed normal launch. Awake loads
 * GameSettings, turns online mode off, puts the match in Playing and initializes it with the arena
 * colliders. Start then places the ball and fires the launch, so it relies on Awake having run
 * first.
 */
using UnityEngine;

public class TestLaunchForReflectExtreme : MonoBehaviour {

	GameSettings gameSettings;
	HeroLaunchData launchData;
	Match match;

	public void LoadLaunchData ()
	{
		// Builds a normal launch from the origin along +x at speed 12 and damage 5.8, with
		// critics, combos, streak and skill modifier lists zeroed or empty.
		launchData = new HeroNormalLaunchData ();

		launchData.baseAnimationTime = 0;
		// gameSettings must already be loaded by Awake, or this line throws.
		gameSettings.GameNetworkSettings.onlineMode = false;

		launchData.applyDelay = 0.1f;
		launchData.speedBonificationCombo = 0;
		launchData.listSpeedModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
		launchData.damageBonificationCombo = 0;
		launchData.listDamageModificatorSkill = new System.Collections.Generic.List<SkillsNatureStackState> ();
		launchData.currentStreak = 0;
		launchData.isImproved = false;
		launchData.bonusType = 0;

		launchData.player = 0;
		launchData.team = 0;


		launchData.position = new Vector3 (0, 0, 0);
		launchData.direction = new Vector2 (1, 0);

		gameSettings.GameNetworkSettings.onlineMode = false;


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
		match.CurrentGameState = Match.GameState.Playing;

		ArenaCollidersInitialize arenaColliders = FindObjectOfType<ArenaCollidersInitialize> ();
		match.Initialize (gameSettings, arenaColliders, null, null, null, null, null, null, null, null, null);
	}
	// Use this for initialization
	void Start () {

		// The ball starts two units above the origin, while the launch data's position is the
		// origin itself.
		match.ball.myTransform.position = new Vector3 (0, 2f, 0);

		LoadLaunchData ();
		StartCoroutine(match.ball.Launch(launchData));
	}
}

/*
 * An integration test that spawns a ball at (0, 2, 0) and initializes it offline against the given
 * match's ball manager. It then launches the ball with a fully filled HeroNormalLaunchData
 * describing a plain hero throw: no combo, critical, skill or bonus, from (-5, 0, 0) along +x at
 * speed 12 with damage 5.8. The launch runs as a coroutine on this component, so it stops if this
 * object is disabled or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
[IntegrationTest.SucceedWithAssertions]
public class TestBall : MonoBehaviour {
	public GameObject	ball;
	public Match		match;
	// Use this for initialization
	void Start () {
		GameObject		gBall = Instantiate (ball);
		gBall.transform.position = new Vector3( 0, 2, 0 );
		BallController	bController = gBall.GetComponent<BallController>();
		GameSettings	settings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
		// Switches the loaded settings to offline before Initialize reads them.
		settings.GameNetworkSettings.onlineMode = false;
		bController.Initialize( match, match.manageBall, settings, match.manageBall.START_IDBALL, null, null, null );
		HeroNormalLaunchData normalLaunchData = new HeroNormalLaunchData ();
		normalLaunchData.speedBonificationCombo = 0;
		// The modifier lists are given as empty lists rather than left null.
		normalLaunchData.listSpeedModificatorSkill = new List<SkillsNatureStackState> ();
		normalLaunchData.damageBonificationCombo = 0;
		normalLaunchData.listDamageModificatorSkill = new List<SkillsNatureStackState> ();
		normalLaunchData.currentStreak = 0;
		normalLaunchData.bonusType = 0;
		normalLaunchData.player = 0;
		normalLaunchData.team = 0;
		normalLaunchData.position = new Vector3 (-5,0,0);
		normalLaunchData.direction = new Vector2 (1,0);
		normalLaunchData.isCritic = false;
		normalLaunchData.basicCriticProbability = 0;
		normalLaunchData.isJumping = false;
		normalLaunchData.isLaunchHero = true;
		normalLaunchData.isImproved = false;
		normalLaunchData.isPass = false;
		normalLaunchData.isSkill = false;
		normalLaunchData.haveEffect = false;
		normalLaunchData.withAnimation = true;
		normalLaunchData.animationDuration = 0;
		normalLaunchData.playSound = false;
		normalLaunchData.normalDistance = 1.29f;
		normalLaunchData.criticDistance = 1.1f;
		normalLaunchData.speed = 12;
		normalLaunchData.damage = 5.8f;
		normalLaunchData.criticalFactor = 0;
		normalLaunchData.isSend = true;
		normalLaunchData.yVelocity = 0;
		normalLaunchData.defaultDirection = new Vector2 (1,0);
		normalLaunchData.baseAnimationTime = 0.3f;
		normalLaunchData.increaseStreak = true;
		normalLaunchData.confirmationCompensation = 0;
		StartCoroutine (bController.Launch(normalLaunchData));
	}
}

/*
 * Runs one local-versus-remote launch timing scenario, chosen by the GameObject's name, on two
 * Korban heroes created for an online projectile test. Start builds both heroes and two ball
 * controllers, fills launch data for each side, initializes the remote hero with the local hero's
 * strength, and pauses possession. It then starts the coroutine whose name equals the object's
 * name. Each coroutine waits two real seconds plus some frames, then calls PrepareLaunch on both
 * heroes with chosen delays and trip times, together or a few frames apart. A name matching none
 * of the six starts nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static HeroNames;

[IntegrationTest.SucceedWithAssertions]
public class TestLaunchSincronized : MonoBehaviour {
	/// <summary>
	/// Filled by TestCreator through its ref parameter before anything else reads it.
	/// </summary>
	private Match match;
	private GameSettings gameSettings;
	HeroLaunchData launchDataLocal;
	HeroLaunchData launchDataRemote;
	HeroCharacter heroLocal;
	HeroCharacter heroRemote;
	BallController ballControllerLocal;
	BallController ballControllerRemote;

	/// <summary>
	/// Creates the launch data subtype from the test name and fills the shared fields; position,
	/// isLocal and the delays are set later by Start and the coroutines.
	/// </summary>
	public void LoadLaunchData (string testName, out HeroLaunchData launchData, GameSettings gameSettings){

		// Checked in order Normal, Effect, Parabolic, else Normal. None of the six scenario names
		// contains these words, so each scenario gets a HeroNormalLaunchData.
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

		launchData.direction = new Vector2 (1, 0);
		
		launchData.speedBonificationCombo = 0;
		launchData.listSpeedModificatorSkill = new List<SkillsNatureStackState> ();
		
		launchData.damageBonificationCombo = 0;
		launchData.listDamageModificatorSkill = new List<SkillsNatureStackState> ();
		
		launchData.currentStreak = 0;
		launchData.isImproved = false;
		launchData.bonusType = 0;

		launchData.player = 0;
		launchData.team = 0;

		launchData.isCritic = false;
		launchData.basicCriticProbability = 0;

		launchData.isJumping = false;
		launchData.isLaunchHero = true;
		launchData.isPass = false;
		launchData.isSend = true;
		launchData.isSkill = false;
		launchData.haveEffect = false;
		launchData.withAnimation = true;
		launchData.animationDuration = 0;
		launchData.playSound = false;
		launchData.normalDistance = 1.29f;
		launchData.criticDistance = 1.1f;
		// Launch height correction is 2 here, while the other launch tests in this set use 0.
		launchData.correctLaunchHeight = 2;
		launchData.speed = 12;
		launchData.damage = 5.8f;
		launchData.criticalFactor = 0;
		launchData.isSend = true;
		launchData.yVelocity = 0;
		launchData.defaultDirection = new Vector2 (1, 0);
		launchData.increaseStreak = true;
		launchData.confirmationCompensation = 0;
	}

	// Use this for initialization
	void Start () {
		TestCreator.CreateOnlineProjectileTestHeroes<HeroCharacter>(Names.Korban, out heroLocal, out heroRemote, ref match);

		gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
		ballControllerLocal = TestCreator.CreateBallController ();
		ballControllerRemote = TestCreator.CreateBallController ();

		// name is the GameObject's name, so the scene object's name selects both the launch type
		// and the scenario.
		LoadLaunchData (name,out launchDataLocal, gameSettings);
		LoadLaunchData (name,out launchDataRemote, gameSettings);

		launchDataLocal.position = heroLocal.myTransform.position;

		// Re-initialized with the local hero's strength so both sides launch from the same value;
		// its launch distance is then matched to the launch data.
		heroRemote.Initialize (heroRemote.GetPlayerNumber (), heroRemote.GetTeam (), heroRemote.heroNetwork, gameSettings, match, null, null, null, null, null, null, null, new InitializeRemoteData(){Strength = heroLocal.strength}, null, -1);
		heroRemote.heroCondition.normalLaunchDistance = launchDataRemote.normalDistance;

		launchDataRemote.position = heroRemote.myTransform.position;
		// Marks this copy as the remote side of the launch.
		launchDataRemote.isLocal = false;
		match.PausePossesion ();
	

		if (name.Equals ("TestLaunchEquals")) {
			StartCoroutine (TestLaunchEquals ());
		}
		if (name.Equals ("TestLaunchEqualsLastTripTime")) {
			StartCoroutine (TestLaunchEqualsLastTripTime ());
		}

		if (name.Equals ("TestLaunchLowerLocal")) {
			StartCoroutine (TestLaunchLowerLocal ());
		}
		if (name.Equals ("TestLaunchLowerLocalLastTripTime")) {
			StartCoroutine (TestLaunchLowerLocalLastTripTime ());
		}

		if (name.Equals ("TestLaunchLowerRemote")) {
			StartCoroutine (TestLaunchLowerRemote ());
		}
		if (name.Equals ("TestLaunchLowerRemoteLastTripTime")) {
			StartCoroutine (TestLaunchLowerRemoteLastTripTime ());
		}
	}

	IEnumerator TestLaunchEquals ()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (10);

		// Equal case: both sides use 0.1 s delays and trip time and are prepared in the same step;
		// local compensation is 10.
		launchDataLocal.localDelay = 0.1f;
		launchDataLocal.tripTime = 0.1f;
		launchDataLocal.confirmationCompensation = 10;
		heroLocal.PrepareLaunch (launchDataLocal);

		launchDataRemote.localDelay = 0.1f;
		launchDataRemote.remoteDelay = 0.1f;
		launchDataRemote.tripTime = 0.1f;
		heroRemote.PrepareLaunch (launchDataRemote);

	}

	IEnumerator TestLaunchEqualsLastTripTime ()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (30);

		// Same as the equal case but with a 0.3 s trip time and compensation 25, after 30 frames.
		launchDataLocal.localDelay = 0.1f;
		launchDataLocal.tripTime = 0.3f;
		launchDataLocal.confirmationCompensation = 25;
		heroLocal.PrepareLaunch (launchDataLocal);

		launchDataRemote.localDelay = 0.1f;
		launchDataRemote.remoteDelay = 0.1f;
		launchDataRemote.tripTime = 0.3f;
		heroRemote.PrepareLaunch (launchDataRemote);

	}

	IEnumerator TestLaunchLowerLocal()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (6);

		// Local prepares first with 0.06 s delay and trip time; remote follows two frames later
		// with a 0.08 s trip.
		launchDataLocal.localDelay = 0.06f;
		launchDataLocal.tripTime = 0.06f;
		launchDataLocal.confirmationCompensation = 6;
		heroLocal.PrepareLaunch (launchDataLocal);

		yield return SyncClock.Instance.WaitForFrames (2);
		launchDataRemote.localDelay = 0.06f;
		launchDataRemote.remoteDelay = 0.1f;
		launchDataRemote.tripTime = 0.08f;
		heroRemote.PrepareLaunch (launchDataRemote);

	}

	IEnumerator TestLaunchLowerLocalLastTripTime ()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (15);

		launchDataLocal.localDelay = 0.06f;
		launchDataLocal.tripTime = 0.15f;
		launchDataLocal.confirmationCompensation = 6;
		heroLocal.PrepareLaunch (launchDataLocal);

		// Fifteen frames separate the local 0.15 s trip from the remote 0.3 s trip.
		yield return SyncClock.Instance.WaitForFrames (15);
		launchDataRemote.localDelay = 0.06f;
		launchDataRemote.remoteDelay = 0.1f;
		launchDataRemote.tripTime = 0.3f;
		heroRemote.PrepareLaunch (launchDataRemote);

	}

	IEnumerator TestLaunchLowerRemote ()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (8);

		// Mirror of the lower-local case: remote prepares first with a 0.06 s remote delay, and
		// local follows two frames later.
		launchDataRemote.localDelay = 0.1f;
		launchDataRemote.remoteDelay = 0.06f;
		launchDataRemote.tripTime = 0.08f;
		heroRemote.PrepareLaunch (launchDataRemote);

		yield return SyncClock.Instance.WaitForFrames (2);
		launchDataLocal.localDelay = 0.1f;
		launchDataLocal.tripTime = 0.1f;
		launchDataLocal.confirmationCompensation = 10;
		heroLocal.PrepareLaunch (launchDataLocal);

	}

	IEnumerator TestLaunchLowerRemoteLastTripTime ()
	{
		yield return SyncClock.Instance.WaitForRealSeconds (2f);
		yield return SyncClock.Instance.WaitForFrames (15);

		// Remote first with a 0.15 s trip; local follows ten frames later with 0.25 s and
		// compensation 25.
		launchDataRemote.localDelay = 0.1f;
		launchDataRemote.remoteDelay = 0.06f;
		launchDataRemote.tripTime = 0.15f;
		heroRemote.PrepareLaunch (launchDataRemote);

		yield return SyncClock.Instance.WaitForFrames (10);
		launchDataLocal.localDelay = 0.1f;
		launchDataLocal.tripTime = 0.25f;
		launchDataLocal.confirmationCompensation = 25;
		heroLocal.PrepareLaunch (launchDataLocal);

	}

}

/*
 * Runs one of six integration scenarios for Pryckon's drunk-barrels skill between a local and a
 * remote copy of the hero. The GameObject's name chooses the scenario. Start builds both heroes,
 * two ball controllers and a pair of SkillData fields, then starts the matching coroutine. Each
 * coroutine waits two real seconds and fills the local SkillData. It then waits some frames, fills
 * the remote SkillData with its own delays and trip time, and hands it to the remote hero's skill
 * system. The scenarios differ only in their localDelay, remoteDelay, tripTime and frame wait.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using EditorTools;

[IntegrationTest.SucceedWithAssertions]
public class TestDrunkBarrells : MonoBehaviour
{

	private Match match;
	private GameSettings gameSettings;
	private HeroCharacter heroLocal;
	private HeroCharacter heroRemote;
	/// <summary>
	/// Each side has its own SkillData. LoadSkillData creates both in Start, and the chosen
	/// scenario coroutine fills in their remaining fields.
	/// </summary>
	private SkillData skillDataLocal;
	private SkillData skillDataRemote;
	private BallController ballControllerLocal;
	private BallController ballControllerRemote;

	public TestDrunkBarrells ()
	{
	}

	/// <summary>
	/// Builds a fresh BasicOffensive SkillData owned by player 1 on team 1, whose source state is
	/// the Drunk state being enabled. The result comes back through an out parameter and every call
	/// runs new SkillData, so the local and remote fields get distinct objects.
	/// </summary>
	public void LoadSkillData (string testName,out SkillData skillData, GameSettings gameSettings)
	{
		skillData = new SkillData ();
		skillData.skillType = SkillData.SkillType.BasicOffensive;
		skillData.playerOwner = 1;
		skillData.teamOwner = 1;
		skillData.customTalent = true;
		skillData.fromState = new StateData(StateData.Type.Drunk, StateData.StateEvent.Enable);
		// The Drunk state's coef is set explicitly to 0 after the StateData is constructed.
		skillData.fromState.coef = 0;
	}

	void Start(){
		// Creates the local and remote Pryckon heroes. The match is passed by ref so that
		// TestCreator can fill the field.
		TestCreator.CreateOnlineProjectileTestHeroes<HeroCharacter> (HeroNames.Names.Pryckon, out heroLocal, out heroRemote, ref match);
		// GameSettings comes from a Resources asset and is later passed to the remote hero's
		// Initialize.
		gameSettings = (GameSettings)Resources.Load ("GameSettings", typeof(GameSettings));

		ballControllerLocal = TestCreator.CreateBallController ();
		ballControllerRemote = TestCreator.CreateBallController ();
		LoadSkillData (name, out skillDataLocal, gameSettings);
		LoadSkillData (name, out skillDataRemote, gameSettings);
		(heroLocal as PryckonController).settings.drunkBarrelsSettings.barrelNumber = 1;

		// Re-initialises the remote hero with its own player number, team and network component,
		// plus the loaded settings and the match. The local hero's strength is copied in through
		// InitializeRemoteData so both copies start with the same strength.
		heroRemote.Initialize (heroRemote.GetPlayerNumber (), heroRemote.GetTeam (), heroRemote.heroNetwork, gameSettings, match, null, null,null,null, null,null,null,new InitializeRemoteData{Strength = heroLocal.strength}, null, -1);
		// Every scenario runs with the remote hero's normalLaunchDistance at 1.5, set here before
		// any coroutine starts.
		heroRemote.heroCondition.normalLaunchDistance = 1.5f;
		match.PausePossesion ();
		// Each name is compared separately and exactly, so a known name runs one scenario and any
		// other name runs none.
		if (name.Equals ("TestBarrellsEquals"))
			StartCoroutine (TestBarrellsEquals ());
		if (name.Equals ("TestBarrellsEqualsLastTripTime"))
			StartCoroutine (TestBarrellsEqualsLastTripTime ());
		if (name.Equals ("TestBarrellsLowerLocal"))
			StartCoroutine (TestBarrellsLowerLocal ());
		if (name.Equals ("TestBarrellsLowerLocalLastTripTime"))
			StartCoroutine (TestBarrellsLowerLocalLastTripTime ());
		if (name.Equals ("TestBarrellsLowerRemote"))
			StartCoroutine (TestBarrellsLowerRemote ());
		if (name.Equals ("TestBarrellsLowerRemoteLastTripTime"))
			StartCoroutine (TestBarrellsLowerRemoteLastTripTime ());
	}

	/// <summary>
	/// Equal-delay case: localDelay, remoteDelay and tripTime are all 0.1, so delayCompensation =
	/// 0.1 - 0.1 = 0.
	/// </summary>
	IEnumerator TestBarrellsEquals(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		// The local source position is read only after the two-second wait, so it is wherever the
		// local hero stands at that moment.
		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		// The frame wait before the remote side is filled tracks the trip time in hundredths: 10
		// frames here for a tripTime of 0.1, 14 for 0.14, 8 for 0.08 and 15 for 0.15 in the other
		// scenarios.
		yield return SyncClock.Instance.WaitForFrames (10);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.1f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		// The remote source keeps the local source's x and y but takes the remote hero's z.
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		// delayCompensation is localDelay minus tripTime, so any trip longer than the local delay
		// makes it negative.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		// Only skillDataRemote is passed to Skills.Event. The local data contributes the x and y
		// of the source position.
		heroRemote.Skills.Event (skillDataRemote);
	}

	/// <summary>
	/// Same as TestBarrellsEquals except for a trip time of 0.14, waited as 14 frames:
	/// delayCompensation = 0.1 - 0.14 = -0.04.
	/// </summary>
	IEnumerator TestBarrellsEqualsLastTripTime(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		yield return SyncClock.Instance.WaitForFrames (14);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.14f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event (skillDataRemote);
	}
	/// <summary>
	/// A local delay of 0.06 against a remote delay of 0.1, with a 0.08 trip over 8 frames:
	/// delayCompensation = 0.06 - 0.08 = -0.02.
	/// </summary>
	IEnumerator TestBarrellsLowerLocal(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		yield return SyncClock.Instance.WaitForFrames (8);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event (skillDataRemote);
	}
	/// <summary>
	/// A local delay of 0.06 with the longer 0.15 trip over 15 frames: delayCompensation = 0.06 -
	/// 0.15 = -0.09, the most negative of the six scenarios.
	/// </summary>
	IEnumerator TestBarrellsLowerLocalLastTripTime(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		yield return SyncClock.Instance.WaitForFrames (15);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event (skillDataRemote);
	}

	/// <summary>
	/// Here the remote delay of 0.06 is below the local 0.1. With a 0.08 trip over 8 frames,
	/// delayCompensation = 0.1 - 0.08 = +0.02, the only positive value among the scenarios.
	/// </summary>
	IEnumerator TestBarrellsLowerRemote(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		yield return SyncClock.Instance.WaitForFrames (8);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event (skillDataRemote);
	}
	/// <summary>
	/// A remote delay of 0.06 and a local delay of 0.1, with a 0.15 trip over 15 frames:
	/// delayCompensation = 0.1 - 0.15 = -0.05.
	/// </summary>
	IEnumerator TestBarrellsLowerRemoteLastTripTime(){
		yield return SyncClock.Instance.WaitForRealSeconds (2);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;

		skillDataLocal.sourcePosition = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3 (1, 0);

		yield return SyncClock.Instance.WaitForFrames (15);
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.sourcePosition = new Vector3 (skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);
		skillDataRemote.singleVector3 = new Vector3 (1, 0);
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event (skillDataRemote);
	}
}

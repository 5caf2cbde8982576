using System;
using UnityEngine;
using static IntegrationTest;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the ice cluster skill through a local and a remote SkillData to check that they stay in
/// step. Start chooses the scenario from this GameObject's name. A name that matches no branch
/// starts no coroutine, so nothing gets asserted.
/// </summary>
[SucceedWithAssertions]
public class TestUllersIceCluster : MonoBehaviour
{
	private Match match;
	private GameSettings gameSettings;

	private HeroCharacter heroLocal;
	private HeroCharacter heroRemote;

	private SkillData skillDataLocal;
	private SkillData skillDataRemote;

	/// <summary>
	/// Builds a fresh Frost-enabling basic defensive SkillData owned by player 1 on team 1.
	/// testName and gameSettings are not read here, so the local and remote copies start out
	/// identical.
	/// </summary>
	public void LoadSkillData(string testName, out SkillData skillData, GameSettings gameSettings)
	{
		skillData = new SkillData ();
		var state = new StateData (StateData.Type.Frost, StateData.StateEvent.Enable);

		skillData.skillType = SkillData.SkillType.BasicDefensive;
		skillData.playerOwner = 1;
		skillData.teamOwner = 1;
		skillData.customTalent = true;
		// fromState is the StateData instance created above, so the coef write below goes into
		// that same instance.
		skillData.fromState = state;
		skillData.fromState.coef = 0f;
	}

	// Use this for initialization
	void Start () 
	{
		// Fills heroLocal, heroRemote and match, so this must run before anything below reads
		// them.
		TestCreator.CreateOnlineProjectileTestHeroes (HeroNames.Names.Ylwa, out heroLocal, out heroRemote, ref match);

		gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));

		LoadSkillData(this.name, out skillDataLocal, gameSettings);
        LoadSkillData(this.name, out skillDataRemote, gameSettings);

		// The remote hero takes the local hero's strength, so both sides work from the same stat.
		var initializeData = new InitializeRemoteData { 
			Strength = heroLocal.strength
			};

		// The remote hero is initialized again here so that it carries initializeData. It reuses
		// its own player number, team and network.
		heroRemote.Initialize (heroRemote.GetPlayerNumber (), heroRemote.GetTeam (), heroRemote.heroNetwork, gameSettings, match, null, null, null,
			null, null, null, null, initializeData, null);

		match.PausePossesion ();

		// Names are compared exactly and are case-sensitive.
		if (this.name.Equals ("TestIceClusterEquals"))
		{
			StartCoroutine (TestIceClusterEquals ());
		}
		else if (this.name.Equals ("TestIceClusterEqualsLastTripTime"))
		{
			StartCoroutine (TestIceClusterEqualsLastTripTime ());
		}
		else if (this.name.Equals ("TestIceClusterLowerLocal"))
		{
			StartCoroutine (TestIceClusterLowerLocal ());
		}
		else if (this.name.Equals ("TestIceClusterLowerLocalLastTripTime"))
		{
			StartCoroutine (TestIceClusterLowerLocalLastTripTime ());
		}
		else if (this.name.Equals ("TestIceClusterLowerRemote"))
		{
			StartCoroutine (TestIceClusterLowerRemote ());
		}
		else if (this.name.Equals ("TestIceClusterLowerRemoteLastTripTime"))
		{
			StartCoroutine (TestIceClusterLowerRemoteLastTripTime ());
		}
	}
		
	// Equals waits without ping
	private IEnumerator TestIceClusterEquals()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		// In every scenario the frame count matches tripTime in hundredths, for example 10 frames
		// with 0.1 s. Change the two together.
		yield return SyncClock.Instance.WaitForFrames (10);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.1f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// x and y come from the local data and z from the remote hero, so the remote cast starts
		// on its own hero's depth.
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		// The same SkillData object is sent twice. Fields set for StartSkill, such as tripTime and
		// sourcePosition, carry into the Spawn event.
		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// delayCompensation is set only after StartSkill has been sent, so only the Spawn event
		// carries it. Here 0.1 - 0.1 = 0.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Equals waits  with last trip time
	private IEnumerator TestIceClusterEqualsLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		yield return SyncClock.Instance.WaitForFrames (14);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.14f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// 0.1 - 0.14 = -0.04, so the trip time exceeds the local delay and the compensation turns
		// negative.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Local threshold is lower than remote, so the skill must have been fired a little bit previous remote time 
	IEnumerator TestIceClusterLowerLocal()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		yield return SyncClock.Instance.WaitForFrames (8);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// 0.06 - 0.08 = -0.02. remoteDelay (0.1) is larger than localDelay here but does not enter
		// this sum.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Local threshold is lower than remote, we test the last trip time value
	IEnumerator TestIceClusterLowerLocalLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		yield return SyncClock.Instance.WaitForFrames (15);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// 0.06 - 0.15 = -0.09, the largest negative compensation of the six scenarios.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Remote threshold is lower than local, so the skill must have been fired in remote time and a little bit complensated
	IEnumerator TestIceClusterLowerRemote()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		yield return SyncClock.Instance.WaitForFrames (8);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// 0.1 - 0.08 = 0.02. This is the only scenario where the compensation comes out positive.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Remote threshold is lower than local, we test the last trip time value
	IEnumerator TestIceClusterLowerRemoteLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = heroLocal.myTransform.position;
		skillDataLocal.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);

		yield return SyncClock.Instance.WaitForFrames (15);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		skillDataRemote.sourcePosition = new Vector3(skillDataLocal.sourcePosition.x, skillDataLocal.sourcePosition.y, heroRemote.myTransform.position.z);

		heroRemote.Skills.Event (skillDataRemote);

		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new Vector3(1.0f, 0.0f, 0.0f);
		// 0.1 - 0.15 = -0.05.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}
}

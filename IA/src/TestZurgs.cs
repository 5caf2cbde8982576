using UnityEngine;
using static IntegrationTest;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Drives the zurg rush through a local and a remote SkillData. Start chooses the scenario from
/// this GameObject's name, and an unmatched name starts nothing.
/// </summary>
[SucceedWithAssertions]
public class TestZurgs : MonoBehaviour
{
	private Match match;
	private GameSettings gameSettings;

	private HeroCharacter heroLocal;
	private HeroCharacter heroRemote;

	private SkillData skillDataLocal;
	private SkillData skillDataRemote;

	/// <summary>
	/// Builds a Felled-enabling ultimate defensive SkillData with one group. Index 0 in groupIndex
	/// matches the single entry of each group array, for example a position of (-5, 0, -4) heading
	/// to (5, 0, -4). testName and gameSettings are not read here.
	/// </summary>
	public void LoadSkillData(string testName, out SkillData skillData, GameSettings gameSettings)
	{
		skillData = new SkillData ();
		var state = new StateData (StateData.Type.Felled, StateData.StateEvent.Enable);

		skillData.skillType = SkillData.SkillType.UltimateDefensive;
		skillData.playerOwner = 1;
		skillData.teamOwner = 1;
		skillData.customTalent = true;
		skillData.groupIndex = new List<int> () { 0 };
		skillData.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.back * 4 };
		skillData.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.back * 4 };
		skillData.groupTargetsDirections = new Vector3[]{ UnityEngine.Vector3.right };
		// fromState is the StateData instance created above, so the coef write below goes into
		// that same instance.
		skillData.fromState = state;
		skillData.fromState.coef = 0f;
	}

	// Use this for initialization
	void Start () 
	{
		// Fills heroLocal, heroRemote and match, so this must run before the cast and the
		// initialization below.
		TestCreator.CreateOnlineProjectileTestHeroes (HeroNames.Names.Mendelae, out heroLocal, out heroRemote, ref match);

		gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));

		LoadSkillData(this.name, out skillDataLocal, gameSettings);
		LoadSkillData(this.name, out skillDataRemote, gameSettings);

		// A single zurg rush in the test is done
		((MendelaeController)heroLocal).settings.zurgRushSettings.normalNumber = 1;

		// The remote hero takes the local hero's strength, so both sides work from the same stat.
		var initializeData = new InitializeRemoteData { 
			Strength = heroLocal.strength
		};

		heroRemote.Initialize (heroRemote.GetPlayerNumber (), heroRemote.GetTeam (), heroRemote.heroNetwork, gameSettings, match, null, null, null,
			null, null, null, null, initializeData, null);

		match.PausePossesion ();

		// Each scenario also serves a "TestCollider" named object, so two test objects share one
		// coroutine.
		if (this.name.Equals ("TestZurgEquals") || this.name.Equals ("TestColliderZurgEquals"))
		{
			StartCoroutine (TestZurgEquals ());
		}
		else if (this.name.Equals ("TestZurgEqualsLastTripTime") || this.name.Equals ("TestColliderZurgEqualsLastTripTime"))
		{
			StartCoroutine (TestZurgEqualsLastTripTime ());
		}
		else if (this.name.Equals ("TestZurgLowerLocal") || this.name.Equals ("TestColliderZurgLowerLocal"))
		{
			StartCoroutine (TestZurgLowerLocal ());
		}
		else if (this.name.Equals ("TestZurgLowerLocalLastTripTime") || this.name.Equals ("TestColliderZurgLowerLocalLastTripTime"))
		{
			StartCoroutine (TestZurgLowerLocalLastTripTime ());
		}
		else if (this.name.Equals ("TestZurgLowerRemote") || this.name.Equals ("TestColliderZurgLowerRemote"))
		{
			StartCoroutine (TestZurgLowerRemote ());
		}
		else if (this.name.Equals ("TestZurgLowerRemoteLastTripTime") || this.name.Equals ("TestColliderZurgLowerRemoteLastTripTime"))
		{
			StartCoroutine (TestZurgLowerRemoteLastTripTime ());
		}
	}

	// Equals waits without ping
	private IEnumerator TestZurgEquals()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.StartSkill;
		// This moves the local group to z = +4, from (-5, 0, 4) to (5, 0, 4). The remote data
		// keeps the z = -4 positions set in LoadSkillData.
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		// The frame count matches tripTime in hundredths, for example 10 frames with 0.1 s. Change
		// the two together.
		yield return SyncClock.Instance.WaitForFrames (10);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.1f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// Unlike the ice cluster test, delayCompensation is set before the only event is sent.
		// Here 0.1 - 0.1 = 0.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Equals waits  with last trip time
	private IEnumerator TestZurgEqualsLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.StartSkill;
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		yield return SyncClock.Instance.WaitForFrames (14);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.14f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// 0.1 - 0.14 = -0.04.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Local threshold is lower than remote, so the skill must have been fired a little bit previous remote time 
	IEnumerator TestZurgLowerLocal()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.StartSkill;
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		yield return SyncClock.Instance.WaitForFrames (8);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// 0.06 - 0.08 = -0.02. remoteDelay (0.1) does not enter this sum.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Local threshold is lower than remote, we test the last trip time value
	IEnumerator TestZurgLowerLocalLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.StartSkill;
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		yield return SyncClock.Instance.WaitForFrames (15);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// 0.06 - 0.15 = -0.09.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Remote threshold is lower than local, so the skill must have been fired in remote time and a little bit complensated
	IEnumerator TestZurgLowerRemote()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		yield return SyncClock.Instance.WaitForFrames (8);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// 0.1 - 0.08 = 0.02. This is the only scenario with a positive compensation.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}

	// Remote threshold is lower than local, we test the last trip time value
	IEnumerator TestZurgLowerRemoteLastTripTime()
	{
		// Wait for real seconds
		yield return SyncClock.Instance.WaitForRealSeconds (2.0f);

		// We can specify the shooting position to avoid ray cast problems
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.StartSkill;
		skillDataLocal.groupPositions = new Vector3[]{ UnityEngine.Vector3.left * 5 + UnityEngine.Vector3.forward * 4 };
		skillDataLocal.groupTargetsPositions = new Vector3[]{ UnityEngine.Vector3.right * 5 + UnityEngine.Vector3.forward * 4 };

		yield return SyncClock.Instance.WaitForFrames (15);

		// We can specify the shooting position to avoid ray cast problems
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.StartSkill;
		// 0.1 - 0.15 = -0.05.
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

		heroRemote.Skills.Event (skillDataRemote);
	}
}

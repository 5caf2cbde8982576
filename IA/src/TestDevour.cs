/*
 * Integration test for a basic defensive skill on an online local/remote hero pair. Start builds
 * two identical skill records, pauses possession and starts one of six coroutines, chosen by an
 * exact match on the GameObject's name. Each coroutine waits two real seconds, fills the local
 * record with a Spawn event and its delay, and waits some frames. It then fills the remote record
 * with delays, trip time and a delay compensation and sends it to the remote hero's skills. The
 * variants differ only in which delay is lower and in the trip time.
 */
using UnityEngine;
using System.Collections;

[IntegrationTest.SucceedWithAssertions]
public class TestDevour : MonoBehaviour {

	private Match match;
	private GameSettings gameSettings;

	private HeroCharacter heroLocal;
	private HeroCharacter heroRemote;
	
	private SkillData skillDataLocal;
	private SkillData skillDataRemote;

	/// <summary>
	/// Both records come from this one builder and share every field it sets: player and team 1,
	/// and a Confused state being enabled with coef 0. The out parameter gives each caller a new
	/// instance.
	/// </summary>
	public void LoadSkillData(string testName, out SkillData skillData, GameSettings gameSettings){
		skillData = new SkillData();
		skillData.skillType = SkillData.SkillType.BasicDefensive;
		skillData.playerOwner = 1;
		skillData.teamOwner = 1;
		skillData.fromState = new StateData(StateData.Type.Confused, StateData.StateEvent.Enable);
		skillData.fromState.coef = 0;
	}

	void Start () {
		TestCreator.CreateOnlineProjectileTestHeroes(HeroNames.Names.Darcey, out heroLocal, out heroRemote, ref match);
		gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
		LoadSkillData(this.name, out skillDataLocal, gameSettings);
		LoadSkillData(this.name, out skillDataRemote, gameSettings);

		match.PausePossesion();

		// Names are compared exactly, so a name that matches none of the six starts no coroutine.
		if(this.name.Equals("TestDevourEquals")){
			StartCoroutine(TestDevourEquals());
		}
		if(this.name.Equals("TestDevourEqualsLastTripTime")){
			StartCoroutine(TestDevourEqualsLastTripTime());
		}
		if(this.name.Equals("TestDevourLowerLocal")){
			StartCoroutine(TestDevourLowerLocal());
		}
		if(this.name.Equals("TestDevourLowerLocalLastTripTime")){
			StartCoroutine(TestDevourLowerLocalLastTripTime());
		}
		if(this.name.Equals("TestDevourLowerRemote")){
			StartCoroutine(TestDevourLowerRemote());
		}
		if(this.name.Equals("TestDevourLowerRemoteLastTripTime")){
			StartCoroutine(TestDevourLowerRemoteLastTripTime());
		}
	}

	IEnumerator TestDevourEquals(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		// The frames waited equal the remote trip time in hundredths of a second: 10 frames here
		// for 0.1, and 14, 8, 15, 8 and 15 in the later variants.
		yield return SyncClock.Instance.WaitForFrames(10);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.1f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		// Skills.Event receives the remote record. The local record set above is not passed to any
		// call in this coroutine.
		heroRemote.Skills.Event(skillDataRemote);
	}

	IEnumerator TestDevourEqualsLastTripTime(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = new UnityEngine.Vector3(1,0,0);
		yield return SyncClock.Instance.WaitForFrames(14);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.14f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event(skillDataRemote);
	}

	IEnumerator TestDevourLowerLocal(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = new UnityEngine.Vector3(1,0,0);
		yield return SyncClock.Instance.WaitForFrames(8);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event(skillDataRemote);
	}

	IEnumerator TestDevourLowerLocalLastTripTime(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.06f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = new UnityEngine.Vector3(1,0,0);
		yield return SyncClock.Instance.WaitForFrames(15);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.06f;
		skillDataRemote.remoteDelay = 0.1f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event(skillDataRemote);
	}

	IEnumerator TestDevourLowerRemote(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = new UnityEngine.Vector3(1,0,0);
		yield return SyncClock.Instance.WaitForFrames(8);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.08f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event(skillDataRemote);
	}

	IEnumerator TestDevourLowerRemoteLastTripTime(){
		//Generar evento local
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		skillDataLocal.isLocal = true;
		skillDataLocal.localDelay = 0.1f;
		skillDataLocal.eventType = SkillData.EventType.Spawn;
		skillDataLocal.singleVector3 = new UnityEngine.Vector3(1,0,0);
		yield return SyncClock.Instance.WaitForFrames(15);

		//Generar evento remoto. LocalDelay - TT
		skillDataRemote.isLocal = false;
		skillDataRemote.localDelay = 0.1f;
		skillDataRemote.remoteDelay = 0.06f;
		skillDataRemote.tripTime = 0.15f;
		skillDataRemote.eventType = SkillData.EventType.Spawn;
		skillDataRemote.singleVector3 = new UnityEngine.Vector3(1,0,0);
		//SkillsController::IsReadyToExecuteSkill
		skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;
		heroRemote.Skills.Event(skillDataRemote);
	}
}

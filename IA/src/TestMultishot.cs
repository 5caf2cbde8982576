/*
 * Online multishot tests for Zythrall in which this component plays the server's role between a
 * local and a remote copy of the hero. Each scenario creates the heroes, waits a second, gives
 * both the ball and routes the local hero's outgoing launch data to ServerHandleLaunch.
 * ServerHandleLaunch numbers local balls, records them in a SkillManagerClient and replays the
 * launch to both sides after a simulated trip time. Skill events pass through HandleEvents, where
 * ManageMultiball updates the same SkillManagerClient and can reject a Destroy before it is
 * relayed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EditorTools;

public class TestMultishot : TestOnlineSkills
{
	ZythrallController zythrallLocal;
	ZythrallController zythrallRemote;
	SkillManagerClient skillManager;
	/// <summary>
	/// Set by ManageMultiball when a Destroy matches no registered skill. HandleEvents resets it
	/// before each event and reads it afterwards.
	/// </summary>
	bool eventRejected;
	/// <summary>
	/// Real seconds that OnTestStopSkill waits after the launch before felling the hero; 0.5 unless
	/// changed in the inspector.
	/// </summary>
	public float timeToWaitToStop = 0.5f;

	public TestMultishot ()
	{
	}

	/// <summary>
	/// Ids of local balls handed out by ServerHandleLaunch; the list is created on the first local
	/// launch.
	/// </summary>
	public List<int> idBallActive {
		get;
		set;
	}

	/// <summary>
	/// Last id assigned. It starts at the int default of 0, so the first local ball gets id 1.
	/// </summary>
	public int lastBallActive{
		get;
		set;
	}

	/// <summary>
	/// Launch scenario: both heroes hold the ball, the remote one gets a normalLaunchDistance of
	/// 1.5, and LaunchSkill fires before a two-second real-time wait.
	/// </summary>
	protected override IEnumerator OnTestLaunch ()
	{
		CreateHeroes<ZythrallController> (HeroNames.Names.Zythrall, out zythrallLocal, out zythrallRemote);
		// A new SkillManagerClient replaces any earlier one, so this scenario's skill counts are
		// kept apart from previous runs.
		skillManager = new SkillManagerClient ();
		yield return SyncClock.Instance.WaitForRealSeconds (1);
		zythrallLocal.SetHaveBall (true);
		// From here on, every launch the local hero sends is handled by ServerHandleLaunch in this
		// test.
		zythrallLocal.heroNetwork.OnSendLaunchData += ServerHandleLaunch;
		zythrallRemote.SetHaveBall (true);
		zythrallRemote.heroCondition.normalLaunchDistance = 1.5f;
		LaunchSkill ();
		yield return SyncClock.Instance.WaitForRealSeconds (2);
	}
	/// <summary>
	/// Same sequence as the launch scenario, but it also creates the enemy pair that
	/// HandleReception works with.
	/// </summary>
	protected override IEnumerator OnTestImpact(){
		CreateHeroes<ZythrallController> (HeroNames.Names.Zythrall, out zythrallLocal, out zythrallRemote, out enemyLocal, out enemyRemote);
		skillManager = new SkillManagerClient ();
		yield return SyncClock.Instance.WaitForRealSeconds (1);
		zythrallLocal.SetHaveBall (true);
		zythrallLocal.heroNetwork.OnSendLaunchData += ServerHandleLaunch;
		zythrallRemote.SetHaveBall (true);
		zythrallRemote.heroCondition.normalLaunchDistance = 1.5f;
		LaunchSkill ();
		yield return SyncClock.Instance.WaitForRealSeconds (2);
	}
	/// <summary>
	/// After timeToWaitToStop the local hero is given the felled state. The resulting StateData is
	/// sent through the local network and also fed straight into the remote hero, so both copies
	/// receive the same state.
	/// </summary>
	protected override IEnumerator OnTestStopSkill(){
		CreateHeroes<ZythrallController> (HeroNames.Names.Zythrall, out zythrallLocal, out zythrallRemote, out enemyLocal, out enemyRemote);
		skillManager = new SkillManagerClient ();
		yield return SyncClock.Instance.WaitForRealSeconds (1);
		zythrallLocal.SetHaveBall (true);
		zythrallLocal.heroNetwork.OnSendLaunchData += ServerHandleLaunch;
		zythrallRemote.SetHaveBall (true);
		zythrallRemote.heroCondition.normalLaunchDistance = 1.5f;
		LaunchSkill ();
		yield return SyncClock.Instance.WaitForRealSeconds (timeToWaitToStop);
		StateData data = zythrallLocal.heroCondition.StateManager.EnableFelled (true, true, zythrallLocal.myTransform, 10);
		zythrallLocal.heroNetwork.SendStateEvent (data);
		zythrallRemote.heroNetwork.ReceiveState(data);
	}
	/// <summary>
	/// The multishot's balls interact with the enemy by hitting it, so the interaction scenario
	/// is the impact one.
	/// </summary>
	protected override IEnumerator OnTestInteract(){
		return OnTestImpact ();
	}
	/// <summary>
	/// Compares only the x axis of the two balls' positions and velocities, each against a
	/// tolerance of 0.01. For example, x positions of 3.005 and 3.012 differ by 0.007 and stay
	/// within it.
	/// </summary>
	private void LaunchChecks(BallController localBall, BallController remoteBall){
		Vector3 ballPosition = localBall.ballVisual.myTransform.position;
		if (Mathf.Abs(ballPosition.x - remoteBall.ballVisual.myTransform.position.x) > 0.01f)
			IntegrationTest.Fail ("hay una distancia entre balones es:" + Mathf.Abs (localBall.ballVisual.myTransform.position.x - remoteBall.ballVisual.myTransform.position.x) +", local: "+localBall.ballVisual.myTransform.position.x+" remote: "+ remoteBall.ballVisual.myTransform.position.x);
		Vector3 ballVelocity = localBall.ballVisual.myRigidbody.velocity;
		if (Mathf.Abs(ballVelocity.x - remoteBall.ballVisual.myRigidbody.velocity.x) > 0.01f)
			IntegrationTest.Fail ("hay una diferencia entre velocidades es: " + Mathf.Abs (localBall.ballVisual.myRigidbody.velocity.x - remoteBall.ballVisual.myRigidbody.velocity.x)+", local: "+localBall.ballVisual.myTransform.position.x+" remote: "+ remoteBall.ballVisual.myTransform.position.x);
		IntegrationTest.Pass ();
	}

	/// <summary>
	/// Serializing and deserializing first gives a separate HeroNormalLaunchData, built the way a
	/// network message would be. The cast requires a normal launch and throws otherwise.
	/// </summary>
	protected IEnumerator LaunchLocal(HeroLaunchData heroLaunchData){
		byte[] compressedData =
			WoRTools.Serialize (((HeroNormalLaunchData)heroLaunchData).GetInternal ());
	
		HeroNormalLaunchData launchData = new HeroNormalLaunchData (
			WoRTools.Deserialize<MessageData.HeroNormalLaunchData> (compressedData));
		// The trip time is the mean of the two delays. With localDelay 0.06 and remoteDelay 0.1 it
		// is 0.08, so delayCompensation below is 0.08 - 0.06 = 0.02.
		launchData.tripTime = (localDelay+remoteDelay)/2;
		launchData.localClock = Time.time;
		launchData.localDelay = localDelay;
		yield return SyncClock.Instance.WaitForRealSeconds (launchData.tripTime);
		// remoteClock is taken after the trip wait, so it trails localClock by about tripTime.
		launchData.remoteClock = Time.time;
		launchData.isSend = true;
		launchData.isLocal = true;
		launchData.delayCompensation = launchData.tripTime - launchData.localDelay;
		// confirmationCompensation is the trip time converted to frames by SyncClock, and it is
		// set only for the local launch.
		launchData.confirmationCompensation = SyncClock.DelayToFrames(launchData.tripTime);
		heroLocal.heroNetwork.ExecuteLaunch (launchData);
	}
	/// <summary>
	/// Mirror of LaunchLocal for the remote hero. It marks the data as non-local, carries
	/// remoteDelay and no frame compensation, and moves the launch position onto the remote
	/// Zythrall's z.
	/// </summary>
	protected IEnumerator LaunchRemote(HeroLaunchData heroLaunchData){
		byte[] compressedData =
			WoRTools.Serialize (((HeroNormalLaunchData)heroLaunchData).GetInternal ());
	
		HeroNormalLaunchData launchData = new HeroNormalLaunchData (
			WoRTools.Deserialize<MessageData.HeroNormalLaunchData> (compressedData));
		launchData.tripTime = (localDelay+remoteDelay)/2;
		launchData.localClock = Time.time;
		launchData.localDelay = localDelay;
		yield return SyncClock.Instance.WaitForRealSeconds (launchData.tripTime);
		launchData.remoteClock = Time.time;
		launchData.isSend = true;
		launchData.isLocal = false;
		launchData.delayCompensation = launchData.tripTime - launchData.localDelay;
		launchData.remoteDelay = remoteDelay;
		launchData.position = new Vector3 (launchData.position.x, launchData.position.y, zythrallRemote.myTransform.position.z);
		heroRemote.heroNetwork.ExecuteLaunch (launchData);
	}




	/// <summary>
	/// Moves the hero and ball positions onto the remote enemy's z. It then starts the remote
	/// confirmation after the mean trip time, and the local confirmation after remoteDelay alone.
	/// </summary>
	private void HandleReception(int team, int playerNumber, Vector3 ballPosition, Vector3 ballVelocity, Vector3 heroPosition, float recoil, bool jumping, float clockOrTripTime,float delayExpected,int otherLaunchApplyDelay){
		EditorDebug.Log ("HandleReception");
		heroPosition.z = enemyRemote.myTransform.position.z;
		ballPosition.z = enemyRemote.myTransform.position.z;
		StartCoroutine (ConfirmRemoteReception ((localDelay+remoteDelay)/2,team, playerNumber,  ballPosition,  ballVelocity,  heroPosition,  recoil,  jumping,clockOrTripTime,delayExpected,otherLaunchApplyDelay));
		StartCoroutine (ConfirmLocalReception (remoteDelay));
	}
	private IEnumerator ConfirmRemoteReception(float tripTime,int team, int playerNumber, Vector3 ballPosition, Vector3 ballVelocity, Vector3 heroPosition, float recoil, bool jumping, float clockOrTripTime,float delayExpected,int otherLaunchApplyDelay){
		EditorDebug.Log ("confirmando recepción remota");
		yield return SyncClock.Instance.WaitForRealSeconds (tripTime);
	}
	private IEnumerator ConfirmLocalReception(float tripTime){
		EditorDebug.Log ("confirmando recepción local");
		yield return SyncClock.Instance.WaitForRealSeconds (tripTime);
		// The local enemy confirms its reception only once the simulated delay has passed.
		enemyLocal.ConfirmHeroReception ();
	}
	/// <summary>
	/// Every event is stamped as player 2's, and a StopSkill is dropped unless it targets
	/// AllViaServer. Events for Others go only to the remote side. Any other target sends a
	/// serialized clone to the local side and the original to the remote side, so the two
	/// coroutines never share one SkillData.
	/// </summary>
	protected override void HandleEvents (SkillData data, PhotonTargets targets)
	{
			data.playerOwner = 2;
			EditorDebug.Log ("skill type: "+data.eventType);
			if (data.eventType == SkillData.EventType.StopSkill && targets!=PhotonTargets.AllViaServer)
				return;
			eventRejected = false;
			ManageMultiball (data);
			EditorDebug.Log ("skill type after manage: "+data.eventType);
		if (data != null && !eventRejected) {
			if (targets == PhotonTargets.Others)
				StartCoroutine (LaunchRemoteSkillEvent (data));
			else {
				SkillData dataClone = data.CloneSerialized ();
				StartCoroutine (LaunchLocalSkillEvent (dataClone));
				StartCoroutine (LaunchRemoteSkillEvent (data));
			}
		}
	}
	/// <summary>
	/// Each local launch gets the next ball id, so the first becomes 1 and the second 2. Because
	/// count is read before AddSkill, it holds the number of skills registered before this one.
	/// </summary>
	private void ServerHandleLaunch(HeroLaunchData launchData){
		launchData.player = 2;
		launchData.count = skillManager.GetSkillCount (launchData.multishotSkillType, launchData.player);
		if (launchData.isLocal) {
			lastBallActive++;
			if (this.idBallActive == null)
				this.idBallActive = new List<int>();
			this.idBallActive.Add (lastBallActive);
			launchData.idBall = lastBallActive;
			skillManager.AddSkill (launchData.player, launchData.team, launchData.multishotSkillType, launchData.index);
		}
		// Both sides replay the same launch data. LaunchLocal and LaunchRemote each rebuild their
		// own copy from serialized bytes before changing it.
		StartCoroutine (LaunchLocal (launchData));
		StartCoroutine (LaunchRemote (launchData));
	}
	/// <summary>
	/// Destroy removes the matching skill and is rejected if none is found. After a successful
	/// removal, a remaining count of 1 or 0 marks the event as channeling. StopSkill removes by
	/// index only when the index is 0 or more, then logs the count. StartSkill removes by skill
	/// type and owner.
	/// </summary>
	private void ManageMultiball(SkillData skillData){
		switch (skillData.eventType) {
		case SkillData.EventType.Destroy:
			if (!skillManager.RemoveSkill (skillData)) {
				skillData = null;
				eventRejected = true;
			}
			else {
				int count = skillManager.GetSkillCount (skillData.skillType, skillData.playerOwner);
				if (count == 1) {
					skillData.channeling = true;
				}
				if (count == 0) {
					skillData.channeling = true;
				}
			}
			break;
		case SkillData.EventType.StopSkill:
			EditorDebug.Log ("Stop skill");
			if (skillData.index >= 0)
				skillManager.RemoveSkill (skillData);
			int count2 = skillManager.GetSkillCount (skillData.skillType, skillData.playerOwner);
			EditorDebug.Log ("Tengo activas: " + count2);
			break;
		case SkillData.EventType.StartSkill:
			skillManager.RemoveSkill (skillData.skillType, skillData.playerOwner);
			break;
		default:
			break;
		}
	}
}

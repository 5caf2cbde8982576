/*
 * Slows balls and skill objects that pass through its trigger, choosing one of two paths by the
 * running test's name. For names containing "Late", entry and exit each build a ModifierData from
 * the ball and arm a nine-step countdown, and FixedUpdate hands that data to the ball's
 * ModifySpeed when the countdown runs out. For other names, entering objects go through
 * CheckNatureInteractions and are recorded in slowedObjects. On exit, their speed modifier is
 * disabled by the id they were recorded with.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityTest;

public class ModificationSpeedScript : SkillsNature {

	public TestRunner testRunner;

	private int countFrames;
	/// <summary>
	/// Objects slowed through the non-Late path; Exist keeps them to one entry per GameObject.
	/// </summary>
	private List<SlowObject> slowedObjects = new List<SlowObject>();
	/// <summary>
	/// Countdown in fixed steps: -1 means idle, and 0 fires ModifySpeed once and then returns to
	/// -1.
	/// </summary>
	private int retardedFrames = -1;
	/// <summary>
	/// Incremented on each Late entry so the exit removes the same speed increment that the entry
	/// added.
	/// </summary>
	private int id;
	/// <summary>
	/// Lets only the first Late entry apply the slow until the next exit resets it.
	/// </summary>
	bool firstIn;
	ModifierData ballModifierData;
	
	// Use this for initialization
	public void Start () {
		// Slow amount, added as a negative increment (-20) on Late entry.
		appliedSlow = 20;
		firstIn = true;
	}
	
	void FixedUpdate () {
		countFrames ++;
		if (retardedFrames > 0)
			retardedFrames--;
		else if (retardedFrames == 0) {
			retardedFrames--;
			ballController.ModifySpeed(ballModifierData);
		}

	}

	public override void OnTriggerEnter(Collider other)
	{
		if (testRunner.currentTest.Name.Contains("Late") && firstIn) {
			firstIn = false;
			retardedFrames = 9;
			BallController ball = other.gameObject.GetComponent<BallController> ();
			SkillsNature nature = other.gameObject.GetComponent<SkillsNature> ();
			if (nature == null){
				nature = other.gameObject.GetComponentInParent<SkillsNature>();
			}

			// Snapshot of the ball at entry; its modifiers, position, velocity, direction and
			// angle state travel with the delayed ModifySpeed call.
			ballModifierData = new ModifierData(skillNatureParameters.player, skillNatureParameters.team, skillNatureParameters.type, skillNatureParameters.index, ball.ballCondition.GetSpeedModifier(), ball.ballCondition.GetDamageModifier());
			ballModifierData.launchApplyFrameDelay = ball.ballControllerParameters.launchApplyFrameDelay;
			ballModifierData.confirmationDelayFrames = 10;
			ballModifierData.position = ball.myTransform.position;
			ballModifierData.velocity = ball.myRigidbody.velocity;
			ballModifierData.direction = ball.myRigidbody.velocity.normalized;
			ballModifierData.decreasingAngle = ball.GetDecreasingAngle();
			ballModifierData.currentAngleMove = ball.ballBaseParameters.currentAngleMove;
			ballController = ball;
			id ++;
			// Keyed by the new id so the matching exit can remove it.
			ballModifierData.AddSpeedIncrement (-appliedSlow, id);
		} else if (!testRunner.currentTest.Name.Contains("Late")) {
			SlowObject slowObject = null;
			CheckNatureInteractions(other, out slowObject);
			// A second entry for an already recorded GameObject is ignored.
			if (slowObject != null && Exist(slowObject.GetGameObject()) == null)
			{
				slowedObjects.Add(slowObject);
			}
		}
	}
	
	public override void OnTriggerExit(Collider other)
	{
		if (testRunner.currentTest.Name.Contains("Late")) {
			firstIn = true;
			retardedFrames = 9;
			BallController ball = other.gameObject.GetComponent<BallController> ();
			SkillsNature nature = other.gameObject.GetComponent<SkillsNature> ();
			if (nature == null){
				nature = other.gameObject.GetComponentInParent<SkillsNature>();
			}
			// On exit, type, index and speed modifier come from the entering object's own
			// SkillsNature, and the increment added under id is removed.
			ballModifierData =  new ModifierData(skillNatureParameters.player, skillNatureParameters.team, nature.skillNatureParameters.type, nature.skillNatureParameters.index, nature.GetSpeedModifier(), null);
			ballModifierData.direction = ball.myRigidbody.velocity.normalized;
			ballModifierData.position = ball.myRigidbody.position;
			ballModifierData.velocity = ball.myRigidbody.velocity;
			ballModifierData.confirmationDelayFrames = 10;
			ballModifierData.launchApplyFrameDelay = ball.ballControllerParameters.launchApplyFrameDelay;
			ballModifierData.RemoveSpeedIncrement (id);
			ballModifierData.index = skillNatureParameters.index;
			ballModifierData.skillType = skillNatureParameters.type;
			ballController = ball;
			// Remote values are first set to the ball's own delay. Tests named Before or After
			// then overwrite them, so a delay of 5 becomes 7 or 3.
			ballController.SetRemoteValues (ballModifierData.launchApplyFrameDelay,0,false);
			if(testRunner.currentTest.Name.Contains("Before")){
				ballController.SetRemoteValues (ballController.ballControllerParameters.launchApplyFrameDelay + 2,0,true);
			}else if(testRunner.currentTest.Name.Contains("After")){
				ballController.SetRemoteValues (ballController.ballControllerParameters.launchApplyFrameDelay - 2,0,true);
			}
		} else {
			// Only objects recorded on entry get their modifier disabled.
			SlowObject slowObject = Exist (other.gameObject);
			if (slowObject != null) {
				SkillsNature nature = slowObject.GetSkillNature ();
				ModifierData data = new ModifierData(skillNatureParameters.player, skillNatureParameters.team, skillNatureParameters.type, slowObject.GetSkillNature ().skillNatureParameters.index, nature.GetSpeedModifier(), null);
				data.direction = nature.myRigidbody.velocity.normalized;
				data.position = nature.myRigidbody.position;
				slowObject.GetSkillNature().DisableSpeedModifier(slowObject.GetId(), data);
			}
		}
	}
	
	/// <summary>
	/// Returns the slowed object registered for the given GameObject, if any.
	/// </summary>
	/// <returns>The slowed object, or null.</returns>
	/// <param name="GO">GameObject</param>
	private SlowObject Exist(GameObject GO)
	{
		// Linear search comparing by GameObject reference.
		for (int i = 0; i < slowedObjects.Count; i++) 
		{
			if(slowedObjects[i].GetGameObject() == GO)
				return slowedObjects[i];
		}
		return null;
	}
}

/*
 * Runs a goal barrier that fades its walls in or out and then turns its trigger collider on or
 * off. Initialize stores the match, sets the team and player parameters and starts activation.
 * While the barrier is active, a hero body entering it has its velocity zeroed and gets a left or
 * right block flag from its x position. Each such collider is kept in a list so that deactivation
 * can call OnTriggerExit on it and clear the flags. Colliders on other layers go to the base
 * class's CheckNatureInteractions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockingGoal : SkillsNature {

	[SerializeField]
    private FadeMaterialValue[] walls; // Lista das paredes que compõem o bloqueio do gol   

    private BoxCollider blockCollider;
	private int goalNumber;

	private List<Collider> listHeroBodyCollider;

	Coroutine blockingGoalRoutine;

	void Awake() {
		blockCollider = GetComponent<BoxCollider>();
		listHeroBodyCollider = new List<Collider>();
	}
	
	public void Initialize (int goalNumber, Match match) {
		this.match = match;
        skillNatureParameters.team = -1;
        skillNatureParameters.player = -3;
		this.goalNumber = goalNumber;
		ActivateBlockingGoal(true);
    }

	public override void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer("PlayerBody")) {
            HeroMovement moveController = other.transform.parent.GetComponent<HeroMovement> ();
			if (moveController != null) {
				moveController.myRigidbody.velocity = Vector3.zero;

				listHeroBodyCollider.Add(other);
				// The side comes from the hero's world x. A hero at exactly x = 0 gets blockLeft.
				if (other.transform.position.x > 0.0f) {
					moveController.blockRight = true;
				} else {
					moveController.blockLeft = true;
				}
			}
        }
		else {
			CheckNatureInteractions(other);
		}
    }

	public override void OnTriggerExit (Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer("PlayerBody")) {
            HeroMovement moveController = null;
			moveController = other.transform.parent.GetComponent<HeroMovement> ();
			if (moveController != null) {
				listHeroBodyCollider.Remove(other);
				// Both flags are cleared whichever one was set on entry.
				moveController.blockRight = false;
				moveController.blockLeft = false;
			}
		}
    }

	public override void OnTriggerStay (Collider other) {
		HeroCharacter character = null;
		if (other.transform.parent != null) {
			character = other.transform.parent.GetComponent<HeroCharacter> ();
		}
		if (character != null) {
			HeroMovement movement = character.GetComponent<HeroMovement>();
			bool isReceding = movement.IsReceding ();
			// A hero moving back out of the barrier is stopped while it stays inside the trigger.
			if (isReceding) {
				character.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				return;
			}
		}
    }

    public void ActivateBlockingGoal(bool active) {
		// A call to deactivate a barrier that is already off, with no fade running, does nothing,
		// so the walls are not faded again.
		if (!active && !blockCollider.enabled && blockingGoalRoutine == null) {
			return;
		}
		// Stopping the running fade means the latest call decides the final collider state.
		// Without this, an older routine could finish later and restore the previous state.
		if (blockingGoalRoutine != null) {
			StopCoroutine (blockingGoalRoutine);
		}
		blockingGoalRoutine = StartCoroutine (EnableBlockingGoal(active));
    }

    IEnumerator EnableBlockingGoal(bool active) {
		for (int i = 0; i < walls.Length; i++) {
			walls[i].SetFade(active, false);
		}
		// Turning the barrier on waits 0.3 real seconds and turning it off waits 0.8, so the walls
		// can fade before the collider changes.
		float activeTime = active ? .3f : .8f;
		yield return SyncClock.Instance.WaitForRealSeconds (activeTime);

		blockCollider.enabled = active;
		if (!active) {
			// Heroes still inside are released here, so their block flags do not stay set after
			// the barrier goes away.
			CallExitCollider ();
		}
		blockingGoalRoutine = null;
    }

	void CallExitCollider() {
		// Each pass takes the first entry off the list before calling OnTriggerExit on it.
		while (listHeroBodyCollider.Count > 0) {
			Collider body = listHeroBodyCollider [0];
			listHeroBodyCollider.RemoveAt (0);
			// OnTriggerExit's own Remove then finds nothing, because the entry was already taken
			// off. The loop still ends when a body has no HeroMovement.
			if (body != null) {
				OnTriggerExit (body);
			}
		}
    }

	public bool isBlocking() {
		return blockCollider.enabled;
	}

	protected override bool CanReflectSameTeamBalls ()
	{
		return true;
	}
}

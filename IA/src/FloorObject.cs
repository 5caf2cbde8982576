/*
 * Runs a pooled floor hazard that slows heroes standing in it. Initialize enables the collider,
 * hides the visual and starts two coroutines. ActiveVisual shows the visual after any sync delay
 * frames and plays a sound. DestroyTime waits the configured duration, removes the remaining
 * slows, disables the collider, stops the explosion and despawns the object. Each slowed hero's
 * HeroCondition and slow id sit in matching slots of two arrays, and the hashtable records which
 * slows are still active.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;

public class FloorObject : MonoBehaviour {

	public ParticleSystem explosion;
	public MeshCollider explosionCollider;
	public GameObject visualFloorObject;

	private SpawnPool spawnPool;

	Hashtable hashPlayers;
	private HeroCondition[] heroConditionPlayer;
	private int[] idSlowPlayer;

	private Transform myTransform;

	private Arena2Settings settings;

	void Awake() {
		myTransform = transform;
	}

	void Start () {
		// The slot arrays are sized once from the match's team lengths.
		heroConditionPlayer = new HeroCondition[Match.Instance.team2.Length];
		idSlowPlayer = new int[Match.Instance.team1.Length];
	}

    public void Initialize(Arena2Settings settings, SpawnPool spawnPool) {
		this.settings = settings;
        explosionCollider.enabled = true;
        explosion.Clear ();
        this.spawnPool = spawnPool;
        visualFloorObject.SetActive(false);
		StartCoroutine (ActiveVisual ());
		StartCoroutine (DestroyTime());

		hashPlayers = new Hashtable ();
    }

	IEnumerator ActiveVisual() {
		if (SyncClock.Instance.GetDelayFrames () > 0) {
			yield return SyncClock.Instance.WaitForDelayFrames ();
		}
		visualFloorObject.SetActive (true);
		SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.VolcanoMeteorZone, myTransform.position);
	}
	private void OnTriggerEnter(Collider other) {
        HeroCondition condition = other.transform.parent.GetComponent<HeroCondition>();
		if (condition != null) {
			// The hero takes the first empty slot. If no slot is free, it is not slowed.
			for (int i = 0; i < idSlowPlayer.Length; i++) {
                if (heroConditionPlayer[i] == null) {
                    heroConditionPlayer[i] = condition;
					// The slow is given 9999 as its duration and ends only through DisableSlowID.
					idSlowPlayer[i] = heroConditionPlayer [i].StateManager.EnableSlow (false, false, settings.floorObjectSlowCoef, 9999f, true).id;

                    hashPlayers.Add(heroConditionPlayer[i], idSlowPlayer [i]);
					break;
                }
            }
        }
    }

	private void OnTriggerExit(Collider other) {
		for (int i = 0; i < idSlowPlayer.Length; i++) {
			if (other.transform.parent.GetComponent<HeroCondition> () == heroConditionPlayer [i]) {
				DisableSlowID (idSlowPlayer [i]);
				break;
			}
        }
    }

    IEnumerator DestroyTime() {
		yield return SyncClock.Instance.WaitForRealSeconds(settings.floorObjectDuration);

		for (int i = 0; i < idSlowPlayer.Length; i++) {
			// Only slows still in the hashtable are disabled, so heroes who already left are
			// skipped.
			if (hashPlayers.ContainsValue(idSlowPlayer[i])) {
				DisableSlowID (idSlowPlayer [i]);
            }
        }

		explosionCollider.enabled = false;
		if (SyncClock.Instance.GetDelayFrames () > 0) {
			yield return SyncClock.Instance.WaitForDelayFrames ();
		}
        explosion.Stop ();
		spawnPool.Despawn(transform, 2f);
    }

	/// <summary>
	/// Finds the first slot holding this id, disables that slow, removes the hero from the
	/// hashtable and clears the slot, then resets the id to 0.
	/// </summary>
	void DisableSlowID(int IDPlayer) {
		for (int i = 0; i < idSlowPlayer.Length; i++) {
			if (idSlowPlayer [i] == IDPlayer) {
				if (heroConditionPlayer [i] != null) {
					heroConditionPlayer [i].StateManager.Disable (StateData.Type.Slow, idSlowPlayer [i]);
					hashPlayers.Remove (heroConditionPlayer [i]);
					heroConditionPlayer [i] = null;
				}
				idSlowPlayer [i] = 0;
				break;
			}
		}
	}
}

using UnityEngine;
using FMODUnity;

/// <summary>
/// Pairs a Transform with an FMOD Studio event instance. Both are set in the constructor and
/// exposed through getters.
/// </summary>
class SoundManagerMovingSound
{
	Transform transform;
	FMOD.Studio.EventInstance eventIns;

	public SoundManagerMovingSound (Transform transform, FMOD.Studio.EventInstance eventIns) {
		this.transform = transform;
		this.eventIns = eventIns;
	}

	public Transform GetTransform() {
		return transform;
	}

	public FMOD.Studio.EventInstance GetEventInstance() {
		return eventIns;
	}
}

/*
 * Drives one capture zone. Initialize stores its references, disables the sphere trigger, sets
 * light and emission to zero and builds one reusable SkillData. Activate enables the trigger,
 * colours the shield, spawns the active effect and fades in. Deactivate first releases any capture
 * and then, only if an active effect exists, undoes those steps. When the local player's hero
 * enters or leaves the trigger, a ConfirmInteract or CancelInteract event is sent with the player
 * number and zone index. Capturing, Releasing and CapturedEffect only change the visuals.
 */
using UnityEngine;
using Photon;
using System.Collections;

public class CaptureController : Photon.MonoBehaviour {

    [SerializeField]
    private Light zoneLight;
    [SerializeField]
    private float lightIntensity;

    [SerializeField]
    private MeshRenderer shield;
	[SerializeField]
	private MeshRenderer mesh;
	[SerializeField]
	private Color activeColor;
	[SerializeField]
	private Color inactiveColor;

    private SphereCollider zoneCollider;

    private Color meshColor;
    private Color shieldColor;

	private float brightness;
    private Transform myTransform;
    private ParticleSystem activeEffect;
	private ParticleSystem capturingEffect;

	private int index;
	private int team;

    private bool capturing = false;

	private Arena2Settings settings;
	private Match2 match;
	private SoundManager soundManager;
	private MatchNetwork matchNetwork;
	private SkillData skillData;

	public void Initialize(int index, int team, Arena2Settings settings, Match2 match, SoundManager soundManager, MatchNetwork matchNetwork) {
		this.index = index;
		this.team = team;
		this.matchNetwork = matchNetwork;
        this.soundManager = soundManager;
		this.match = match;
		this.settings = settings;
        zoneCollider = GetComponent<SphereCollider>();
        zoneCollider.enabled = false;

		this.brightness = 0;

		myTransform = this.transform;
		this.zoneLight.intensity = 0;
        // The base emission colour is read once, before it is overwritten, because every later
        // emission value is this colour scaled by brightness.
        this.meshColor = mesh.material.GetColor("_EmissionColor");

		mesh.material.SetColor ("_EmissionColor", ChangeBrightnessColor(meshColor, brightness));

		// This single SkillData is reused, and each send overwrites its event type, owner and
		// index.
		skillData = new SkillData(SkillData.SkillType.Arena, SkillData.EventType.StartSkill);
    }

	private void OnTriggerEnter(Collider other) {
		HeroCharacter heroCharacter = other.transform.parent.GetComponent<HeroCharacter> ();
		if (heroCharacter == null) {
			return;
		}
		// Only the local player's hero sends events, so each client reports just its own hero.
		if (heroCharacter.heroNetwork.isLocalPlayer) {
			SendCaptureEvent (SkillData.EventType.ConfirmInteract, heroCharacter);
		}
    }

	private void OnTriggerExit(Collider other) {
		HeroCharacter heroCharacter = other.transform.parent.GetComponent<HeroCharacter> ();
		if (heroCharacter == null) {
			return;
		}
		if (heroCharacter.heroNetwork.isLocalPlayer) {
			SendCaptureEvent (SkillData.EventType.CancelInteract, heroCharacter);
		}
    }

	private void SendCaptureEvent(SkillData.EventType type, HeroCharacter heroCharacter) {
		skillData.eventType = type;
		skillData.playerOwner = heroCharacter.GetPlayerNumber ();
		skillData.index = index;
		match.MatchNetwork.SendMatch2Event(skillData);
	}

    public void Activate() {
        zoneCollider.enabled = true;
        shield.material.SetColor("_Color", activeColor);
		activeEffect = SpawnActiveEffect();

		StartCoroutine (Fade(true));

        soundManager.PlayOneShotSound(SoundManager.SoundType.VolcanoActiveZone, myTransform.position);
    }

    public bool isEnabled() {
        return zoneCollider.enabled;
    }

	public bool isCapturing() {
		return this.capturing;
	}

    public void Deactivate() {
		Releasing();

		// A null active effect means Activate never ran, so there is nothing to undo.
		if (this.activeEffect != null) {
			this.activeEffect.Stop ();
			match.spawnPool.Despawn (this.activeEffect.transform, 2);
			zoneCollider.enabled = false;
			shield.material.SetColor ("_Color", inactiveColor);
			StartCoroutine (Fade (false));
		}
    }

	public void Capturing() {
		this.capturing = true;
        this.capturingEffect = SpawnCapturingEffect();
    }

	public void Releasing() {
		// Releasing a zone that is not being captured does nothing.
		if (this.capturing) {
			this.capturingEffect.Stop ();
			match.spawnPool.Despawn (this.capturingEffect.transform, 2);
			this.capturing = false;
		}
    }

	public void CapturedEffect() {
        this.SpawnCapturedEffect();
    }

	public bool IsFromTeam(int team) {
		// Team 0 counts as every team. A team-0 zone returns true for teams 1 and 2, while a
		// team-2 zone returns true only for 2.
		if (this.team == 0 || this.team == team) {
			return true;
		}
		return false;
	}

	private ParticleSystem SpawnActiveEffect() {
		// A zone owned by one team uses the Half prefabs, and a team-0 zone uses the Full ones.
		GameObject effectPrefab = (this.team != 0) ? settings.zoneEffectActiveHalf : settings.zoneEffectActiveFull;
		return match.spawnPool.Spawn (effectPrefab, myTransform.position, myTransform.rotation).GetComponent<ParticleSystem> ();
    }

	private ParticleSystem SpawnCapturingEffect() {
		GameObject effectPrefab = (this.team != 0) ? settings.zoneEffectCapturingHalf : settings.zoneEffectCapturingFull;
		return match.spawnPool.Spawn (effectPrefab, myTransform.position, myTransform.rotation).GetComponent<ParticleSystem>();
    }

	private void SpawnCapturedEffect() {
		GameObject effectPrefab = (this.team != 0) ? settings.zoneEffectCapturedHalf : settings.zoneEffectCapturedFull;
		Transform playerEffectTransform = match.spawnPool.Spawn (effectPrefab, myTransform.position, myTransform.rotation);
		// The captured effect despawns itself after 4 seconds, so nothing has to stop it.
		match.spawnPool.Despawn (playerEffectTransform, 4f);
    }

	/// <summary>
	/// shieldColor.a serves as the step counter and moves by 0.05 each frame, about 20 frames from
	/// 0 to 1. Brightness follows the same steps. The light moves by about 0.313 per frame and is
	/// clamped to lightIntensity when fading in, or to 0 when fading out.
	/// </summary>
	IEnumerator Fade(bool fadeIn) {
		if (fadeIn) {
			
			while (shieldColor.a < 1) {
				shieldColor.a += 0.05f;
				brightness += 0.05f;
				mesh.material.SetColor ("_EmissionColor", ChangeBrightnessColor (meshColor, brightness));
				this.zoneLight.intensity += 0.313f;
				if (this.zoneLight.intensity > lightIntensity) {
					this.zoneLight.intensity = lightIntensity;
				}
				yield return new WaitForEndOfFrame ();
			}
		} else {
			while (shieldColor.a > 0) {
				shieldColor.a -= 0.05f;
				brightness -= 0.05f;
				mesh.material.SetColor ("_EmissionColor", ChangeBrightnessColor (meshColor, brightness));
				zoneLight.intensity -= 0.3128f;
				if (zoneLight.intensity < 0) {
					zoneLight.intensity = 0;
				}
				yield return new WaitForEndOfFrame ();
			}
		}
	}

	/// <summary>
	/// Only RGB is scaled and alpha is kept. For example, brightness 0.5 turns (1, 0.4, 0) into
	/// (0.5, 0.2, 0).
	/// </summary>
	private Color ChangeBrightnessColor (Color color, float brightness) {
		color.r *= brightness;
		color.g *= brightness;
		color.b *= brightness;
		return color;
	}
}

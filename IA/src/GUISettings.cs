/*
 * Holds the tunable assets and numbers for match GUI effects: countdown particle prefabs and their
 * position, heal and damage prefabs with tween settings for HP bars, goal info prefabs and an
 * end-game title effect. LifeBarController reads the heal, damage, shake, scale and glow values
 * from it.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class GUISettings : ScriptableObject 
{
    
	public const string guiSettingsFile = "GUISettings";
    
	[Header("CountDown")]
    [Tooltip("Prefab del 1 de la cuenta atras")]
	public ParticleSystem countDown1Prefab;
    [Tooltip("Prefab del 2 de la cuenta atras")]
	public ParticleSystem countDown2Prefab;
    [Tooltip("Prefab del 3 de la cuenta atras")]
	public ParticleSystem countDown3Prefab;
    [Tooltip("Prefab del Redemption de la cuenta atras")]
    public ParticleSystem countDownRedemptionPrefab;
	public Vector3 countDownPosition;
	
	
    [Header("TOP HUD")]
    [Tooltip("Prefab del efecto al añadir vida a las barras de HP")]
    public GameObject GUIHeal;
    [Tooltip("Prefab del efecto al restar vida a las barras de HP")]
    public GameObject GUIDamage;
    /// <summary>
    /// These six values go, in this order, to DOShakePosition in LifeBarController.DamageEffect as
    /// duration, strength, vibrato, randomness, snapping and fade-out.
    /// </summary>
    public float shakeDuration;
    public float shakeStrength;
    public int shakeVibration;
    public float shakeRandom;
    public bool shakeSnap;
    public bool shakeFadeOut;
    /// <summary>
    /// Target of the first heal scale tween. The bar then tweens back to its starting scale over
    /// healScaleDuration again, so one pulse lasts twice healScaleDuration.
    /// </summary>
    public Vector3 healScale;
    public float healScaleDuration;
    /// <summary>
    /// Used by each of the two glow colour stages, so one glow lasts twice this value.
    /// </summary>
    public float glowDuration;
    [Tooltip("Prefab del GoalInfoLeft")]
    public GameObject goalInfoLeftPrefab;
    [Tooltip("Prefab del GoalInfoRight")]
    public GameObject goalInfoRightPrefab;

    [Header("END GAME")]
    [Tooltip("Prefab de las partículas que aparecen tras las letras del Team redemeed")]
    public GameObject winnerTitleEffect;

}

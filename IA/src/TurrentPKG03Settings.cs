/*
 * Holds inspector-set values for the Turret PK-G03 skill: prefabs, spawn positions for
 * one-versus-one and two-versus-two, duration, damage and speed bonuses, and fields for two
 * talents.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class TurrentPKG03Settings {

	[Header("Turret PK-G03 Properties")]
    [Tooltip("Referencia del prefab de la habilidad Turret PK-G03.")]
    public GameObject turretPrefab;

    [Tooltip("Referencia externa al efecto de partículas de la bola.")]
    public GameObject effectPrefab;

    [Tooltip("Referencia externa al efecto de rayo que va desde la boca del cañón hasta la bola.")]
    public GameObject shotPrefab;

    [Tooltip("Turret PK-G03 spawn position 1vs1")]
    public Vector3 turretPositionSingle;

    [Tooltip("Turret PK-G03 spawn position 2vs2")]
    public Vector3 turretPositionDoble;

    [Range(1,30)]
    [Tooltip("Duración de la habilidad")]
    public float duration;

    /// <summary>
    /// On the tooltip's scale, 0 leaves damage unchanged and 1 doubles it, so the Range maximum of
    /// 2 allows up to three times the damage.
    /// </summary>
    [Range(0,2)]
    [Tooltip("Indica el incremento de daño que aplica. 0 es el mismo daño y 1 el doble.")]
    public float damageBonification;

    /// <summary>
    /// Uses the same scale as the damage bonus: 0.5 makes the ball one and a half times as fast.
    /// </summary>
    [Tooltip("Indica la velocidad que le incrementa a la bola. 0 es la misma velocidad y 1 el doble.")]
    [Range(0,2)]
    public float speedBonification;

    [Header("Turret PK-G03 Talent 1")]

    [Tooltip("Referencia efecto de partículas de la bola cuando frena por talento.")]
    public GameObject effectSlowPrefab;

    [Tooltip("Referencia externa al efecto de rayo que va desde la boca del cañón hasta la bola.")]
    public GameObject shotSlowPrefab;

    /// <summary>
    /// Restricted to values from -1 to 0; per the tooltip, negative values reduce criticals, with
    /// -0.5 giving a 50 percent reduction.
    /// </summary>
    [Range(-1,0)]
    [Tooltip("Indica la reducción de critico si se posee el talento, 0 anula los criticos, x < 0 los reduce (-0.5 reduce un 50%).")]
    public float criticalReduction;    

    /// <summary>
    /// Capped between 0 and 0.1 in the inspector.
    /// </summary>
    [Range(0, 0.1f)]
    [Tooltip("Porcentaje de reduccion del efecto")]
    [Header("Turret PK-G03 Talent 2")]
    public float t2PercentageReduction;

    [Tooltip("Duración extra con el talento")]
    public float extraDuration;    
}

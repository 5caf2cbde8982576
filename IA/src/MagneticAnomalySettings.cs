/*
 * Holds inspector-set values for the magnetic anomaly skill: the base prefab, cast time, duration,
 * concurrent count and slow coefficient, and separate prefabs and coefficients for the two talent
 * builds. MagneticAnomalyManager reads the prefab, cast time, duration and count; the whole object
 * is also passed to each spawned anomaly.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class MagneticAnomalySettings {

	[Header("Magnetic Anomaly Properties")]
	[Tooltip("Referencia del prefab de la habilidad Magnetic Anomaly.")]
    public GameObject anomalyPrefab;

    [Tooltip("Duración del casteo")]
    public float castTime;

    /// <summary>
    /// Range only limits the inspector slider, so the duration is kept between 5 and 30.
    /// </summary>
    [Range(5, 30)]
    [Tooltip("Duración del Magnetic Anomaly.")]
    public float duration;    

    /// <summary>
    /// Read by MagneticAnomalyManager.NumberControllersLimit as the cap on simultaneous anomalies.
    /// </summary>
    [Tooltip("Numero Magnetic Anomaly a la vez.")]
    public int maxMagneticAnomalyNumber;

    /// <summary>
    /// Kept strictly between 0 and 1 in the inspector, so the value is never zero or a full
    /// coefficient.
    /// </summary>
    [Range(0.01f, 0.99f)]
    [Tooltip("Coeficiente de realentizacion del Magnetic Anomaly.")]
    public float slowsCoef;

    [Header("Magnetic Anomaly Talent 1")]
    [Tooltip("Referencia del prefab de la habilidad Magnetic Anomaly.")]
    public GameObject build1Prefab;

    /// <summary>
    /// A LayerMask field, so several layers can be selected together.
    /// </summary>
    [Tooltip("Layer del jugador con la que colisiona el Magnetic para el talento 1.")]
    public LayerMask playerLayer;
   
    [Tooltip("Coeficiente de daño del talento 1 defensivo.")]
    public float empowerCoef1DefensiveTalent;

    [Tooltip("Coeficiente de incremento de velocidads del talento 1 defensivo.")]
    public float speedCoefDefensiveTalent;

    [Header("Magnetic Anomaly Talent 2")]
    [Tooltip("Referencia del prefab de la habilidad Magnetic Anomaly.")]
    public GameObject build2Prefab;

    /// <summary>
    /// Limited to the same 0.01 to 0.99 range as slowsCoef.
    /// </summary>
    [Range(0.01f, 0.99f)]
    [Tooltip("Coeficiente de increment en slow si se posee el talento 2.")]
    public float build2BallSlowIncrement;

}

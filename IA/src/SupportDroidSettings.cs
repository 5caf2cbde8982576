/*
 * Holds inspector-set values for the support droid. SupportDroidManager reads the prefab, maximum
 * count and duration, and SupportDroidController reads the trail, shot, explosion, wall shield and
 * talent scale fields.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class SupportDroidSettings {

    [Header("Support Droid Properties")]
    [Tooltip("Referencia externa del prefab del support droid.")]
    public GameObject droidPrefab;

    [Tooltip("Referencia del prefab del trail de la bola cuando dispara el support droid.")]
    public Transform supportDroidTrail;

    [Tooltip("Referencia al prefab del efecto del disparo que utiliza el cañón")]
    public GameObject cannonShot;

    [Tooltip("Referencia prefab de explosión del cañón cuando es destruido")]
    public GameObject explosionEffect;

    /// <summary>
    /// Limits the count read by SupportDroidManager.NumberControllersLimit to between 1 and 5.
    /// </summary>
    [Range(1,5)]
    [Tooltip("Número máximo de support droids que pueden estar a la vez.")]
    public int supportDroidMaxNumber;

    [Tooltip("Duración del support droid contando los 0.8 segundos que tarda en activarse.")]
    [Range(5,30)]
    public float droidDuration;	

    [Header("Support Droid Talent 1")]
    [Tooltip("Prefab del escudo en forma de pared")]
    public GameObject reflectShield;

    [Header("Support Droid Talent 2")]
    [Tooltip("Escala de la mano con el talento de la build 2 activo.")]
    public float scaleWithTalent;

    /// <summary>
    /// Multiplies only the ball collider's scale under the same talent.
    /// </summary>
    [Tooltip("Escala el tamaño del collider.")]
    public float scaleColliderByTalent;
}

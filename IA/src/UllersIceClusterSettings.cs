/*
 * Serializable values for Uller's ice cluster: controller prefab, cast time, duration and bolt
 * rate. It also holds a silence chance and duration for talent 1 and a stun time plus arrow count
 * for talent 2.
 */
using UnityEngine;

[System.Serializable]
public class UllersIceClusterSettings {

	[Tooltip("Referencia externa del prefab de la habilidad")]
	[Header("Ullers's Ice Cluster Properties")]
	public GameObject prefabController;

	[Tooltip("Duración del casteo")]
	[Range(0f,2f)]
	public float castTime;

	[Tooltip("Duración de la habilidad")]
	[Range(2f,20f)]
	public float duration;

	/// <summary>
	/// Rate is seconds between bolts, not bolts per second: 0.5 means two a second.
	/// </summary>
	[Tooltip("Frecuencia de lanzamiento (saeta cada rate segundos)")]
	[Range(0.3f,5f)]
	public float rate;

	[Header("Ullers's Ice Cluster Talent 1")]
	[Tooltip("Posibilidad de silenciar de cada flecha si se posee el talento 1")]
	[Range(0f,1f)]
	public float silenceChanceTB1;

	[Tooltip("Duracion del silencio una vez aplicado si se posee el talento 1")]
	[Range(0.1f,5f)]
	public float silenceDurationTB1;

	[Header("Ullers's Ice Cluster Talent 2")]
	[Tooltip("Tiempo de stun al colisionar si se posee el talento 2")]
	[Range(0f,10f)]
	public float stunTimeTB2;

	[Tooltip("cada cuantas flechas una estunea  si se posee el talento 2")]
	[Range(1,10)]
	public int countToStunTB2;
}

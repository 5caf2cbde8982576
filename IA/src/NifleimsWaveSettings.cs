/*
 * Serializable values for Nifleim's wave: cast and controller prefabs, skill and cast durations,
 * and the ball speed-up and slow-down factors. It also holds the lance spawn period for talent 1
 * and the enemy slow for talent 2.
 */
using UnityEngine;

[System.Serializable]
public class NifleimsWaveSettings {

	[Header("Nifleim's Wave Properties")]
	[Tooltip("Referencia del prefab del casteo de Nifleim's wave.")]
	public GameObject castPrefab;

	[Tooltip("Referencia del prefab del controlador de Nifleim's wave.")]
	public GameObject controllerPrefab;

	[Tooltip("Duración de la hablidad.")]
	[Range(2f,30f)]
	public float duration;

	[Tooltip("Duración del casteo. Modificar este valor requiere de ajustar gráficamente")]
	[Range(0f,2f)]
	public float castTime;

	/// <summary>
	/// Both ball speed factors use 1 as 100%, so 0.5 means half and the 0-3 range allows up to
	/// 300%.
	/// </summary>
	[Tooltip("Velocidad de aceleración que se le aplica a la bola.\n 1 es el 100%")]
	[Range(0f,3f)]
	public float ballSpeedIncrement;

	[Tooltip("Velocidad de ralentización que se le aplica a la bola.\n 1 es el 100%")]
	[Range(0f,3f)]
	public float ballSpeedReduction;

	[Header("Nifleim's Wave Talent 1")]
	[Tooltip("cada cuanto tiempo se generará una lanza en caso de tener el talento")]
	[Range(0f,20f)]
	public float lancesFrequencyTB1;

	[Header("Nifleim's Wave Talent 2")]
	[Tooltip("Velocidad de ralentización que se aplica al enemigo.\n 1 es el 100%")]
	[Range(0f,1f)]
	public float enemySpeedModifierTB2;
}

/*
 * Serializable values for the Northern curse: cast, controller, ball-effect and hand-effect
 * prefabs, cast time, duration, and the Frost stacks applied with talent 1. YlwaController passes
 * the whole YlwaSettings, not just this block, to NorthernCurseManager.
 */
using UnityEngine;

[System.Serializable]
public class NorthernCurseSettings {

	[Header("Northern Curse Properties")]
	[Tooltip("Referencia del efecto de casteo de la habilidad")]
	public GameObject castPrefab;

	[Tooltip("Referencia del controlador de la habilidad")]
	public GameObject prefabController;

	[Tooltip("Referencia al efecto de partículas de la bola.")]
	public GameObject ballEffectPrefab;

	[Tooltip("Referencia al efecto de partículas de la mano que estará presente en la duración de la habilidad")]
	public GameObject handEffectPrefab;

	[Tooltip("Duración del casteo")]
	[Range(0f,2f)]
	public float castTime;

	[Tooltip("Duración de la habilidad")]
	[Range(2f,30f)]
	public float duration;

	[Header("Northern Curse Talent 1")]
	[Tooltip("Stacks de frost que aplica si se posee talento")]
	[Range(1,3)]
	public int stacksTB1;
}

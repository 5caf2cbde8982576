/*
 * Serializable Frost values shared by Ylwa's skills: how long the slow lasts, its fractional speed
 * cut, how many stacks lead to a root, and how long that root lasts; YlwaSettings stores it as
 * frostSettings.
 */
using UnityEngine;

[System.Serializable]
public class FrostSettings {
	
	[Header("Share Frost Properties")]
	[Tooltip("Duración de slow cuando un PJ coge el balón con escarcha o le da una flecha de hielo (Frost)")]
	[Range(0f,5f)]
	public float slowCurseDuration;
	[Tooltip("% de reducción de velocidad cuando un PJ coge el balón con escarcha o le da una flecha de hielo (Frost)")]
	[Range(0f,1f)]
	public float slowCurseSpeedReduction;	
	[Tooltip("Número de stacks para ser rooteado con el Frost")]
	[Range(1,7)]
	public int rootCurseMaxStacks;
	[Tooltip("Tiempo de rooteo en caso de que se acumulen northermCurseMaxStacks (Frost)")]
	[Range(0f,5f)]
	public float rootCurseDuration;
}

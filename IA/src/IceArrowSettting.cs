/*
 * Serializable ice arrow values: the projectile prefab and its speed, limited to 5-30 in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class IceArrowSettting {

	[Header("Share Ice Arrows Properties")]
	[Tooltip("Referencia el prefab de la flecha de hielo que se lanza")]
	public GameObject arrowPrefab;
	[Tooltip("Velocidad de las saetas")]
	[Range(5,30)]
	public float arrowSpeed;

}

/*
 * Serializable block of inspector values for the Fenrir swipe skill. It holds the controller
 * prefab and the left, right and lock-on particle references, plus the travel and swipe timings.
 * Four on/off flags choose which attributes are stolen, and each has a Vector2 amount range. It
 * also sets how long the steal lasts, whether it can be removed, and two talent values.
 * YlwaController hands the instance stored in YlwaSettings.fenrirSwipeSettings to
 * FenrirSwipeManager.
 */
using UnityEngine;

[System.Serializable]
public class FenrirSwipeSettings {

	[Header("Fenrir Swipe Properties")]
	[Tooltip("Referencia del controlador de la habilidad")]
	public GameObject prefabController;
	[Tooltip("Referencia externa de la particula del zarpazo cuando está a la izquierda")]
	public GameObject swipeLeft;
	[Tooltip("Referencia externa de la particula del zarpazo cuando está a la derecha")]
	public GameObject swipeRight;
	[Tooltip("Referencia a la partícula que aparece cuando se lockea un objetivo")]
	public GameObject swipeCastEffect;

	/// <summary>
	/// The Range attributes here and below only limit the inspector slider; a value assigned from
	/// code is not clamped.
	/// </summary>
	[Tooltip("Tiempo de ida y vuelta desde la posición original hasta llegar al enemigo.")]
	[Range(0.1f,1f)]
	public float travelTime;

	[Tooltip("Tiempo que dura el zarpazo.")]
	[Range(0.1f,1f)]
	public float swipeTime;

	[Tooltip("Indica si le roba del atributo fuerza.")]
	public bool stealStrength;

	[Tooltip("Indica si le roba del atributo agilidad.")]
	public bool stealAgility;

	[Tooltip("Indica si le roba del atributo intelecto.")]
	public bool stealIntellect;

	[Tooltip("Indica si le roba del atributo aguante.")]
	public bool stealEndurance;

	/// <summary>
	/// Each stealX flag above is paired by name with one of these ranges, whose x and y hold the
	/// two bounds.
	/// </summary>
	[Tooltip("Indica la cantidad de fuerza que le roba de forma aleatoria entre dos parámetros.\nSi el valor es el mismo siempre roba esa cantidad.\nSi se ponen decimales redondeará.")]
	public Vector2 randomStoleStrength;

	[Tooltip("Indica la cantidad de agilidad que le roba de forma aleatoria entre dos parámetros.\nSi el valor es el mismo siempre roba esa cantidad.\nSi se ponen decimales redondeará.")]
	public Vector2 randomStoleAgility;

	[Tooltip("Indica la cantidad de intelecto que le roba de forma aleatoria entre dos parámetros.\nSi el valor es el mismo siempre roba esa cantidad.\nSi se ponen decimales redondeará.")]
	public Vector2 randomStoleIntellect;

	[Tooltip("Indica la cantidad de aguante que le roba de forma aleatoria entre dos parámetros.\nSi el valor es el mismo siempre roba esa cantidad.\nSi se ponen decimales redondeará.")]
	public Vector2 randomStoleEndurance;

	[Tooltip("Duración del robo de atributos.")]
	[Range(2f,30f)]
	public float stoleDuration;

	[Tooltip("Indica si se puede eliminar el estado.")]
	public bool stoleRemovable;

	/// <summary>
	/// The Header only groups the inspector; talent values live in the same serialized object as
	/// the base skill values.
	/// </summary>
	[Header("Fenrir Swipe Talent 1")]
	[Tooltip("Duración de la confusión con talento 1")]
	[Range(0f,10f)]
	public float talentConfusionDuration;

	[Header("Fenrir Swipe Talent 2")]
	[Tooltip("Por Cuanto incrementa el robo de stats con talento 2")]
	[Range(0f,5f)]
	public float talentIncrementCoeficent;
}

/*
 * Holds, as a ScriptableObject asset, the tuning data for a capture-zone event. It carries effect
 * prefabs for the central and lateral zones in their active, capturing and captured states, and
 * point and timing values for the capture. It also carries prefabs and motion values for a falling
 * object and the slowing floor zone it leaves, the bounds for the interval between automatic
 * events, and GUI prefabs. The class has no logic of its own: other code reads these public
 * fields, and a constant string gives the asset's file name.
 */
using UnityEngine;

[System.Serializable]
public class Arena2Settings : ScriptableObject
{
    /*------Zone Effects-----*/
    [Header("Capture Zones")]
    [Tooltip("Prefab del efecto de la zona central cuando se activa para su captura")]
    public GameObject zoneEffectActiveFull;
    [Tooltip("Prefab del efecto de las zona laterales cuando se activa para su captura")]
    public GameObject zoneEffectActiveHalf;
    [Tooltip("Prefab del efecto de la zona central cuando se está capturando")]
    public GameObject zoneEffectCapturingFull;
    [Tooltip("Prefab del efecto de las zona laterales cuando se está capturando")]
    public GameObject zoneEffectCapturingHalf;
    [Tooltip("Prefab del efecto de la zona central cuando se ha capturado el evento completamente")]
    public GameObject zoneEffectCapturedFull;
    [Tooltip("Prefab del efecto de las zona laterales cuando se ha capturado el evento completamente")]
    public GameObject zoneEffectCapturedHalf;
    [Tooltip("Puntos necesarios para ganar el evento")]
    public float pointsForCapture;
    [Tooltip("Puntos por segundo que se ganan")]
    public float speedPoints;
    [Tooltip("Duración de las zonas")]
    public float zonesDuration;
    [Tooltip("Tiempo de reactivación una vez se gana el evento")]
    public float timeToReactivate;
    /// <summary>
    /// Range holds this to 1-50 only when it is edited in the inspector; a value assigned from code
    /// is not clamped.
    /// </summary>
    [Range(1, 50), Tooltip("Tiempo de duración del evento tras capturar las zonas. Es la duración de la rain y las blocking goal")]
    public float eventDuration;

    /*-----Event Objects-----*/
    [Header("Rain Object"), Tooltip("Prefab del meteorito que cae")]
    public GameObject rainObject;
    [Tooltip("Marca que deja el meterorito al caer para indicar el punto de impacto")]
    public GameObject rainObjectMark;
    [Tooltip("Distancia de separación del punto de caída del RainObject con respecto a cualquier zona de captura")]
    public float rainObjectdistanceToCaptureZones;
    [Tooltip("Altura desde la que cae el Rain Object")]
    public float rainObjectHeight;
    [Tooltip("Velocidad de caída del Rain Object")]
    public float rainObjectfallVelocity;

    [Header("Floor Object"), Tooltip("Prefab de la zona que ralentiza cuando el meteoro impacta en el suelo")]
    public GameObject floorObject;
    [Tooltip("Duración del FloorObject")]
    public float floorObjectDuration;
    [Tooltip("Coeficiente de ralentización aplicado por el Floor Object")]
    public float floorObjectSlowCoef;

    /// <summary>
    /// The inspector holds each of the two bounds to 0.1-5 on its own, with no link between them.
    /// </summary>
    [Header("Reactivation Event Parameters"), Range(0.1f, 5), Tooltip("Rango de activación entre cada evento automático")]
    public float minRangeEventObject;
    [Range(0.1f, 5), Tooltip("Rango de activación entre cada evento automático")]
    public float maxRangeEventObject;

    [Header("GUI Elements"), Tooltip("Prefab de gui para puntos de captura")]
    public GameObject capturePointsTeam1;
    [Tooltip("Prefab de gui para puntos de captura")]
    public GameObject capturePointsTeam2;
    [Tooltip("Prefab del texto que muestra el multiplicador actual")]
    public GameObject multiplierTxtPrefab;

    /// <summary>
    /// Being const, this is a compile-time value shared by every asset rather than a serialized
    /// field, so it cannot be changed per asset in the inspector.
    /// </summary>
    public const string arena2SettingsFile = "Arena2Settings";
}

/*
 * Serialized configuration for Korban, stored as a ScriptableObject asset that is loaded from
 * Resources by its gameSettingsFile path. The root holds the shared hero init settings plus one
 * nested section per skill. The nested classes are plain serializable types, so they appear inline
 * in the asset's inspector with their Header, Tooltip and Range attributes. The explicit
 * IHeroSettings property maps the interface's initSettings onto the public field, so code holding
 * the interface and code holding KorbanSettings read and write the same value.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using HeroSkills;

[System.Serializable]
public class KorbanSettings : ScriptableObject, IHeroSettings
{
    /// <summary>
    /// The path is relative to a Resources folder and has no file extension, as Resources.Load
    /// expects.
    /// </summary>
    public const string gameSettingsFile = "Hero/KorbanSettings";

    public InitHeroSettings initSettings;

    public ApoloArrowSettings apoloArrowSettings;
    public ZeusStormSettings zeusStormSettings;
    public HephaestusShieldSettings hephaestusShieldSettings;
    public AthenaHandSettings athenaHandSettings;
    public KorbanSpecialTalentSettings specialTalentsSettings;

    /// <summary>
    /// This explicit implementation is reachable only through an IHeroSettings reference, and both
    /// get and set go to the field above.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings
    {
        get { return initSettings; }
        set { initSettings = value; }
    }
}

[System.Serializable]
public class ApoloArrowSettings
{

    [Header("Apolo Arrow Properties"), Tooltip("Referencia del prefab del arco.")]
    public GameObject bowPrefab;
    [Tooltip("Referencia del prefab de la explosión del arco.")]
    public GameObject bowExplosionPrefab;
    [Tooltip("Referencia de la partícula de efecto de Apolo en el suelo.")]
    public GameObject floorEffectParticle;
    [Tooltip("Referencia al efecto de partículas de la bola.")]
    public GameObject ballEffectPrefab;


    /// <summary>
    /// Range only limits the inspector slider to 0–2 seconds; values set from code are not clamped.
    /// </summary>
    [Range(0f, 2f), Tooltip("Tiempo que tarda en castear (subir el escudo transformándolo en arco)")]
    public float castTime;

    /// <summary>
    /// Within the 0–2 range, the largest value, 2, asks for +200% damage.
    /// </summary>
    [Header("Apolo Arrow Talent 1"), Tooltip("Indica el incremento de daño que aplica con el talento activo. 0 es 0% y 1 el 100%."), Range(0f, 2f)]
    public float empowerCoef;

    [Header("Apolo Arrow Talent 2"), Tooltip("Indica el incremento de velocidad que aplica con el talento activo. 0 es 0% y 1 el 100%."), Range(0f, 2f)]
    public float accelerateCoef;

}

[System.Serializable]
public class ZeusStormSettings
{

    /// <summary>
    /// ZeusStormVisual spawns this at the hero's hands 0.7 seconds into the cast and despawns it
    /// 1.5 seconds after the cast ends.
    /// </summary>
    [Header("Zeus Storm Properties"), Tooltip("Referencia del prefab de la tormenta de rayos.")]
    public Transform summonPrefab;
    /// <summary>
    /// The prefab needs a BoxCollider and a ZeusStormThunderController, because the manager and the
    /// controller fetch both with GetComponent. Its own rotation is used for every spawn.
    /// </summary>
    [Tooltip("Referencia del prefab de los rayos que stunean.")]
    public Transform thunderPrefab;
    /// <summary>
    /// The prefab needs a ZeusBallEffect component, which ZeusStormVisual fetches right after
    /// spawning it.
    /// </summary>
    [Tooltip("Referencia al efecto de partículas de la bola.")]
    public GameObject ballEffectPrefab;

    /// <summary>
    /// Unlike most timings here it has no Range, and GetCastTime returns it unchanged.
    /// </summary>
    [Tooltip("Tiempo que tarda en lanzarse el rayo.")]
    public float castTime;

    /// <summary>
    /// This and empowerCoef are passed straight to the launch's EnableSpeedModifier and
    /// EnableDamageModifier.
    /// </summary>
    [Tooltip("Indica la bonificación de velocidad con la que lanza la bola. 1 = 100%"), Range(0f, 2f)]
    public float accelerateCoef;
    [Range(0f, 2f), Tooltip("Indica la bonificación de daño con la que lanza la bola. 1 = 100%")]
    public float empowerCoef;

    /// <summary>
    /// These thunder settings take effect only when MustApply reports the build-1 offensive
    /// ultimate talent.
    /// </summary>
    [Header("Zeus Storm Talent 1"), Range(0, 10), Tooltip("Números de rayos para stunear que aparecen.")]
    public int thundersStunNumber;
    /// <summary>
    /// GetDuration returns this as each thunder's duration.
    /// </summary>
    [Tooltip("Tiempo que tarda en caer los rayos del talento."), Range(0, 2)]
    public float thunderDelay;
    /// <summary>
    /// RateSpawSeconds returns this as the spacing between thunders. For example, 5 thunders at 0.2
    /// seconds apart put the last one 0.8 seconds after the first.
    /// </summary>
    [Range(0, 1f), Tooltip("Tiempo entre el lanzamiento de un rayo y otro.")]
    public float timeBetweenThunders;

    /// <summary>
    /// The thunder controller passes stunBlockable, stunRemovable and stunTime, followed by true,
    /// to EnableStun for each enemy local hero it hits.
    /// </summary>
    [Tooltip("Indica el tiempo que estará stuneado el personaje al que le afecte los rayos del talento Build1"), Range(0.1f, 10f)]
    public float stunTime;
    [Tooltip("Indica si el stun de los rayos Talento Build 1 se puede bloquear")]
    public bool stunBlockable;
    [Tooltip("Indica si al stun de los rayos Talento Build 1 se le puede aplicar algún dispel")]
    public bool stunRemovable;

    /// <summary>
    /// SendLaunch reads this, together with slowTime, only when build2UltimateOffensive is true.
    /// </summary>
    [Tooltip("Indica el coeficiente de ralentización (1= 100%) cuando la coge el personaje con el Talento Build 2"), Header("Zeus Storm Talent 2"), Range(0f, 2f)]
    public float slowCoef;
    [Tooltip("Indica el tiempo que dura la ralentización en segundos cuando la coge el personaje con el Talento Build 2"), Range(0, 10f)]
    public float slowTime;
}

[System.Serializable]
public class HephaestusShieldSettings
{
    [Header("Hephaestus Shield Properties"), Tooltip("Referencia del prefab del escudo.")]
    public GameObject shieldPrefab;
    [Tooltip("Tiempo de duración de la animación que realiza el heroe al castear el escudo")]
    public float animationDuration;
    /// <summary>
    /// The inspector range starts at 0.1, so zero cannot be picked there.
    /// </summary>
    [Tooltip("Tiempo de duración del lanzamiento del escudo."), Range(0.1f, 5f)]
    public float duration;
    [Tooltip("Indica la bonificación de velocidad con la que devuelve la bola. 1 = 100% extra"), Range(0f, 2f)]
    public float speedIncrement;
    [Tooltip("Indica la bonificación de daño con la que devuelve la bola. 1 = 100% extra"), Range(0f, 2f)]
    public float empowerIncrement;

    /// <summary>
    /// It has no Range, so any multiplier, including 0 or a negative value, can be entered.
    /// </summary>
    [Header("Hephaestus Shield Talent 1"), Tooltip("Multiplicador del tamaño del escudo cuando el talento 1 está activo")]
    public float shieldSizeMultiplier;


    [Header("Hephaestus Shield Talent 2"), Tooltip("Incremento extra de velocidad cuando el talento 2 está activo")]
    public float extraAmountSpeedIncrement;
    [Tooltip("Incremento extra de daño cuando el talento 2 está activo")]
    public float extraAmountEmpowerIncrement;
}

[System.Serializable]
public class AthenaHandSettings
{
    [Header("Athena Hand Properties"), Tooltip("Referencia del prefab de la mano.")]
    public GameObject handPrefab;
    [Tooltip("Tiempo en el que el heroe realiza una animación para que aparezca la mano. No se considera casteo, por lo que no se puede cortar, pero si que no puede realizar otras acciones como coger el balón")]
    public float animationDuration;
    [Tooltip("Indica el tiempo que dura la habilidad."), Range(1f, 20f)]
    public float duration;
    [Tooltip("Tiempo de antelación con el que se inicia el efecto de desactivación antes de dejar de rebotar")]
    public float preFinishTime;

    [Header("Athena Hand Talent 1"), Tooltip("Indica la bonificación de velocidad con la que devuelve la bola. 1 = 100%"), Range(0f, 2f)]
    public float speedIncrement;
    [Range(0f, 2f), Tooltip("Indica la bonificación de daño con la que devuelve la bola. 1 = 100%")]
    public float damageIncrement;

    [Header("Athena Hand Talent 2"), Tooltip("Indica el tiempo que se extiende la habilidad si se posee el talento."), Range(1f, 10f)]
    public float durationExtensionTalent;
}

[System.Serializable]
public class KorbanSpecialTalentSettings
{
    [Header("Special Talent 1 - Insatiable Anger"), Tooltip("Referencia del prefab del Divien Light.")]
    public GameObject insatiableAngerPrefab;

    [Header("Special Talent 2 - Persistence"), Tooltip("Número de disparos necesarios para tener un crítico")]
    public int criticTalentHitAmount;
}

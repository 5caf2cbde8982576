using System;
using UnityEngine;

/// <summary>
/// Editor-tuned asset holding the settings of every skill of this hero, one block per skill
/// manager.
/// </summary>
[Serializable]
public class ZythrallSettings : ScriptableObject, IHeroSettings
{
    /// <summary>
    /// The explicit interface member maps onto the public field, so the inspector still serializes
    /// initSettings.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings
    {
        get
        {
            return initSettings;
        }

        set
        {
            initSettings = value;
        }
    }

    /// <summary>
    /// Must match the Resources.Load path in ZythrallController.CustomInitializeHero, or the asset
    /// is not found.
    /// </summary>
    public const string gameSettingsFile = "Hero/ZythrallSettings";

    /// <summary>
    /// Handed to every SkillController the hero creates.
    /// </summary>
    public InitHeroSettings initSettings;

    /// <summary>
    /// Passed to ZyhonEnhancersManager for the basic offensive.
    /// </summary>
    public ZyhonEnhancersSettings zyhonEnhancerSettings;

    public GravitationalPylonSettings gravitationalPylonSettings;

    /// <summary>
    /// Read by both MadnessCoreManager and the Zythrall visual.
    /// </summary>
    public MadnessCoreSettings madnessCoreSettings;

    public MechanicalSlavesSettings mechanicalSlavesSettings;

    /// <summary>
    /// Read by both RunicProtectionManager and GemPowerManager.
    /// </summary>
    public ZythrallSpecialTalentSettings zythrallSpecialTalentSettings;
}

/// <summary>
/// timeEffect drives both the tower and shield fades: cutoff speed is 1/timeEffect and shield
/// travel speed is z/timeEffect. Zero or below skips the animation and snaps to the end.
/// damageIncrementCoef is registered as a damage modifier against the enemy team, where 1 = 100%,
/// so 0.25 adds a quarter. lifeStealCoef is registered only when the build 2 basic offensive talent
/// is active.
/// </summary>
[Serializable]
public class ZyhonEnhancersSettings
{
    /// <summary>
    /// Referencia del prefab de los palos.
    /// </summary>
    [Tooltip("Referencia del prefab de los palos.")]
    [Header("Zyhon Enhancer Properties")]
    public GameObject controllerPrefab;

    /// <summary>
    /// Efecto de impacto en el escudo
    /// </summary>
    [Tooltip("Efecto de impacto en el escudo")]
    public GameObject shieldImpactPrefab;

    /// <summary>
    /// Tiempo que tarda el efecto en aparecer o desaparecer. Afecta a las torres y al shield (Solo Visual)
    /// </summary>
    [Tooltip("Tiempo que tarda el efecto en aparecer o desaparecer. Afecta a las torres y al shield (Solo Visual)")]
    public float timeEffect;

    /// <summary>
    /// Indica la el incremento de daño que aplica a la porteria por cada goal. 1 = 100%
    /// </summary>
    [Tooltip("Indica la el incremento de daño que aplica a la porteria por cada goal. 1 = 100%")]
    public float damageIncrementCoef;

    /// <summary>
    /// Indica el tiempo que pueden estar los palos en la portería en segundos.
    /// </summary>
    [Tooltip("Indica el tiempo que pueden estar los palos en la portería en segundos.")]
    public float duration;

    /// <summary>
    /// Indica la distancia de la portería en el eje X.
    /// </summary>
    [Tooltip("Indica la distancia de la portería en el eje X.")]
    public float xOffset;

    /// <summary>
    /// Indica la distancia de la portería en el eje Z.
    /// </summary>
    [Tooltip("Indica la distancia de la portería en el eje Z.")]
    public float zOffset;

    /// <summary>
    /// Indica el coeficiente de life steal.
    /// </summary>
    [Tooltip("Indica el coeficiente de life steal.")]
    [Header("Zyhon Enhancer Talent 2")]
    public float lifeStealCoef;
}

/// <summary>
/// The inspector keeps atractionIncrease (talent 1) and stunTime (talent 2) between 0 and 3.
/// </summary>
[Serializable]
public class GravitationalPylonSettings
{
    /// <summary>
    /// Referencia del prefab del imán.
    /// </summary>
    [Tooltip("Referencia del prefab del imán.")]
    [Header("Gravitational Pylon Properties")]
    public GameObject prefaController;

    /// <summary>
    /// Indica la fuerza de atraccion del imán.
    /// </summary>
    [Tooltip("Indica la fuerza de atraccion del imán.")]
    public float atractionForce;

    /// <summary>
    /// Indica el tiempo que puede estar el imán en segundos.
    /// </summary>
    [Tooltip("Indica el tiempo que puede estar el imán en segundos.")]
    public float duration;

    /// <summary>
    /// Indica el porcentaje de incremento en caso de tener el talento.
    /// </summary>
    [Tooltip("Indica el porcentaje de incremento en caso de tener el talento.")]
    [Header("Gravitational Pylon Talent 1")]
    [Range(0f, 3f)]
    public float atractionIncrease;

    /// <summary>
    /// Indica el tiempo que los jugadores permanecerán stun.
    /// </summary>
    [Tooltip("Indica el tiempo que los jugadores permanecerán stun.")]
    [Range(0f, 3f)]
    [Header("Gravitational Pylon Talent 2")]
    public float stunTime;
}

/// <summary>
/// The inspector slider keeps launchsNumber between 1 and 10.
/// </summary>
[Serializable]
public class MadnessCoreSettings
{
    /// <summary>
    /// Prefab del controller.
    /// </summary>
    [Header("Madness Core Properties")]
    [Tooltip("Prefab del controller.")]
    public GameObject controllerPrefab;

    /// <summary>
    /// Efecto trail que lleva la bola
    /// </summary>
    [Tooltip("Efecto trail que lleva la bola")]
    public GameObject ballEffect;

    /// <summary>
    /// Efecto de inicio de skill.
    /// </summary>
    [Tooltip("Efecto de inicio de skill.")]
    public GameObject summonEffect;

    /// <summary>
    /// Efecto de bola.
    /// </summary>
    [Tooltip("Efecto de bola.")]
    public GameObject ballDestroyEffect;

    /// <summary>
    /// Número de balones que se lanzaran.
    /// </summary>
    [Tooltip("Número de balones que se lanzaran.")]
    [Range(1, 10)]
    public int launchsNumber;

    /// <summary>
    /// Tiempo de casteo.
    /// </summary>
    [Tooltip("Tiempo de casteo.")]
    public float castTime;

    /// <summary>
    /// Tiempo entre cada lanzamiento.
    /// </summary>
    [Tooltip("Tiempo entre cada lanzamiento.")]
    public float rateTime;

    /// <summary>
    /// Indica el porcentaje de daño reducido de los balones en la portería
    /// </summary>
    [Tooltip("Indica el porcentaje de daño reducido de los balones en la portería")]
    public float madnessCoreDamageReduction;

    /// <summary>
    /// Se añade probabilidad de critico a cada lanzamiento si se posee talento
    /// </summary>
    [Tooltip("Se añade probabilidad de critico a cada lanzamiento si se posee talento")]
    [Header("Madness Core Talent 1")]
    public float addedCriticalProbability;
}

/// <summary>
/// Settings for the ultimate defensive, which the controller reports as a heal. cure is goal health
/// per second. healthIncrement (0 to 2) adds on top of it, so cure 4 with 0.5 gives 6 per second.
/// timeToFall is visual only, and healing can begin before the robots land.
/// </summary>
[Serializable]
public class MechanicalSlavesSettings
{
    /// <summary>
    /// Referencia del prefab del mechanical slave.
    /// </summary>
    [Tooltip("Referencia del prefab del mechanical slave.")]
    [Header("Mechanical Slaves Properties")]
    public GameObject controllerPrefab;

    /// <summary>
    /// Referencia del prefab del efecto del slave al reparar
    /// </summary>
    [Tooltip("Referencia del prefab del efecto del slave al reparar")]
    public GameObject workingPrefab;

    /// <summary>
    /// Referencia del prefab del efecto de destrucción del slave
    /// </summary>
    [Tooltip("Referencia del prefab del efecto de destrucción del slave")]
    public GameObject explosionPrefab;

    /// <summary>
    /// Indica la el incremento de vida que aplica a la porteria por cada segundo.
    /// </summary>
    [Tooltip("Indica la el incremento de vida que aplica a la porteria por cada segundo.")]
    public float cure;

    /// <summary>
    /// Indica el tiempo que pueden estar los palos en la portería en segundos.
    /// </summary>
    [Tooltip("Indica el tiempo que pueden estar los palos en la portería en segundos.")]
    public float duration;

    /// <summary>
    /// Indica la distancia de la portería en el eje X.
    /// </summary>
    [Tooltip("Indica la distancia de la portería en el eje X.")]
    public float xOffset;

    /// <summary>
    /// Indica la distancia de la portería en el eje Z.
    /// </summary>
    [Tooltip("Indica la distancia de la portería en el eje Z.")]
    public float zOffset;

    /// <summary>
    /// Desde qué altura empiezan a caer los robots.
    /// </summary>
    [Tooltip("Desde qué altura empiezan a caer los robots.")]
    public float height;

    /// <summary>
    /// Tiempo en que tarda en caer. Es solo visual la cura se inicia antes incluso de caer ya que lo hace muy rápido
    /// </summary>
    [Tooltip("Tiempo en que tarda en caer. Es solo visual la cura se inicia antes incluso de caer ya que lo hace muy rápido")]
    public float timeToFall;

    /// <summary>
    /// Indica el porcentaje de incremento de la cura generada por los slave. 1 = 100% extra
    /// </summary>
    [Tooltip("Indica el porcentaje de incremento de la cura generada por los slave. 1 = 100% extra")]
    [Header("Mechanical Slaves Talent 2")]
    [Range(0f, 2f)]
    public float healthIncrement;
}

/// <summary>
/// Gem Power heals HealthAmmount (0 to 10) every HealthFrequency seconds, so 5 every 2 s is 2.5 per
/// second. The inspector caps shieldValue at 50.
/// </summary>
[Serializable]
public class ZythrallSpecialTalentSettings
{
    /// <summary>
    /// Prefab del controlador
    /// </summary>
    [Tooltip("Prefab del controlador")]
    [Header("Special Talent 1 - Runic Protection")]
    public GameObject prefabController;

    /// <summary>
    /// efecto que aparecerá en las porterías.
    /// </summary>
    [Tooltip("efecto que aparecerá en las porterías.")]
    public GameObject shieldPrefabs;

    /// <summary>
    /// indica la cantidad de escudo a agregar.
    /// </summary>
    [Tooltip("indica la cantidad de escudo a agregar.")]
    [Range(0f, 50f)]
    public float shieldValue;

    /// <summary>
    /// Prefab con el efecto que aparece en portería cada vez que cura
    /// </summary>
    [Tooltip("Prefab con el efecto que aparece en portería cada vez que cura")]
    [Header("Special Talent 2 - Gem Power ")]
    public GameObject shieldHealTalentPrefab;

    /// <summary>
    /// Efecto que aparece en el pecho cada vez que cura
    /// </summary>
    [Tooltip("Efecto que aparece en el pecho cada vez que cura")]
    public GameObject glowHealTalentPrefab;

    /// <summary>
    /// indica cada cuantos segundos se cura.
    /// </summary>
    [Tooltip("indica cada cuantos segundos se cura.")]
    public float HealthFrequency;

    /// <summary>
    /// indica cuanto de vida cura por ocación.
    /// </summary>
    [Tooltip("indica cuanto de vida cura por ocación.")]
    [Range(0f, 10f)]
    public float HealthAmmount;
}

/*
 * Serializable configuration for Sakara. SakaraSettings is a ScriptableObject asset, loaded from
 * Resources by SakaraController, that holds init settings and one block per skill. The nested
 * classes are plain serializable types, so Unity stores them inside that asset. Header, Tooltip
 * and Range only shape the inspector; Range does not clamp values set from code.
 */
using UnityEngine;

[System.Serializable]
public class SakaraSettings : ScriptableObject, IHeroSettings
{
    /// <summary>
    /// This must name the same Resources path that CustomInitializeHero loads. That method uses its
    /// own literal, so changing this constant alone has no effect there.
    /// </summary>
    public const string gameSettingsFile = "Hero/SakaraSettings";
    public InitHeroSettings initSettings;
    public UnstableBreathSettings unstableBreathSettings;
    public CleanseSettings cleanseSettings;
    public StellarRainSettings stellarRainSettings;
    public SakaraSpecialTalentSettings specialTalentsSettings;
    public DragonianShotsSettings dragonianShotsSettings;

    #region IHeroSetting implement

    /// <summary>
    /// The explicit interface property forwards to the public field, so IHeroSettings callers and
    /// direct access share one value.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings
    {
        get { return initSettings; }
        set { initSettings = value; }
    }

    #endregion IHeroSetting implement
}

[System.Serializable]
public class UnstableBreathSettings
{
    public GameObject prefab;
    [Tooltip("Tiempo de casteo.")]
    public float castTime;
    [Tooltip("Angulo de acción nominal.")]
    public float actionAngle;
    [Tooltip("Radio de acción nominal.")]
    public float actionRadious;
    [Tooltip("Duración máxima de fear si se esta cerca.")]
    public float fearDurationMax;
    [Tooltip("Duracion minima de fear si se esta lejos.")]
    public float fearDurationMin;
    [Tooltip("Duracion del despawn del efecto.")]
    public float despawnEffectTime;

    [Header("Talent Properties")]
    [Tooltip("Incremento de radio (en grados) si se posee talento.")]
    public float radiousIncrement;
    [Tooltip("Duración del slow luego del fear")]
    public float slowDuration;
    [Tooltip("Coeficiente del slow luego del fear")]
    public float slowCoef;
	[Tooltip("Distancia del personaje a la que empieza a aplicar el offset.")]
	public float offset = 2f;
}

[System.Serializable]
public class CleanseSettings
{
    public GameObject prefab;
	[Tooltip("Tiempo de casteo.")]
	public float despawnTime = 1f;
    [Tooltip("Duración de la inmunidad si se posee talento.")]
    [Header("Talent Build 1 Properties")]
    public float inmunityDuration;
    [Tooltip("Coeficiente de aceleración.")]
    [Header("Talent Build 2 Properties")]
    public float accelerationCoef;
    [Tooltip("Duración de la acceleracion si se posee talento.")]
    public float accelerationDuration;
}

[System.Serializable]
public class StellarRainSettings
{
    public GameObject castEffect;
    public GameObject rainPrefab;
    public GameObject metheorPrefab;
    public GameObject metheorExplosionPrefab;
    [Tooltip("Duración de la animación u efecto de spawn.")]
    public float castTime;
    [Tooltip("Duración del fade u efecto de despawn.")]
    public float despawnTime;
    [Tooltip("Duración de la habilidad.")]
    public float duration;
    [Tooltip("Cantidad de meteoros por segundo que caen.")]
    public float frequency;
    /// <summary>
    /// Speed in world units per second, applied straight down in StellarMetheorController.Update.
    /// </summary>
    [Tooltip("Velocidad a la que estos caen.")]
    public float fallSpeed;
    [Tooltip("Duración del stun en caso de ser impactado.")]
    public float stunDuration;
    [Tooltip("Incremento de fuerza en caso de ser impactado.")]
    public int strIncrement;
    [Tooltip("Incremento de agilidad en caso de ser impactado.")]
    public int agiIncrement;
    [Tooltip("Duración del incremento en caso de ser impactado.")]
    public int incrementDuration;
    /// <summary>
    /// This is both how long a landed meteor stays before despawning and the lifetime of its
    /// explosion effect.
    /// </summary>
    [Tooltip("Duración del despawn del meteoro luego de impacto.")]
    public float rainDestroyTime;
    [Tooltip("Altura a la que se generan los meteoros.")]
    public float spawnHeight = 8;
    [Header("Talent Build 1 Properties")]
    [Tooltip("En cuantos seguntos incrementa el stun.")]
    public float stunTalentIncrement;
    [Header("Talent Build 2 Properties")]
    [Tooltip("Porcentaje de incremento en robo de stats.")]
    public float statsTalentIncrementFactor;
}

[System.Serializable]
public class SakaraSpecialTalentSettings
{
    [Header("Special Talent Build 1")]
    [Tooltip("Factor de Reducción de los efectos de CC")]
    public float ccReduction;
    [Tooltip("Factor de Reducción de consumo de starmina, sindo 0.20 un 20% -> 1 un 100%")]
    public float starminaConsumptionReduction;
}

[System.Serializable]
public class DragonianShotsSettings
{
    public GameObject controllerPrefab;
    [Tooltip("Efectos de partículas de casteo de la habilidad.")]
    public Transform summonParticle;
    [Tooltip("Prefab de la bola.")]
    public GameObject ballPrefab;
    [Tooltip("efecto de la bola.")]
    public GameObject ballTrail;
    [Tooltip("efecto de la bola.")]
    public GameObject ballImpactEffect;
    [Tooltip("Número de balones y saltos que realiza la habilidad.")]
    [Range(1, 10)]
    public int launchsNumber;
    [Tooltip("Incremento de daño por cada lanzamiento")]
    [Range(0f, 1f)]
    public float[] damageIncrementPerShot;
    [Tooltip("Incremento de velocidad por cada lanzamiento")]
    [Range(0f, 1f)]
    public float[] speedIncrementPerShot;

    public float[] effectSizes;
    public float[] explosionSizes;

    [Tooltip("Tiempo de casteo.")]
    public float castTime = 0.875f;
    [Tooltip("Tiempo entre cada lanzamiento.")]
    public float latency = 0.5f;
    [Header("Talent Build 1 Properties")]
    [Tooltip("Porcentaje de life steal.")]
    public float lifeSteal;
    [Tooltip("Número de balones y saltos que agregar si se posee el talento.")]
    [Range(1, 10)]
    public int launchsTalentAdd = 2;
}

/// <summary>
/// Holds Darcey's tunable data as a Unity ScriptableObject asset. It has one nested serializable
/// block per skill plus one block for both special talents, edited in the Inspector through header,
/// tooltip and range attributes. DarceyController loads the asset and passes each block to the
/// matching manager, visual or projectile, so what a field does is decided by whichever skill class
/// reads it.
/// </summary>
[System.Serializable]
public class DarceySettings : UnityEngine.ScriptableObject, IHeroSettings
{
    /// <summary>
    /// This is the path DarceyController passes to Resources.Load, so the asset has to sit at this
    /// path under a Resources folder.
    /// </summary>
    public const string gameSettingsFile = "Hero/DarceySettings";
    
    /// <summary>
    /// The explicit interface property forwards to the public field below. Code that goes through
    /// IHeroSettings and the Inspector-serialized field therefore share one value, which is also
    /// what every SkillController receives.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings { get => this.initSettings; set => this.initSettings = value; }
    public InitHeroSettings initSettings;

    public VampiricStrikesSettings VampiricStrikesSettings;

    public SacrificeSettings SacrificeSettings;

    public DevourSettings DevourSettings;

    public SeductionSettings SeductionSettings;

    public DarceySpecialTalentSettings DarceySpecialTalentSettings;
}

/// <summary>
/// Per the headers, talent 1 adds extraShots and talent 2 adds lifeStealIncrement on top of the
/// base strike values.
/// </summary>
[System.Serializable]
public class VampiricStrikesSettings
{
    [UnityEngine.Header("Vampiric Strikes Properties")]
    [UnityEngine.Tooltip("Prefab del controlador de la habilidad")]
    public UnityEngine.Transform vampiricStrikesController;
    [UnityEngine.Tooltip("Prefab de las alas que usa en el casteo")]
    public UnityEngine.Transform wingsPrefab;
    [UnityEngine.Tooltip("Prefab del trail de la bola")]
    public UnityEngine.GameObject ballEffectPrefab;
    [UnityEngine.Tooltip("Tiempo de casteo")]
    public float castTime;
    [UnityEngine.Tooltip("Número de disparos con la que se aplica la bonificación")]
    public int numberOfStrikes;
    [UnityEngine.Tooltip("Coeficiente de life steal que aplica a los disparos")]
    public float lifeStealCoef;
    [UnityEngine.Header("Talent 1 settings")]
    [UnityEngine.Tooltip("Cantidad de disparos extras con el talento")]
    public int extraShots;
    [UnityEngine.Header("Talent 2 settings")]
    [UnityEngine.Tooltip("Incremento de life Steal aplicado con el talento")]
    public float lifeStealIncrement;
}

/// <summary>
/// Read by DevourManager (prefab, origin offset, cast time), DevourVisual (cast effect) and
/// DevourController (impact effects, speeds, drain amounts).
/// </summary>
[System.Serializable]
public class DevourSettings
{
    [UnityEngine.Header("Devour Properties")]
    [UnityEngine.Tooltip("Prefab del controlador del vampiro.")]
    public UnityEngine.Transform devourPrefab;
    [UnityEngine.Tooltip("Prefab del efecto de casteo")]
    public UnityEngine.Transform castEffect;
    [UnityEngine.Tooltip("Separación lateral de los vampiros con respecto al PJ en su casteo")]
    public float originSeparationOffset;
    [UnityEngine.Tooltip("Prefab del efecto de impacto cuando no impacta en heroes")]
    public UnityEngine.Transform destroyEffect;
    [UnityEngine.Tooltip("Prefab del efecto de impacto en heroe enemigo")]
    public UnityEngine.Transform drainEffect;
    [UnityEngine.Tooltip("Prefab del efecto de impacto en heroe aliado")]
    public UnityEngine.Transform gainEffect;
    [UnityEngine.Tooltip("Tiempo de casteo de la habilidad")]
    public float castTime;
    [UnityEngine.Tooltip("Velocidad del vampiro hacia el enemigo")]
    [UnityEngine.Range(0, 20)]
    public float projectileSpeed;
    [UnityEngine.Tooltip("Velocidad del vampiro de vuelta hacia aliado")]
    [UnityEngine.Range(0, 20)]
    public float devourBackProjectileSpeed;
    [UnityEngine.Tooltip("Energía robada al enemigo")]
    [UnityEngine.Range(0, 100)]
    public float energyDrainValue;
    [UnityEngine.Tooltip("Stamina robada al enemigo")]
    [UnityEngine.Range(0, 100)]
    public float staminaDrainValue;

    [UnityEngine.Header("Devour Talent 1")]
    [UnityEngine.Tooltip("Porcentaje de reducción en la regeneración de energía del enemigo")]
    [UnityEngine.Range(0, 1)]
    public float energyReductionPercentage;
    [UnityEngine.Tooltip("Porcentaje de reducción en la regeneración de stamina del enemigo")]
    [UnityEngine.Range(0, 1)]
    public float staminaReductionPercentage;
    [UnityEngine.Tooltip("Tiempo de duración de la reducción de regeneración")]
    public float reductionTime;

    [UnityEngine.Header("Devour Talent 2")]
    [UnityEngine.Tooltip("Energía y stamina extra robada")]
    [UnityEngine.Range(0, 100)]
    public float extraSteal;
}

[System.Serializable]
public class SacrificeSettings
{
    [UnityEngine.Header("Sacrifice Properties")]
    [UnityEngine.Tooltip("Prefab del efecto de casteo")]
    public UnityEngine.Transform sacrificeCastPrefab;
    [UnityEngine.Tooltip("Cantidad de vida sacrificada. (en HUD es x 10)")]
    public float vitalitySacrificed;
    [UnityEngine.Tooltip("Cantidad de lifeSteal aplicado (y acumulado) por sacrificio")]
    public float lifeStealCoef;

    [UnityEngine.Header("Sacrifice Talent 1")]
    [UnityEngine.Tooltip("Porcentaje de reducción causado por sacrificio")]
    [UnityEngine.Range(0, 1)]
    public float sacrificeReduction;

    [UnityEngine.Header("Sacrifice Talent 2")]
    [UnityEngine.Tooltip("Incremento de life Steal aplicado con el talento")]
    public float lifeStealIncrement;
}

[System.Serializable]
public class SeductionSettings
{
    [UnityEngine.Header("Seduction Properties")]
    [UnityEngine.Tooltip("Prefab del efecto de casteo")]
    public UnityEngine.Transform castPrefab;
    [UnityEngine.Tooltip("Prefab del controlador de la habilidad")]
    public UnityEngine.Transform controllertPrefab;
    [UnityEngine.Tooltip("Tiempo de casteo de la habilidad")]
    public float castTime;
    [UnityEngine.Tooltip("Tiempo de duración de la habilidad")]
    public float duration;

    [UnityEngine.Header("Seduction Talent 1")]
    [UnityEngine.Tooltip("Reducción de daño que recibe el enemigo afectado en toda la duración")]
    public float damageModificatorCoef;
    [UnityEngine.Tooltip("Reducción de velocidad que recibe el enemigo afectado en toda la duración")]
    public float speedModificatorCoef;
    /// <summary>
    /// Both attributes apply to slowModificatorCoef regardless of their order. It is passed to
    /// EnableSlow unchanged.
    /// </summary>
    [UnityEngine.Tooltip("Coeficiente de reducción de velocidad que recibe el enemigo afectado en toda la duración")]
    [UnityEngine.Header("Seduction Talent 2")]
    public float slowModificatorCoef;
}

[System.Serializable]
public class DarceySpecialTalentSettings
{
    [UnityEngine.Header("Special Talent 1 - Omnipotent")]
    [UnityEngine.Tooltip("Mínima regeneración de stamina cuando estás a 0 de vida")]
    public float minStaminaPercentage;
    [UnityEngine.Tooltip("Máxima regeneración de stamina cuando estás a full de vida")]
    public float maxStaminaPercentage;
    [UnityEngine.Tooltip("Mínima regeneración de energy cuando estás a 0 de vida")]
    public float minEnergyPercentage;
    [UnityEngine.Tooltip("Máxima regeneración de energy cuando estás a full de vida")]
    public float maxEnergyPercentage;

    [UnityEngine.Header("Special Talent 2 - Predator")]
    [UnityEngine.Tooltip("Vida necesaria para que Darcey aplique el crítico del talento")]
    public float lifeToStartCriticalModification;
    [UnityEngine.Tooltip("Mínimo de crítico aplicado cuando tiene tanta vida como marca el límite ")]
    public float minCriticalPercentage;
    [UnityEngine.Tooltip("Máximo de crítico aplicado cuando tiene el mínimo de vida")]
    public float maxCriticalPercentage;
}

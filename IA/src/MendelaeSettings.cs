/*
 * Settings asset for the hero. It groups the per-skill settings that the character controller
 * hands to each skill manager. The two classes below hold the prison-trap and infected-floor
 * numbers; Range attributes bound the Inspector values and the tooltips describe each field.
 */
using System;
using UnityEngine;

[Serializable]
public class MendelaeSettings : ScriptableObject,IHeroSettings
{
    /// <summary>
    /// The same path MendelaeController loads the asset from.
    /// </summary>
    public const string gameSettingsFile = "Hero/MendelaeSettings";

    public InitHeroSettings initSettings;
    public DoradusPrisonSettings doradusPrisonSettings;
    public BiomatterInfectionSettings biomatterInfectionSettings;
    public SilentVoiceSettings silentVoiceSettings;
    public ZurgRushSettings zurgRushSettings;
    public MendelaeSpecialTalentSettings mendelaeSpecialTalentSettings;

    /// <summary>
    /// Explicit interface property, so code typed as IHeroSettings reads and writes the same
    /// initSettings field.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings { get { return initSettings; } set { initSettings = value; } }
}

[Serializable]
public class DoradusPrisonSettings
{
    /// <summary>
    /// Also the number of spawn positions requested and of trap controllers spawned per cast, so a
    /// cast places 1 to 30 traps.
    /// </summary>
    [Range(1, 30)]
    [Header("Doradus's Prison Properties")]
    [Tooltip("Cantidad de prisiones que aparecen en el campo contrario.")]
    public int prisonNumber;
    [Tooltip("Referencia externa del prefab de la prisión de doraduss.")]
    public Transform prisonPrefab;
    [Range(2, 30)]
    [Tooltip("Duración de la prisión.")]
    public float duration;
    /// <summary>
    /// DoradussPrisonController.Initialize picks combinationsBonus when the cast was marked with
    /// the ultimate offensive active, and otherwise combinationsNormal. The result is the count
    /// handed to the HUD combination the caught hero must complete.
    /// </summary>
    [Tooltip("Número de combinaciones que tiene que realizar si NO hay suelo al castear la prisión.")]
    [Range(1, 4)]  
    public int combinationsNormal;
    [Range(1, 4)]
    [Tooltip("Número de combinaciones que tiene que realizar si hay suelo al castear la prisión.")]
    public int combinationsBonus;
    /// <summary>
    /// rootBlockable and rootRemovable become the first two arguments of EnableRoot when a hero is
    /// caught.
    /// </summary>
    [Tooltip("Indica si la prisión se puede detener con un block.")]
    public bool rootBlockable;
    [Tooltip("Indica si la prisión se puede dispelear.")]
    public bool rootRemovable;

    /// <summary>
    /// Compared with Random.Range(0, 1f) when a trap ends without a catch, and only with the
    /// first-build basic offensive talent. With a value of 0.25, a draw of 0.1 fires the fear
    /// explosion and a draw of 0.6 does not.
    /// </summary>
    [Range(0, 1)]
    [Tooltip("Posibilidad de que se active fear")]
    [Header("Doradus's Prison Properties Talent 1")]
    public float fearChance;
    [Range(0, 2)]
    [Tooltip("Duración del Fear")]
    public float fearDuration;

    /// <summary>
    /// Rolled with its own draw against the second-build talent, separate from the fear roll, so
    /// both can fire on one trap.
    /// </summary>
    [Header("Doradus's Prison Properties Talent 2")]
    [Tooltip("Posibilidad de que aparezca un zurg si se tiene talento")]
    [Range(0, 1)]
    public float zurgSpawnChance;
}

[Serializable]
public class BiomatterInfectionSettings
{
    [Header("Biomatter Infection Properties")]
    [Tooltip("Referencia externa al prefab de la habilidad.")]
    public Transform biomatterPrefab;
    [Range(5, 30)]
    [Tooltip("Duración de la habilidad del suelo.")]
    public float duration;
    /// <summary>
    /// Passed to EnableAccelerate for heroes on the caster's team, while
    /// enemyMovementSpeedReduction goes to EnableSlow for rivals.
    /// </summary>
    [Range(0, 1)]
    [Tooltip("Aumento de velocidad de movimiento que se aplica a los aliados y a Mendelae.")]
    public float allyMovementSpeedIncrement;
    [Range(0, 1)]
    [Tooltip("Reducción de la velocidad de movimiento que se aplica al enemigo.")]
    public float enemyMovementSpeedReduction;
    /// <summary>
    /// Passed to EnableStaminaRegMod, and only with the first-build ultimate offensive talent.
    /// </summary>
    [Tooltip("Velocidad de regeneración de energia con talento activo")]
    [Header("Biomatter Infection Talent 1")]
    public float staminaRegenSpeed;
    [Range(0, 1) ]
    [Header("Biomatter Infection Talent 2")]
    [Tooltip("Porcentaje de curación sobre el daño con la build 2")]
    public float healPercentage;
}

/*
 * Settings asset for this hero, loaded from Resources at gameSettingsFile. It nests serializable
 * groups for shared clone assets and for YureiDama, Izanami, Shunpo, Saidai and the two special
 * talents. Range attributes limit editing in the Unity Inspector only. The shown readers use these
 * values as stored.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RyunosukeSettings : ScriptableObject, IHeroSettings
{
    /// <summary>
    /// Has to match the path given to Resources.Load in RyunosukeController.CustomInitializeHero.
    /// </summary>
    public const string gameSettingsFile = "Hero/RyunosukeSettings";

    /// <summary>
    /// Also reachable through IHeroSettings by the explicit property at the end of the class.
    /// </summary>
    public InitHeroSettings initSettings;
    
    //////Propiedades compartidas
    [HeaderAttribute("Share Properties")]
    [Tooltip("Clone de Ryu utilizando en varias habilidades")]
    public Transform clonePrefab;
    
    [Range(0f, 1f)]
    [Tooltip("Porcentaje de transparencia que usan los diferentes clones de Ryu. 1 = 100% opacos")]
    public float alphaClones;
    
    /// <summary>
    /// IzanamiManager.CustomNewBall spawns this prefab's transform as a child of each new Izanami
    /// ball.
    /// </summary>
    [Tooltip("Efecto de partículas que se lanza cuando se destruye las diferentes bolas clonadas. Lo utilizan YureiDama, Izanami y el talento Special de copia")]
    public RyunosukeCloneBallDestroyEffect ballDestroyEffect;

    public YureiDamaSettings yureiDamaSettings;

    /// <summary>
    /// Read by IzanamiManager for cast time, rate and launch count, and passed by Ryunosuke to
    /// IzanamiVisual.
    /// </summary>
    public IzanamiSettings izanamiSettings;

    public ShunpoSettings shunpoSettings;

    public SaidaiSettings saidaiSettings;
    
    public RyunosukeSpecialTalentsSettings ryunosukeSpecialTalentsSettings;

    /// <summary>
    /// The explicit implementation reads and writes the public field, so both routes see one value.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings
    {
        get { return initSettings; }
        set { initSettings = value; }
    }
}

////////YureiDama
[System.Serializable]
public class YureiDamaSettings
{
    [HeaderAttribute("YureiDama Properties")]
    [Tooltip("Número de clones de castea la habilidad")]
    public int numberOfClones;
    
    [Tooltip("Tiempo de casteo de los clones")]
    public float castTime;
    
    /// <summary>
    /// Inspector-limited to between 1 and 3 units.
    /// </summary>
    [Range(1,3)]
    [Tooltip("Distancia a la que se separan las copias del personaje.")]
    public float cloneGapDistance;

    [HeaderAttribute("YureiDama Talent 1")]
    [Tooltip("Número de clones extra con el talento activo (se suma a la cantidad base)")]
    public int extraClones;

    [HeaderAttribute("YureiDama Talent 2")]
    [Tooltip("Bonificacion de velocidad con talento.")]
    public float speedBonification;
    
    [Tooltip("Bonificacion de velocidad con talento.")]
    public float damageBonification;
}

///////Izanami
[System.Serializable]
public class IzanamiSettings
{
    [HeaderAttribute("Izanami Properties")]
    [Tooltip("Efectos de partículas de casteo de la habilidad.")]
    public Transform summonParticle;
    [Tooltip("Tiempo de casteo.")]
    public float castTime;
    
    [Tooltip("Tiempo entre cada lanzamiento.")]
    public float rateTime;
    
    /// <summary>
    /// IzanamiManager.LaunchsNumber adds launchsTalentAdd to this value; with both kept in 1 to 10,
    /// a talented hero makes between 2 and 20 launches.
    /// </summary>
    [Range(1,10)]
    [Tooltip("Número de balones y saltos que realiza la habilidad.")]
    public int launchsNumber;


    [Range(1,10)]
    [Tooltip("Número de balones y saltos que agregar si se posee el talento.")]
    [HeaderAttribute("Izanami Talent 2")]
    public int launchsTalentAdd;
}

////////Shunpo
[System.Serializable]
public class ShunpoSettings
{
    [HeaderAttribute("Shunpo Properties")]
    [Tooltip("Efecto de partículas que deja en la posición original.\nTambién se usa para Yurei-dama")]
    public GameObject fadeInParticle;
    [Tooltip("Efecto de partículas que deja en la posición destino.")]
    public GameObject fadeOutParticle;
    /// <summary>
    /// Inspector-limited to between 0.1 and 4.
    /// </summary>
    [Range(0.1f, 4f)]
    [Tooltip("Tiempo del estado weak que se le aplica a Ryu después de hacer shunpo.")]
    public float weakDuration;

    [Tooltip("Bonificación de daño si se posee talento build2 para el shunpo (1 = 100%)")]
    [HeaderAttribute("Shunpo Talent 2")]
    public float build2NextLaunchEmpower;
    
    [Tooltip("Bonificación de velocidad si se posee talento build2 para el shunpo (1 = 100%)")]
    public float build2NextLaunchAcelerate;
}

//////Saidai
[System.Serializable]
public class SaidaiSettings
{
    [HeaderAttribute("Saidai Properties")]
    [Tooltip("Efecto de partículas de la habilidad saidai.")]
    public Transform saidaiController;
    
    [Range(1,30)]
    [Tooltip("Duración de la habilidad saidai.")]
    public float duration;
    
    /// <summary>
    /// The four stat bonuses below are kept between 0 and 1 in the Inspector.
    /// </summary>
    [Range(0, 1)]
    [Tooltip("Bonificación de fuerza al lanzar la habilidad saidai.\nEs un porcentaje que se suma respecto al valor base")]
    public float strengthBonificacion;
    [Range(0, 1)]
    [Tooltip("Bonificación de agilidad al lanzar la habilidad saidai.\nEs un porcentaje que se suma respecto al valor base")]
    public float agilityBonificacion;
    [Range(0, 1)]
    [Tooltip("Bonificación de intelecto al lanzar la habilidad saidai.\nEs un porcentaje que se suma respecto al valor base")]
    public float intellectBonificacion;
    [Range(0, 1)]
    [Tooltip("Bonificación de aguante al lanzar la habilidad saidai.\nEs un porcentaje que se suma respecto al valor base")]
    public float enduranceBonificacion;
    /// <summary>
    /// Inspector-limited to between 0 and 100.
    /// </summary>
    [Range(0, 100)]
    [Tooltip("Cantidad de stamina que recarga al lanzar la habilidad saidai.")]
    public float staminaRecharge;

    [Tooltip("Si el talento defensivo de la Built 1 está activo, aumenta la probabilidad de crítico un X% (1 = 100% de incremento)")]
    [HeaderAttribute("Saidai Talent 1")]
    public float talentBuild1CriticSkillFactor;

    [Tooltip("Incremento de daño si se posee talento Build2")]
    [HeaderAttribute("Saidai Talent 2")]
    public float talentBuild2IncrementEmpower;

    [Tooltip("Incremento de velocidad si se posee talento Build2")]
    public float talentBuild2IncrementSpeed;
    
    [Tooltip("Reducción de tiempo si se pone el talento Build2 en segundos")]
    public float talentBuild2ReductionTime;
}

[System.Serializable]
public class RyunosukeSpecialTalentsSettings
{
    ////talento especial build1
    [Range(0f, 2f)]
    [Tooltip("Tiempo que tarda en desplazarse el Clone hasta su posición. Cuando termina lanza")]
    [HeaderAttribute("Special Talent 1 - Trance")]
    public float build1CastingTime;

    /// <summary>
    /// Kept between 0 and 1 in the Inspector.
    /// </summary>
    [Range(0f, 1f)]
    [Tooltip("Posibilidad de crear un clon del talento special build 1")]
    public float build1CloneCreationChance;

    [Range(1f, 3f)]
    [Tooltip("Distancia a la que se separa el clone y el personaje del talento special build 1")]
    public float build1CloneGapDistance;

    /// <summary>
    /// Both clone multipliers are Inspector-limited to between 0 and 3.
    /// </summary>
    [Range(0f,3f)]
    [Tooltip("Si el talento defensivo de la Built 1 está activo, aumenta la probabilidad de crítico un X%")]
    public float build1CloneSpeedMultiplicator;

    [Range(0f,3f)]
    [Tooltip("Multiplicador del daño de la copia del talento especial build 1")]
    public float build1CloneDamageMultiplicator;

    //talento especial build2
    [Range(0f,2f)]
    [Tooltip("Aumenta el daño crítico de todos los lanzamientos de Ryu un X%")]
    [HeaderAttribute("Special Talent 2 - Heavenly Dexterity")]
    public float build2CriticalDamageBonification;
}

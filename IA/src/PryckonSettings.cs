using HeroSkills;
using System;
using UnityEngine;

/// <summary>
/// Balance data for this hero, loaded from Resources in PryckonController.CustomInitializeHero.
/// </summary>
[Serializable]
public class PryckonSettings : ScriptableObject,IHeroSettings
{
    /// <summary>
    /// Must match the path passed to Resources.Load in CustomInitializeHero.
    /// </summary>
    public const string gameSettingsFile = "Hero/PryckonSettings";
    /// <summary>
    /// Handed to every SkillController this hero creates.
    /// </summary>
    public InitHeroSettings initSettings;
    public DrunkBarrelsSettings drunkBarrelsSettings;
    public TurrentPKG03Settings turrentPKG03Settings;
    public MagneticAnomalySettings magneticAnomalySettings;
    public SupportDroidSettings supportDroidSettings;
    public PryckonSpecialTalentSettings pryckonSpecialTalentSettings;

    /// <summary>
    /// This explicit interface property forwards to the public initSettings field, so both names
    /// read and write the same value.
    /// </summary>
    InitHeroSettings IHeroSettings.initSettings
    {
        get
        {
            return initSettings;
        }

        set
        {
            this.initSettings = value;
        }
    }


}

/// <summary>
/// Clase que contiene los datos básicos de DrunkBarrels.
/// </summary>
[Serializable]
public class DrunkBarrelsSettings
{
    /// <summary>
    /// Referencia externa del prefab de la habilidad drunk Barrels.
    /// </summary>
    [Tooltip("Referencia externa del prefab de la habilidad drunk Barrels."), Header("Drunk Barrels Properties")]
    public GameObject barrelPrefab;
    /// <summary>
    /// Tiempo de animación
    /// </summary>
    [Tooltip("Tiempo de animación")]
    public float animationDuration;
    /// <summary>
    /// Número de barriles que lanza Pryckon cada vez que activa la habilidad.
    /// </summary>
    [Range(1, 5), Tooltip("Número de barriles que lanza Pryckon cada vez que activa la habilidad.")]
    public int barrelNumber;
    /// <summary>
    /// Angulo del cono
    /// </summary>
    [Range(0,90),Tooltip("Angulo del cono")]
    public float coneAngle;
    /// <summary>
    /// Duración del estado de drunk que se aplica al enemigo.
    /// </summary>
    [Range(1, 15), Tooltip("Duración del estado de drunk que se aplica al enemigo.")]
    public float drunkDuration;
    /// <summary>
    /// Define si el estado drunk se puede bloquear o no.
    /// </summary>
    [Tooltip("Define si el estado drunk se puede bloquear o no.")]
    public bool drunkBlockeable;
    /// <summary>
    /// Delay que aplica al enemigo en el estado de drunk.
    /// </summary>
    [Range(0.05f, 0.5f), Tooltip("Delay que aplica al enemigo en el estado de drunk.")]
    public float drunkDelay;
    /// <summary>
    /// Velocidad que lleva el barril.
    /// </summary>
    [Range(10, 30), Tooltip("Velocidad que lleva el barril.")]
    public float barrelSpeed;
    /// <summary>
    /// Define si el estado felled se puede bloquear.
    /// </summary>
    [Tooltip("Define si el estado felled se puede bloquear."), Header("Drunk Barrels Talent 1")]
    public bool felledBlockeable;
    /// <summary>
    /// Duración del estado de felled que se aplica al enemigo.
    /// </summary>
    [Range(1, 15), Tooltip("Duración del estado de felled que se aplica al enemigo.")]
    public float felledDuration;
    /// <summary>
    /// Cantidad de barriles extra
    /// </summary>
    [Range(1, 5), Tooltip("Cantidad de barriles extra"), Header("Drunk Barrels Talent 2")]
    public int extraBarrels;
}

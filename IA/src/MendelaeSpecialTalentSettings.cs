/*
 * Tuning values for Mendelae's special talents: the caster and ally energy-regeneration rates used
 * by EnragedRegenerationManager, and the team damage increase used by WrathfulAuraManager.
 */
using System;
using UnityEngine;

[Serializable]
public class MendelaeSpecialTalentSettings
{
    [Header("Special Talent 1 - Earth infected")]   
    [Tooltip("Incremento energía primer talento.")]
    [Range(0.0f, 3.0f)]
    public float energyIncrementCaster;
    [Tooltip("Incremento energía primer talento.")]
    [Range(0.0f, 3.0f)]
    public float energyIncrementAlly;

    [Header("Special Talent 2 - Vampiric Field")]
    [Tooltip("Incremento daño al equipo.")]
    [Range(0.0f, 1.0f)]
    public float teamDamageIncrement;
}

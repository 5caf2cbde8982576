/*
 * Inspector values for the Silent Voice projectile, read by SilentVoiceManager and
 * SilentVoiceController.
 */
using System;
using UnityEngine;

[Serializable]
public class SilentVoiceSettings
{
    [Header("Silent Voice Properties")]
    [Tooltip("Referencia externa del prefab del silencio.")]
    public Transform silentVoicePrefab;
    /// <summary>
    /// Added to the hero's position to give the launch point.
    /// </summary>
    [Tooltip("Posición donde aparece el silencio respecto a Mendelae.")]
    public Vector3 position;
    /// <summary>
    /// Caps the length of the velocity set in Sincronization.
    /// </summary>
    [Range(10.0f, 40.0f)]
    [Tooltip("Velocidad que toma la habilidad en linea recta.")]
    public float speed;
    [Tooltip("Duración que se aplica de silencio cuando NO es bonificado (NO  hay suelo al lanzar la habilidad).")]
    [Range(1.0f, 15.0f)]
    public float silenceTime;
    /// <summary>
    /// Chosen over silenceTime when the skill data's customActivated flag is on.
    /// </summary>
    [Tooltip("Duración que se aplica de silencio cuando SÍ es bonificado (SÍ hay suelo al lanzar la habilidad).")]
    [Range(1.0f, 15.0f)]
    public float bonusSilenceTime;
    [Tooltip("Indica si el silencio se puede bloquear")]
    public bool silenceBlockable;

    [Header("Silent Voice Talent 1")]
    [Range(0, 1)]
    [Tooltip("Ángulo de disparo para los disparos secundarios de silencio para Build 1. El rango seleccionado se aplica negado para el tiro inferior")]
    public float silenceShotAngle;
    [Range(0, 1)]
    [Tooltip("Factor de reducción para los tres disparos del cono de silencio")]
    public float sizeFactorReduction;
}

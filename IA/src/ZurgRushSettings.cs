/*
 * Inspector values for the Zurg's Rush skill. ZurgManager reads the spawn counts and the prefab,
 * and ZurgController reads the speed, timing, felled and talent values.
 */
using System;
using UnityEngine;

[Serializable]
public class ZurgRushSettings
{
    [Header("Zurg's Rush Properties")]
    [Range(1.0f, 10.0f)]
    [Tooltip("Número de bichos que se invocan cuando no está biomatter infection.")]
    public int normalNumber;
    [Tooltip("Númeor de bichos que se invocan cuando está biomatter infection.")]
    [Range(1.0f, 10.0f)]
    public int bonusNumber;
    [Tooltip("Rango de tiempo que tarda en aparecer el bicho.\nX es el mínimo Y el máximo.")]
    public Vector2 rangeAppearTime;
    [Tooltip("Referencia externa del prefab del zurg.")]
    public GameObject zurgPrefab;
    [Tooltip("Velocidad del zurg cuando está corriendo.")]
    [Range(3.0f, 20.0f)]
    public float zurgSpeed;
    [Tooltip("Duración del Dig del Zurg")]
    public float digDuration;
    [Tooltip("Indica el tiempo que está en el estado felled.")]
    [Range(0.5f, 4.0f)]
    public float felledTime;
    [Tooltip("Indica si se pueden bloquear los bichos al colisionar.")]
    public bool felledBlockable;

    [Header(" Zurg Rush Talent 1")]
    [Tooltip("Porcentaje de incremento de fuerza sobre el total para build 1")]
    public float strenghIncrement;
    [Tooltip("Porcentaje de incremento de agilidad sobre el total para build 1")]
    public float agilityIncrement;
    [Tooltip("Porcentaje de incremento del intelecto sobre el total para build 1")]
    public float intellectIncrement;
    [Tooltip("Porcentaje de incremento del aguante sobre el total para build 1")]
    public float enduranceIncrement;
    [Tooltip("Prefab de drenado de atributos de los Zurg Build1")]
    public GameObject rushAttributeDrain;
    [Tooltip("Duración de incremento de atributos para build 1")]
    public float buffDuration;

    [Header(" Zurg Rush Talent 2")]
    [Tooltip("Porcentaje de decremento de velocidad de rival para build 2")]
    public float slowDecrementPerc;
    /// <summary>
    /// Added to felledTime to give the total duration of the slow.
    /// </summary>
    [Tooltip("Duración del slow del rival para build 1")]
    public float slowDuration;
}

using UnityEngine;
using System;
using Random = UnityEngine.Random;

//Este es un Script de Test. Copiar y usarlo como guia si se requiere el uso de autocast spells para pruebas
public class AutoCast : MonoBehaviour
{
    /// <summary>
    /// Logs as an error so it shows whenever this component runs in a scene.
    /// </summary>
    void Start()
    {
        Debug.LogError("Este componente es solo para testing!");
    }
}

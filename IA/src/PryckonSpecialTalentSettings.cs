/*
 * Holds inspector-set values for Pryckon's two special talents. The anti-spells shell uses a
 * prefab and a shield time, which AntiSpellsShellManager uses as the delayed start duration. The
 * thirst for battle talent uses an acceleration time and coefficient, which ThirstForBattleManager
 * passes when it enables acceleration.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class PryckonSpecialTalentSettings {

	[Header("Special Talent 1 - Anti Spells Shell")]
    [Tooltip("Prefab del talento 1 especial.")]
    public GameObject specialShield;

    [Tooltip("Tiempo del escudo del talento 1 especial.")]
    public float shieldTime;

    [Header("Special Talent 2 - Thirst For Battle")]
    [Tooltip("Tiempo del talento 2 especial ")]
    public float timeAceleratePryckonTalent;

    [Tooltip("Coeficiente del talento 2 especial ")]   
    public float coefAceleratePryckonTalent;
}

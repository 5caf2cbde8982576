/*
 * Serializable talent values for Ylwa: fall and stun recovery bonuses for the Lycanthrope form and
 * a recoil reduction for Ferocity, one block that both talent managers receive.
 */
using UnityEngine;

[System.Serializable]
public class YlwaSpecialTalentSettings
{
	[Header("Special Talent 1 - Lycanthrope Form")]
	[Tooltip("incremento de velocidad para levantarse si se posee el talento")]
	[Range(0f, 1f)]
	public float fallRecoveryBonus;		
	[Tooltip("incremento de velocidad para levantarse si se posee el talento")]
	[Range(0f, 1f)]	
	public float stunRecoveryBonus;		

	[Header("Special Talent 2 - Ferocity")]
	[Tooltip("Reducción de recoil si se posee el talento")]
	[Range(0f, 2f)]
	public float recoilReduction;		
}

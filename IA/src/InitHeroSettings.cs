/*
 * A plain serializable class embedded in other serialized data. It holds four attributes with
 * sliders from 80 to 220, an avatar sprite, and basic and ultimate skill energy costs from 0 to
 * 100. Range limits only the Inspector, not values set from code.
 */
using UnityEngine;

[System.Serializable]
public class InitHeroSettings
{
  [Header("Attributtes")]

  [Range(80, 220)]  public int strength;
  [Range(80, 220)]  public int agility;
  [Range(80, 220)]  public int intellect;
  [Range(80, 220)]  public int endurance;

  [Header("Aesthetic properties")]

  public Sprite               avatar;
  
  [Header("Energy Skills Comsuption")]

  [Range(0, 100)] public float energyBasicOffensiveSkill = 33;
  [Range(0, 100)] public float energyBasicDefensiveSkill = 33;
  [Range(0, 100)] public float energyUltimateOffensiveSkill = 100;
  [Range(0, 100)] public float energyUltimateDefensiveSkill = 100;
}

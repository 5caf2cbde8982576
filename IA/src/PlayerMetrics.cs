using System;

/// <summary>
/// The measures of one player in a match: hero and team, combos, god blessings, shots made and
/// scored by type with their damage, skills, healing and the hardest hit on a goal.
/// </summary>
[Serializable]
public class PlayerMetrics
{
    public string playerName;
    public int characterNumber;
    public int team;
    public bool winner;
    public float matchmakingTime;

    // Combos, by BallController's combo tiers.
    public int blockComboMade;
    public int jumpComboMade;
    public int dashBlockComboMade;
    public int blockJumpComboMade;
    public int dashBlockJumpcomboMade;

    public int godBlessingsMade;
    public float staminaRecovered;
    public float energyRecovered;

    public int normalShotMade;
    public int normalShotScored;
    public float normalShotDamage;
    public int normalImprovedShotMade;
    public int normalImprovedShotScored;
    public float normalImprovedShotDamage;

    public int effectShotMade;
    public int effectShotScored;
    public float effectShotDamage;
    public int effectImprovedShotMade;
    public int effectImprovedShotScored;
    public float effectImprovedShotDamage;

    public int parabolicShotMade;
    public int parabolicShotScored;
    public float parabolicShotDamage;
    public int parabolicImprovedShotMade;
    public int parabolicImprovedShotScored;
    public float parabolicImprovedShotDamage;

    public int offensiveBasicSkillMade;
    public int offensiveBasicSkillScored;
    public float offensiveBasicSkillDamage;
    public int offensiveUltimateSkillMade;
    public int offensiveUltimateSkillScored;
    public float offensiveUltimateSkillDamage;
    public int defensiveBasicSkillMade;
    public int defensiveBasicSkillScored;
    public float defensiveBasicSkillDamage;
    public int defensiveUltimateSkillMade;
    public int defensiveUltimateSkillScored;
    public float defensiveUltimateSkillDamage;

    /// <summary>Goal hp the player added.</summary>
    public float healMade;

    // The hardest hit on a goal: the shot type as BallController.GetLastShotType gives it (-1
    // for a ball that is not a hero shot), and what the shot was.
    public int typeMaxDamage;
    public bool isSkillMaxDamage;
    public bool isCriticMaxDamage;
    public bool isImprovedMaxDamage;
    public float maxDamage;
}

using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The launch tester's panel: the hero, ball and goals report each launch step by step (type and
/// direction, base speed and damage, streak, combo, critic, skill bonuses, final values and the
/// damage the goal took) and the panel's text shows the breakdown of the last launch, to check
/// the launch rules while playing.
/// </summary>
public class TestLauncherController : MonoBehaviour
{
    #region Singleton

    private static TestLauncherController _instance = null;
    /// <summary>
    /// Found by scene search on first access and cached. It stays null if no instance is present.
    /// </summary>
    public static TestLauncherController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TestLauncherController>();
            }

            return _instance;
        }
    }

    #endregion

    /// <summary>
    /// Launch type names by number: the HeroLaunchData.LaunchType shots (0-3), then serve,
    /// clearance, reflect and a skill's speed change of the ball.
    /// </summary>
    private static readonly string[] LaunchTypeNames = { "Pass", "Normal", "Effect", "Parabolic", "Serve", "Clearance", "Reflect", "SkillSpeedChange" };

    [SerializeField] private Text launchInfoText = null;

    private int launchType;
    private Vector3 direction;
    private bool hasStreak;
    private bool hasCombo;

    private float baseSpeed;
    private float baseDamage;
    private float streakSpeed;
    private float streakSpeedBonification;
    private float streakDamage;
    private float streakDamageBonification;
    private float speedBonificationCombo;
    private float damageBonificationCombo;
    private float intelectComboIncrement;
    private int comboBonusType;
    private float criticProbability;
    private float damageWithoutCritic;
    private float criticalFactor;
    private float skillSpeedBonification;
    private float skillDamageBonification;
    private float finalSpeed;
    private float finalDamage;

    private bool goalHit;
    private float goalDamage;
    private float goalDamageMultiplicator;
    private float goalImpactZ;

    /// <summary>
    /// Starts the breakdown of a new launch. Serves and clearances carry no streak and no combo.
    /// </summary>
    public void NewLaunch(int type, Vector2 launchDirection, bool withStreak = true, bool withCombo = true)
    {
        launchType = type;
        // The launch direction is on the ground: its y is the world z.
        direction = new Vector3(launchDirection.x, 0, launchDirection.y);
        hasStreak = withStreak;
        hasCombo = withCombo;

        baseSpeed = baseDamage = 0f;
        streakSpeed = streakSpeedBonification = streakDamage = streakDamageBonification = 0f;
        speedBonificationCombo = damageBonificationCombo = intelectComboIncrement = 0f;
        comboBonusType = 0;
        criticProbability = damageWithoutCritic = criticalFactor = 0f;
        skillSpeedBonification = skillDamageBonification = 0f;
        finalSpeed = finalDamage = 0f;
        goalHit = false;

        Refresh();
    }

    /// <summary>
    /// The ball in flight changed course or speed (reflect, skill); its breakdown goes on with the
    /// new type and direction, and a goal hit is awaited again.
    /// </summary>
    public void NewType(int type, Vector3 newDirection)
    {
        launchType = type;
        direction = newDirection;
        goalHit = false;
        Refresh();
    }

    public void SetBaseSpeedDamage(float speed, float damage)
    {
        baseSpeed = speed;
        baseDamage = damage;
        Refresh();
    }

    public void SetSpeedStreak(float speed, float bonification)
    {
        streakSpeedBonification = bonification;
        streakSpeed = speed * (1f + bonification);
        Refresh();
    }

    public void SetDamageStreak(float damage, float bonification)
    {
        streakDamageBonification = bonification;
        streakDamage = damage * (1f + bonification);
        Refresh();
    }

    public void SetComboBonificacion(float speedBonification, float damageBonification, float intelectIncrement, int bonusType)
    {
        speedBonificationCombo = speedBonification;
        damageBonificationCombo = damageBonification;
        intelectComboIncrement = intelectIncrement;
        comboBonusType = bonusType;
        Refresh();
    }

    public void SetCriticProbability(float probability)
    {
        criticProbability = probability;
        Refresh();
    }

    public void SetCriticDamage(float damageBeforeCritic, float factor)
    {
        damageWithoutCritic = damageBeforeCritic;
        criticalFactor = factor;
        Refresh();
    }

    public void SetSkillSpeedBonification(float bonification)
    {
        skillSpeedBonification = bonification;
        Refresh();
    }

    public void SetSkillDamageBonification(float bonification)
    {
        skillDamageBonification = bonification;
        Refresh();
    }

    public void SetFinal(float speed, float damage)
    {
        finalSpeed = speed;
        finalDamage = damage;
        Refresh();
    }

    /// <summary>
    /// The damage the goal took, its center multiplicator and the ball's z at the impact.
    /// </summary>
    public void SetGoalDamage(float damage, float multiplicator, float impactZ)
    {
        goalHit = true;
        goalDamage = damage;
        goalDamageMultiplicator = multiplicator;
        goalImpactZ = impactZ;
        Refresh();
    }

    private void Refresh()
    {
        string typeName = launchType >= 0 && launchType < LaunchTypeNames.Length ? LaunchTypeNames[launchType] : launchType.ToString();

        StringBuilder text = new StringBuilder();
        text.AppendLine("Launch: " + typeName + " " + direction);
        text.AppendLine("Base speed: " + baseSpeed + "  damage: " + baseDamage);
        if (hasStreak)
        {
            text.AppendLine("Streak speed: " + streakSpeed + " (+" + streakSpeedBonification + ")  damage: " + streakDamage + " (+" + streakDamageBonification + ")");
        }
        if (hasCombo)
        {
            text.AppendLine("Combo " + comboBonusType + " speed: +" + speedBonificationCombo + "  damage: +" + damageBonificationCombo + "  intellect: +" + intelectComboIncrement);
        }
        text.AppendLine("Critic probability: " + criticProbability + "  factor: " + criticalFactor + "  damage before critic: " + damageWithoutCritic);
        text.AppendLine("Skill speed: +" + skillSpeedBonification + "  damage: +" + skillDamageBonification);
        text.AppendLine("Final speed: " + finalSpeed + "  damage: " + finalDamage);
        if (goalHit)
        {
            text.AppendLine("Goal damage: " + goalDamage + " (x" + goalDamageMultiplicator + " at z " + goalImpactZ + ")");
        }

        launchInfoText.text = text.ToString();
    }
}

/*
 * Holds Pryckon's visual side: the transform barrels start from, the skill visuals built from
 * settings, and a flag that mutes some base hero effects. SetSettings must run before
 * SkillsVisualsInitialization, because building the DrunkBarrels visual reads
 * settings.drunkBarrelsSettings. While the droid-ball flag is true, the dash, block and
 * god-blessing effect overrides skip their base effect.
 */
using HeroSkills;
using UnityEngine;


public class Pryckon : HeroVisual
{
    #region PROPIEDADES
    /// <summary>
    /// Referencia posición donde aparecen los barriles.
    /// </summary>
    [SerializeField,Tooltip("Referencia posición donde aparecen los barriles.")]
    public Transform barrelReference;
    /// <summary>
    /// Given by SetSettings; it stays null until that call, so skill visuals cannot be built before
    /// it.
    /// </summary>
    PryckonSettings settings;
    SkillVisual drunkBarrelsSkillVisual;
    SkillVisual magneticAnomalySkillVisual;
    SkillVisual antiSpellsShellSkillVisual;
    bool droidWithBall=false;
    #endregion
    /// <summary>
    /// Se recibe el settings pertinente
    /// </summary>
    /// <param name="settings"></param>
    public void SetSettings(PryckonSettings settings)
    {
        this.settings = settings;
        // Each new settings assignment also clears the droid-ball flag, so effects play normally
        // until SetSupportDroidHaveBall(true) is called again.
        droidWithBall = false;
    }

    public override void SkillsVisualsInitialization()
    {
        // Each skill visual wraps its concrete visual in a SkillVisual, which PryckonController
        // passes to the matching SkillController.
        DrunkBarrelsVisual skillDrunkBarrels = new DrunkBarrelsVisual(this, settings.drunkBarrelsSettings, soundManager);
        drunkBarrelsSkillVisual = new SkillVisual(skillDrunkBarrels);
        MagneticAnomalyVisual skillMagneticAnomaly = new MagneticAnomalyVisual(this);
        magneticAnomalySkillVisual = new SkillVisual(skillMagneticAnomaly);
    }

    public SkillVisual GetDrunkBarrelsSkillVisual()
    {
        return drunkBarrelsSkillVisual;
    }
    public SkillVisual GetMagneticAnomalySkillVisual()
    {
        return magneticAnomalySkillVisual;
    }
    public SkillVisual GetAntiSpellsShellVisual()
    {
        return antiSpellsShellSkillVisual;
    }
    /// <summary>
    /// Función que informa si tiene droid
    /// </summary>
    /// <param name="value"></param>
    public void SetSupportDroidHaveBall(bool value)
    {
        droidWithBall = value;
    }
    /// <summary>
    /// Dash, block and god-blessing share one rule: while droidWithBall is true the base effect is
    /// skipped entirely.
    /// </summary>
    public override void DashEffect() 
    {
        if (!droidWithBall)
            base.DashEffect();
    }

    public override void BlockEffect(Vector2 direction)
    {
        if (!droidWithBall)
            base.BlockEffect(direction);
    }
    public override void GodBlessingEffect()
    {
        if (!droidWithBall)
            base.GodBlessingEffect();
    }
}

/// <summary>
/// Defines the gameplay side of the Darcey hero: constant capability flags that the rest of the
/// game queries, loading of the settings asset, and assembly of the skill controllers.
/// CustomInitializeHero loads DarceySettings and hands the same instance to the Darcey visual
/// component. SkillsControllersInitialization then pairs each skill manager with a SkillController
/// and registers it in a Skills container. Both methods share the settings and visual properties,
/// so the settings must be loaded before the controllers are built.
/// </summary>
public class DarceyController : HeroCharacter
{
    /// <summary>
    /// This one field drives all three identity getters: GetCharacterNumber uses the enum's integer
    /// value, and both name getters use ToString.
    /// </summary>
    private HeroNames.Names characterName = HeroNames.Names.Darcey;

    public Darcey visual { get; set; }

    public DarceySettings settings { get; set; }

    /// <summary>
    /// The overrides below return fixed answers. The four that return true mark the basic
    /// defensive, basic offensive and both ultimate skills as field control. The ultimate defensive
    /// skill is the only one that stops skills, and both offensive skills aim at the goal rather
    /// than at a player.
    /// </summary>
    public override bool MyBasicOffensiveTakesHP()
    {
        return false;
    }

    public override bool MyUltimateOffensiveTakesHP()
    {
        return false;
    }

    public override bool CanTeleportToBallWithBasicSkill()
    {
        return false;
    }

    public override bool CanTeleportToBallWithUltimateSkill()
    {
        return false;
    }

    public override bool CanBlockBallWithBasicSkill()
    {
        return false;
    }

    public override bool CanBlockBallWithUltimateSkill()
    {
        return false;
    }

    public override bool CanInterceptBallWithBasicSkill()
    {
        return false;
    }

    public override bool CanInterceptBallWithUltimateSkill()
    {
        return false;
    }

    public override bool HasFieldControlBasicDefensiveSkill()
    {
        return true;
    }

    public override bool HasFieldControlBasicOffensiveSkill()
    {
        return true;
    }

    public override bool HasEmpoweringUltimateDefensiveSkill()
    {
        return false;
    }

    public override bool HasFieldControlUltimateDefensiveSkill()
    {
        return true;
    }

    /// <summary>
    /// The spelling "Ofensive" has to match the base member exactly, or the override does not
    /// compile.
    /// </summary>
    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return true;
    }

    public override bool HasHealBasicDefensive()
    {
        return false;
    }

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    public override bool IsBasicOffensiveAutoTarget()
    {
        return false;
    }

    public override bool MyBasicDefensiveStopSkills()
    {
        return false;
    }

    public override bool MyUltimateDefensiveStopSkills()
    {
        return true;
    }

    public override bool MyBasicDefensiveRemoveEffects()
    {
        return false;
    }

    public override bool AIMUltimateOffensiveToPlayer()
    {
        return false;
    }

    public override bool AIMUltimateOffensiveToGoal()
    {
        return true;
    }

    public override bool AIMBasicOffensiveToPlayer()
    {
        return false;
    }

    public override bool AIMBasicOffensiveToGoal()
    {
        return true;
    }

    public override int GetCharacterNumber()
    {
        return (int)this.characterName;
    }

    public override string GetCharacterName()
    {
        return this.characterName.ToString();
    }

    /// <summary>
    /// Returns the same string as GetCharacterName.
    /// </summary>
    public override string GetCharacterNameNormal()
    {
        return this.characterName.ToString();
    }

    protected override void CustomInitializeHero()
    {
        // The path is the same as DarceySettings.gameSettingsFile. If the asset is not at that
        // Resources path, Resources.Load returns null, and every later read of a settings block
        // fails.
        this.settings = (DarceySettings)UnityEngine.Resources.Load("Hero/DarceySettings", typeof(DarceySettings));

        this.visual = this.heroVisual.GetComponent<Darcey>();
        // The visual gets the same settings instance as the controller, so both read one asset.
        this.visual.SetSettings(this.settings);
    }

    public override void SkillsControllersInitialization()
    {
        // A capacity of 6 matches the six controllers assigned below: two basic, two ultimate and
        // two special.
        this.Skills = new HeroSkills.Skills(this, 6);

        HeroSkills.VampiricStrikesManager basicOffensiveController = new HeroSkills.VampiricStrikesManager(this.settings.VampiricStrikesSettings, this, base.heroVisual.spawnPool, this.soundManager);
        HeroSkills.SkillController basicOffensive = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.BasicOffensive, basicOffensiveController, this.visual.GetVampiricStrikesVisual(), this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(basicOffensive);

        HeroSkills.DevourManager devourController = new HeroSkills.DevourManager(this.settings.DevourSettings, this.gameSettings, this, base.heroVisual.spawnPool, this.soundManager);
        HeroSkills.SkillController basicDefensive = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.BasicDefensive, devourController, this.visual.GetDevourVisual(), this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(basicDefensive);
        // This back-reference has to be set before any Devour bat is spawned. Each bat gets this
        // SkillController from DevourManager and uses its controllable to request the return bat.
        devourController.AssignDevourSkillController(basicDefensive);

        HeroSkills.SacrificeManager ultimateOffensiveController = new HeroSkills.SacrificeManager(this.settings.SacrificeSettings, this, base.heroVisual.spawnPool, this.soundManager);
        // Sacrifice is given no skill visual. Its cast effect is spawned by
        // SacrificeManager.CustomConfirmAction instead.
        HeroSkills.SkillController ultimateOffensive = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.UltimateOffensive, ultimateOffensiveController, null, this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(ultimateOffensive);

        HeroSkills.SeductionManager ultimateDefensiveController = new HeroSkills.SeductionManager(this.settings.SeductionSettings, this, base.heroVisual.spawnPool, this.soundManager);
        HeroSkills.SkillController ultimateDefensive = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.UltimateDefensive, ultimateDefensiveController, this.visual.GetSeductionVisual(), this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(ultimateDefensive);

        // Both special talents read the shared DarceySpecialTalentSettings and are built with no
        // visual.
        HeroSkills.OmnipotentManager special1Controller = new HeroSkills.OmnipotentManager(this.settings.DarceySpecialTalentSettings, this.gameSettings, this, this.match);
        HeroSkills.SkillController special1 = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.Special1, special1Controller, null, this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(special1);

        HeroSkills.PredatorManager special2Controller = new HeroSkills.PredatorManager(this.settings.DarceySpecialTalentSettings, this.gameSettings, this, this.match);
        HeroSkills.SkillController special2 = new HeroSkills.SkillController(this.gameSettings, SkillData.SkillType.Special2, special2Controller, null, this, this.heroNetwork, this.match, this.settings.initSettings);
        this.Skills.AssingController(special2);
    }
}

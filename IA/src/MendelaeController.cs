/*
 * Game-side character for the hero. When the hero initializes, it loads its settings asset and
 * finds its visual component. It then builds six skill controllers, one per skill type, each
 * pairing a manager with the shared game settings, network, match and init settings. Only the
 * ultimate offensive gets a visual object, taken from the visual component, so that component must
 * exist and its visuals must be built before the controllers are. The rest of the class overrides
 * fixed yes-or-no answers about the hero's kit.
 */
using HeroSkills;
using UnityEngine;

public class MendelaeController : HeroCharacter
{    
    public MendelaeSettings settings;

    HeroNames.Names characterName = HeroNames.Names.Mendelae;   

    public Mendelae visual { get; set; }

    public override int GetCharacterNumber()
    {
        return 2;
    }

    public override string GetCharacterName()
    {
        return HeroNames.Names.Mendelae.ToString();
    }

    public override string GetCharacterNameNormal()
    {
        return HeroNames.Names.Mendelae.ToString();
    }

    protected override void CustomInitializeHero()
    {
        // Uses the same path as MendelaeSettings.gameSettingsFile. If no asset of that type is
        // found there, settings is null and the skill setup below throws.
        settings = (MendelaeSettings)Resources.Load("Hero/MendelaeSettings", typeof(MendelaeSettings));
        // The ultimate offensive controller reads its visual object from this component, so the
        // component has to be on the hero's visual object.
        visual = heroVisual.GetComponent<Mendelae>();
    }

    public override void SkillsControllersInitialization() 
    {
        // Six controllers are assigned below, one per skill type.
        Skills = new Skills(this,6);

        SilentVoiceManager silentVoice = new SilentVoiceManager(settings.silentVoiceSettings, this, match, heroVisual.spawnPool, soundManager);
        // The basic defensive is built with null in place of a visual object, as every skill
        // except the ultimate offensive is.
        SkillController silentVoiceController = new SkillController(gameSettings, SkillData.SkillType.BasicDefensive, silentVoice, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(silentVoiceController);

        // The prison manager is kept in a local so the Zurg controller can be handed to it once
        // that controller exists.
        DoradussPrisonManager doradussPrison = new DoradussPrisonManager(settings.doradusPrisonSettings, this, heroVisual.spawnPool,soundManager);
        SkillController doradussPrisonController = new SkillController(gameSettings, SkillData.SkillType.BasicOffensive, doradussPrison, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(doradussPrisonController);

        BiomatterInfectionManager biomatterInfectionManager = new BiomatterInfectionManager(settings.biomatterInfectionSettings, this, heroVisual.spawnPool, soundManager);
        SkillController biomatterInfectionController = new SkillController(gameSettings, SkillData.SkillType.UltimateOffensive, biomatterInfectionManager, visual.GetBiomatterInfectionVisual(), this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(biomatterInfectionController);

        ZurgManager zurgManager = new ZurgManager(settings.zurgRushSettings, this, heroVisual.spawnPool, soundManager);
        SkillController zurgController = new SkillController(gameSettings, SkillData.SkillType.UltimateDefensive, zurgManager, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(zurgController);
        // Has to follow the Zurg controller's creation. Traps spawned with the talent call through
        // this controller to summon a Zurg, so it must be set before any prison is cast.
        doradussPrison.AssignZurgSkillController(zurgController);

        EnragedRegenerationManager enragedRegenerationManager = new EnragedRegenerationManager(settings.mendelaeSpecialTalentSettings, this, heroVisual.spawnPool, soundManager);
        SkillController enragedRegenerationController = new SkillController(gameSettings, SkillData.SkillType.Special1, enragedRegenerationManager, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(enragedRegenerationController);

        // Both special slots read the same special-talent settings; this manager is given only the
        // settings and the hero.
        WrathfulAuraManager wrathfulAuraManager = new WrathfulAuraManager(settings.mendelaeSpecialTalentSettings, this);
        SkillController wrathfulAuraController = new SkillController(gameSettings, SkillData.SkillType.Special2, wrathfulAuraManager, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(wrathfulAuraController);
    }

    #region Hero Properties

    /// <summary>
    /// In this block, no skill heals, costs HP, teleports to the ball, blocks it or intercepts it.
    /// The basic defensive also does not remove effects.
    /// </summary>
    public override bool MyBasicDefensiveRemoveEffects()
    {
        return false;
    }

    public override bool HasEmpoweringUltimateDefensiveSkill()
    {
        return false;
    }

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

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    public override bool CanTeleportToBallWithUltimateSkill()
    {
        return false;
    }

    /// <summary>
    /// The basic offensive is the only auto-targeted skill. All four main skills claim field
    /// control, and both defensive skills stop skills.
    /// </summary>
    public override bool IsBasicOffensiveAutoTarget()
    {
        return true;
    }

    public override bool CanBlockBallWithBasicSkill()
    {
        return false;
    }

    public override bool CanBlockBallWithUltimateSkill()
    {
        return false;
    }

    public override bool HasFieldControlUltimateDefensiveSkill()
    {
        return true;
    }

    public override bool HasFieldControlBasicDefensiveSkill()
    {
        return true;
    }

    public override bool CanInterceptBallWithBasicSkill()
    {
        return false;
    }

    public override bool CanInterceptBallWithUltimateSkill()
    {
        return false;
    }

    public override bool MyBasicDefensiveStopSkills()
    {
        return true;
    }

    public override bool MyUltimateDefensiveStopSkills()
    {
        return true;
    }

    public override bool HasHealBasicDefensive()
    {
        return false;
    }

    public override bool HasFieldControlBasicOffensiveSkill()
    {
        return true;
    }

    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return true;
    }

    #region AIM PROPERTIES

    /// <summary>
    /// All four aim answers are false, so neither offensive skill aims at a player or at the goal.
    /// </summary>
    public override bool AIMUltimateOffensiveToPlayer()
    {
        return false;
    }

    public override bool AIMUltimateOffensiveToGoal()
    {
        return false;
    }

    public override bool AIMBasicOffensiveToPlayer()
    {
        return false;
    }

    public override bool AIMBasicOffensiveToGoal()
    {
        return false;
    }
    #endregion
    #endregion
}

/*
 * Character class for this hero. It answers a fixed set of capability questions, loads its
 * settings asset and wires six skill controllers. CustomInitializeHero must run before
 * SkillsControllersInitialization, since the latter reads settings and visual, which are set only
 * there. Each controller pairs a manager with a skill slot type and an optional visual. The
 * ultimate defensive and the two special slots get no visual.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

public class RyunosukeController : HeroCharacter
{
    
    private HeroNames.Names characterName = HeroNames.Names.Ryunosuke;
    private HeroNames.NamesNormal characterNameNormal;


    public Ryunosuke visual;
    
    private RyunosukeSettings settings;
   
    /// <summary>
    /// These overrides return constant answers about this hero's skills; only four of them return
    /// true: HasEmpoweringUltimateDefensiveSkill, CanTeleportToBallWithBasicSkill,
    /// IsBasicOffensiveAutoTarget and CanInterceptBallWithBasicSkill.
    /// </summary>
    public override bool MyBasicDefensiveRemoveEffects()
    {
        return false;
    }

    public override bool HasEmpoweringUltimateDefensiveSkill()
    {
        return true;
    }

    public override bool CanTeleportToBallWithBasicSkill()
    {
        return true;
    }

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    public override bool CanTeleportToBallWithUltimateSkill()
    {
        return false;
    }

    public override bool HasFieldControlBasicOffensiveSkill()
    {
        return false;
    }

    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return false;
    }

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
        return false;
    }

    public override bool HasFieldControlBasicDefensiveSkill()
    {
        return false;
    }

    public override bool CanInterceptBallWithBasicSkill()
    {
        return true;
    }

    public override bool CanInterceptBallWithUltimateSkill()
    {
        return false;
    }

    public override bool MyBasicDefensiveStopSkills()
    {
        return false;
    }

    public override bool MyUltimateDefensiveStopSkills()
    {
        return false;
    }

    public override bool HasHealBasicDefensive()
    {
        return false;
    }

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

    public override bool MyBasicOffensiveTakesHP()
    {
        return false;
    }

    public override bool MyUltimateOffensiveTakesHP()
    {
        return false;
    }

    public override string GetCharacterName()
    {
        return characterName.ToString();
    }

    public override string GetCharacterNameNormal()
    {
        return characterNameNormal.ToString();
    }

    public override int GetCharacterNumber()
    {
        // The number is the enum's underlying integer value, so it depends on Ryunosuke's position
        // in HeroNames.Names.
        return (int)characterName;
    }

    protected override void CustomInitializeHero()
    {
        // The path is the same as RyunosukeSettings.gameSettingsFile; if the asset cannot be
        // found, settings stays null and later reads of its fields throw.
        settings = (RyunosukeSettings)Resources.Load("Hero/RyunosukeSettings",typeof(RyunosukeSettings));
        // The Ryunosuke component on heroVisual needs these settings for the skill visuals it
        // builds.
        visual = heroVisual.GetComponent<Ryunosuke>();
        visual.SetSettings(settings);
    }

    public override void SkillsControllersInitialization()
    {
        // The 6 matches the six AssingController calls below.
        Skills = new HeroSkills.Skills(this, 6);

        HeroSkills.YureiDamaManager yureiDamaManager = new HeroSkills.YureiDamaManager(gameSettings, settings, this, heroCondition, visual, match, soundManager, heroVisual.spawnPool);
        
        // visual.GetYureiDamaVisual() returns null unless Ryunosuke.SkillsVisualsInitialization
        // has already run.
        HeroSkills.SkillController yureiDamaController = new HeroSkills.SkillController(gameSettings,SkillData.SkillType.BasicOffensive,
            yureiDamaManager, visual.GetYureiDamaVisual(), this, heroNetwork, match, settings.initSettings);
        
        Skills.AssingController(yureiDamaController);
        
        HeroSkills.ShunpoManager shunpoManager = new HeroSkills.ShunpoManager( settings.shunpoSettings, this, heroMovement, heroCondition, heroNetwork, match);

        HeroSkills.SkillController shunpoController = new HeroSkills.SkillController(gameSettings, SkillData.SkillType.BasicDefensive,
            shunpoManager, visual.GetShunpoVisual(), this, heroNetwork, match, settings.initSettings);

        Skills.AssingController( shunpoController);
        
        // Izanami takes the whole settings object because it reads both izanamiSettings and the
        // shared ballDestroyEffect.
        HeroSkills.IzanamiManager izanamiManager = new HeroSkills.IzanamiManager(settings, this, match, heroVisual.spawnPool);
        
        HeroSkills.SkillController izanamiController = new HeroSkills.SkillController(gameSettings, SkillData.SkillType.UltimateOffensive,
            izanamiManager, visual.GetIzanamiVisual(), this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(izanamiController);

        HeroSkills.SaidaiManager saidaiManager = new HeroSkills.SaidaiManager( settings.saidaiSettings, this, heroCondition, heroVisual.spawnPool, soundManager);

        // A null visual is passed, so this skill's controller has no visual wrapper.
        HeroSkills.SkillController saidaiController = new HeroSkills.SkillController(gameSettings,
            SkillData.SkillType.UltimateDefensive, saidaiManager, null, this, heroNetwork, match, settings.initSettings );

        Skills.AssingController(saidaiController);
        
        HeroSkills.TranceManager tranceManager = new HeroSkills.TranceManager( gameSettings, settings, this, visual, match, heroVisual.spawnPool, soundManager);

        HeroSkills.SkillController tranceController = new HeroSkills.SkillController(gameSettings,
            SkillData.SkillType.Special1, tranceManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(tranceController);

        // Heavenly Dexterity receives only the special talent settings and the hero.
        HeroSkills.HeavenlyDexteryManager build2BasicOffensiveSpecialManager =
            new HeroSkills.HeavenlyDexteryManager(settings.ryunosukeSpecialTalentsSettings, this);

        HeroSkills.SkillController heavenlyDexteryController = new HeroSkills.SkillController(gameSettings, SkillData.SkillType.Special2,
            build2BasicOffensiveSpecialManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(heavenlyDexteryController);
    }

    
}

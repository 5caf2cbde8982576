/*
 * Wires up one hero, the Zythrall character: it reports fixed capability flags that other game
 * code can query, exposes its name and number from one enum value, and builds that hero's skill
 * set. Initialization runs in two steps: CustomInitializeHero finds the Zythrall visual component,
 * loads the ZythrallSettings asset and hands it to that visual. SkillsControllersInitialization
 * then builds one manager per skill from the matching settings section and wraps each in a
 * SkillController. The ultimate offensive is the only skill that is given a visual object, taken
 * from the Zythrall visual.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

public class ZythrallController : HeroCharacter
{
    /// <summary>
    /// Single source for every accessor below; GetCharacterNumber casts it to its underlying int
    /// and both name methods return its ToString text.
    /// </summary>
    private HeroNames.Names characterName = HeroNames.Names.Zythrall;

    // Visual del héroe
    public Zythrall visual
    {
        get;
        private set;
    }

    
    public ZythrallSettings settings
    {
        get;
        set;
    }


    #region Habilidades 

    /// <summary>
    /// Constant answers that describe this hero's kit; everything returns false except basic
    /// offensive field control, basic offensive auto target, ultimate defensive healing and aiming
    /// the ultimate offensive at the goal.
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

    public override bool CanTeleportToBallWithUltimateSkill()
    {
        return false;
    }

    public override bool HasFieldControlBasicOffensiveSkill()
    {
        return true;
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
        return false;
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

    public override bool HasHealUltimateDefensive()
    {
        return true;
    }

    #endregion

    #region Intelligence Skills

    public override bool AIMUltimateOffensiveToPlayer()
    {
        return false;
    }

    /// <summary>
    /// The only aiming flag that returns true, so the ultimate offensive is aimed at the goal and
    /// never at a player.
    /// </summary>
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
        return false;
    }

    #endregion

    #region Accessors

    public override int GetCharacterNumber()
    {
        return (int)characterName;
    }

    public override string GetCharacterName()
    {
        return characterName.ToString();
    }

    /// <summary>
    /// Returns exactly the same text as GetCharacterName.
    /// </summary>
    public override string GetCharacterNameNormal()
    {
        return characterName.ToString();
    }
    #endregion

    #region Initialization

    /// <summary>
    /// Must run before the visual's SkillsVisualsInitialization, because that method reads
    /// settings.madnessCoreSettings from the object set here.
    /// </summary>
    protected override void CustomInitializeHero()
    {
        visual = heroVisual.GetComponent<Zythrall>();

        // Same path as ZythrallSettings.gameSettingsFile; if no asset is found, settings becomes
        // null and the later reads of its sections throw.
        settings = (ZythrallSettings)Resources.Load("Hero/ZythrallSettings", typeof(ZythrallSettings));

        visual.SetSettings(settings);
    }

    /// <summary>
    /// Relies on settings already loaded by CustomInitializeHero; the capacity of 6 matches the six
    /// controllers assigned below, in the order basic offensive, basic defensive, ultimate
    /// offensive, ultimate defensive, Special1, Special2.
    /// </summary>
    public override void SkillsControllersInitialization()
    {
        Skills = new HeroSkills.Skills(this, 6);

        // Basic Offensive
        ZyhonEnhancersManager zyhonEnhancerManager = new ZyhonEnhancersManager(settings.zyhonEnhancerSettings, this, heroVisual.spawnPool, soundManager);

        // The null argument is the skill visual slot; only the ultimate offensive fills it.
        SkillController basicOffensiveSkillConytroller = new SkillController(gameSettings, SkillData.SkillType.BasicOffensive, zyhonEnhancerManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(basicOffensiveSkillConytroller);

        // Basic Defensive
        GravitationalPylonManager gravitationalPylonManager = new GravitationalPylonManager(settings.gravitationalPylonSettings, this, heroVisual.spawnPool, soundManager);

        SkillController basicDefensiveSkillConytroller = new SkillController(gameSettings, SkillData.SkillType.BasicDefensive, gravitationalPylonManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(basicDefensiveSkillConytroller);

        // Ultimate Offensive
        MadnessCoreManager madnessCoreManager = new MadnessCoreManager(settings.madnessCoreSettings, this, match, heroVisual.spawnPool);

        // GetMadnessCoreVisual returns null unless the visual's SkillsVisualsInitialization has
        // already run.
        SkillController ultimateOffensiveSkillConytroller = new SkillController(gameSettings, SkillData.SkillType.UltimateOffensive, madnessCoreManager, visual.GetMadnessCoreVisual(), this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(ultimateOffensiveSkillConytroller);

        // Ultimate Defensive
        MechanivalSlaveManager mechanivalSlaveManager = new MechanivalSlaveManager(settings.mechanicalSlavesSettings, this, heroVisual.spawnPool, soundManager);

        SkillController ultimateDefensiveSkillConytroller = new SkillController(gameSettings, SkillData.SkillType.UltimateDefensive, mechanivalSlaveManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(ultimateDefensiveSkillConytroller);

        // Special 1
        RunicProtectionManager runicProtectionManager = new RunicProtectionManager(settings.zythrallSpecialTalentSettings, this, match, heroVisual.spawnPool);

        // Both special skills read the same zythrallSpecialTalentSettings section.
        SkillController special1SkillConytroller = new SkillController(gameSettings, SkillData.SkillType.Special1, runicProtectionManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(special1SkillConytroller);

        // Special 2
        GemPowerManager gemPowerManager = new GemPowerManager(settings.zythrallSpecialTalentSettings, this, visual, match, heroVisual.spawnPool);

        // Unlike the other managers, GemPowerManager is also given the Zythrall visual component.
        SkillController special2SkillConytroller = new SkillController(gameSettings, SkillData.SkillType.Special2, gemPowerManager, null, this, heroNetwork, match, settings.initSettings);

        Skills.AssingController(special2SkillConytroller);
    }
    #endregion
}

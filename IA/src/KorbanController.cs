/*
 * Hero character subclass for Korban. Its overrides give fixed yes/no answers to capability
 * queries about its skills, such as blocking, intercepting, aim target, healing and teleporting,
 * and expose a name and number taken from the characterName enum. CustomInitializeHero fetches the
 * Korban visual component, loads KorbanSettings from Resources and hands them to the visual.
 * SkillsControllersInitialization then builds six SkillControllers, each pairing a manager built
 * from one settings section with the matching visual, or with no visual for the two special
 * talents. Because every manager reads the loaded settings, they must be loaded before the
 * controllers are built.
 */
using FMOD.Studio;
using PathologicalGames;
using UnityEngine;
using HeroSkills;

public class KorbanController : HeroCharacter
{
    public Korban visual { get; set; }
    public KorbanSettings settings;
    private HeroNames.Names characterName;

    #region TALENT's INTERFACE IMPLEMENTATION
    //Habilidad básica defensiva
    public override bool MyBasicDefensiveRemoveEffects()
    {
        return false;
    }

    //Habilidad ultimate defensiva
    public override bool HasEmpoweringUltimateDefensiveSkill()
    {
        return false;
    }

    //Habilidad básica ofensiva
    public override bool MyBasicOffensiveTakesHP()
    {
        return false;
    }
#endregion
    //Habilidad ultimate ofensiva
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

    public override bool IsBasicOffensiveAutoTarget()
    {
        return false;
    }
    /// <summary>
    /// Both the basic and the ultimate skill report that they can block the ball.
    /// </summary>
    public override bool CanBlockBallWithBasicSkill()
    {
        return true;
    }
    public override bool CanBlockBallWithUltimateSkill()
    {
        return true;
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
    /// <summary>
    /// Only the ultimate can intercept the ball; the basic skill cannot.
    /// </summary>
    public override bool CanInterceptBallWithUltimateSkill()
    {
        return true;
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
    public override bool HasFieldControlBasicOffensiveSkill()
    {
        return false;
    }
    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return false;
    }
    public override bool AIMUltimateOffensiveToPlayer()
    {
        return false;
    }
    /// <summary>
    /// Both offensive skills aim at the goal rather than at a player.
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
        return true;
    }
    /// <summary>
    /// The number is the enum's underlying integer, while GetCharacterName and
    /// GetCharacterNameNormal both return the same enum name text.
    /// </summary>
    public override int GetCharacterNumber()
    {
        return (int)characterName;
    }
    public override string GetCharacterName()
    {
        return characterName.ToString();
    }
    public override string GetCharacterNameNormal()
    {
        return characterName.ToString();
    }

    protected override void CustomInitializeHero()
    {
        // heroVisual must carry a Korban component. If it does not, the property stays null and
        // the SetSettings call below throws.
        visual = heroVisual.GetComponent<Korban>();

        // Loads the asset at the Resources path held in gameSettingsFile. A missing asset yields
        // null, and the cast passes that null through.
        settings = (KorbanSettings)Resources.Load(KorbanSettings.gameSettingsFile, typeof(KorbanSettings));
        // The settings must be in place before SkillsControllersInitialization, which reads every
        // skill section from this field.
        visual.SetSettings(settings);
    }

    public override void SkillsControllersInitialization()
    {

        // Six controllers are assigned below, one for each SkillData.SkillType used here.
        Skills = new Skills(this, 6);

        //SkillType.BasicOffensive
        ApoloArrowManager apoloArrowManager = new ApoloArrowManager(settings.apoloArrowSettings, this);
        // Each SkillController pairs the slot type with the manager that runs the logic and the
        // visual that shows it. All six share the hero, its network component, the match and
        // initSettings.
        SkillController basicOffensiveController = new SkillController(gameSettings, SkillData.SkillType.BasicOffensive, apoloArrowManager, visual.GetApoloArrowVisual(), this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(basicOffensiveController);

        //SkillType.BasicDefensive
        HephaestusShieldManager hephaestusShieldManager = new HephaestusShieldManager(settings.hephaestusShieldSettings, this, heroVisual.spawnPool, soundManager);
        SkillController basicDefensiveController = new SkillController(gameSettings, SkillData.SkillType.BasicDefensive, hephaestusShieldManager, visual.GetHephaestusShieldVisual(), this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(basicDefensiveController);

        //SkillType.UltimateOffensive
        ZeusStormManager zeusStormManager = new ZeusStormManager(settings.zeusStormSettings, gameSettings, this, match, heroVisual.spawnPool, soundManager);
        // ZeusStormManager gets the visual's spawn pool, so its thunders come from the same pool
        // that the visual uses.
        SkillController ultimateOffensiveController = new SkillController(gameSettings, SkillData.SkillType.UltimateOffensive, zeusStormManager, visual.GetZeusStormVisual(), this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(ultimateOffensiveController);

        //SkillType.UltimateDefensive
        AthenaHandManager athenaHandManager = new AthenaHandManager(settings.athenaHandSettings, this, heroVisual.spawnPool, soundManager);
        SkillController ultimateDefensiveContoller = new SkillController(gameSettings, SkillData.SkillType.UltimateDefensive, athenaHandManager, visual.GetAthenaHandVisual(), this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(ultimateDefensiveContoller);

        //SkillType.Special1
        InsatiableAngerManager insatiableAngerManager = new InsatiableAngerManager(settings.specialTalentsSettings, gameSettings, this, match, heroVisual.spawnPool, soundManager);
        // The special talents pass null as their visual, and both read the shared
        // specialTalentsSettings section.
        SkillController special1Controller = new SkillController(gameSettings, SkillData.SkillType.Special1, insatiableAngerManager, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(special1Controller);

        //SkillType.Special2
        PersistenceManager persistenceManager = new PersistenceManager(settings.specialTalentsSettings, this);
        SkillController special2Controller = new SkillController(gameSettings, SkillData.SkillType.Special2, persistenceManager, null, this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(special2Controller);
    }
}

/*
 * Game logic for Pryckon. It loads the settings asset, builds six skill controllers, and routes
 * ball actions through a support droid when one holds the ball. Droids are the live controllers of
 * the UltimateDefensive skill, and a droid holds the ball when HaveBall is true and IsLaunching is
 * false. Block, Dash, GodBlessing and EndPossesion call that droid's PrepareLaunch, each with its
 * own launch data type, or fall back to the base hero behaviour. CustomInitializeHero must run
 * before SkillsControllersInitialization, which reads settings and visual.
 */
using UnityEngine;
using HeroSkills;
using System.Collections.Generic;
using PryckonSkills;

public class PryckonController : HeroCharacter
{
    public Pryckon visual;
    /// <summary>
    /// Datos de Equilibrio
    /// </summary>
    public PryckonSettings settings { get; set; }
    #region ABILITY_PROPERTIES
    /// <summary>
    /// Fixed answers the shared hero code reads about this hero's skills: only the four
    /// field-control flags and AIMBasicOffensiveToPlayer return true, and every other flag returns
    /// false.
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

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return true;
    }

    public override bool IsBasicOffensiveAutoTarget()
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
        return true;
    }

    public override bool AIMBasicOffensiveToGoal()
    {
        return false;
    }
    #endregion
    public override int GetCharacterNumber()
    {
        return 3;
    }

    /// <summary>
    /// Both name methods return the same enum name, so the plain and normal names never differ for
    /// this hero.
    /// </summary>
    public override string GetCharacterName()
    {
        return HeroNames.Names.Pryckon.ToString();
    }
    public override string GetCharacterNameNormal()
    {
        return HeroNames.Names.Pryckon.ToString();
    }

    protected override void CustomInitializeHero()
    {
        // The "as" cast leaves visual null if heroVisual is not a Pryckon, and the SetSettings
        // call two lines below would then throw.
        visual = heroVisual as Pryckon;
        // The path matches PryckonSettings.gameSettingsFile. If the asset is missing, settings is
        // null and every settings.* read in SkillsControllersInitialization fails.
        settings = (PryckonSettings)Resources.Load("Hero/PryckonSettings", typeof(PryckonSettings));
        visual.SetSettings(settings);
        match = Match.Instance;
    }


    /// <summary>
    /// Función que instancia todos controladores de Pryckon
    /// </summary>
    public override void SkillsControllersInitialization()
    {
        // Room for six controllers, and this method assigns exactly six: two basic, two ultimate
        // and two special talents.
        Skills = new Skills(this, 6);

        //BasicDefensive
        MagneticAnomalyManager defensiveManager1 = new MagneticAnomalyManager(settings.magneticAnomalySettings, this, heroVisual.spawnPool, soundManager);
        // Each SkillController pairs a manager (spawning and timing logic) with an optional visual
        // (animation); both basic skills get visuals, while the ultimates and specials pass null.
        var defensiveController1 = new SkillController(gameSettings,SkillData.SkillType.BasicDefensive, defensiveManager1,
            visual.GetMagneticAnomalySkillVisual(),
            this, heroNetwork, match, settings.initSettings);
        //Skill is described by manager and visuals
        Skills.AssingController(defensiveController1);

        // Basic Offensive
        DrunkBarrelsManager offensiveManager = new DrunkBarrelsManager(settings.drunkBarrelsSettings, this, visual, heroVisual.spawnPool, soundManager);
        // GetDrunkBarrelsSkillVisual returns null until Pryckon.SkillsVisualsInitialization has
        // run, so that call has to come earlier.
        var offensiveController = new SkillController(gameSettings,SkillData.SkillType.BasicOffensive, offensiveManager,
            visual.GetDrunkBarrelsSkillVisual(),
            this, heroNetwork, match, settings.initSettings);
        //Skill is described by manager and visuals
        Skills.AssingController(offensiveController);

        //UltraDefensive 
        SupportDroidManager defensiveManager = new SupportDroidManager(settings.supportDroidSettings, this, heroVisual.spawnPool, soundManager);
        // The controllers spawned by this ultimate are the support droids that HasSupportDroid and
        // GetSupportDroidHaveBall inspect.
        var defensiveController = new SkillController(gameSettings,SkillData.SkillType.UltimateDefensive, defensiveManager,
            null,this, heroNetwork, match, settings.initSettings);
        //Skill is described by manager and visuals
        Skills.AssingController(defensiveController);

        //UltraOfensive 
        TurretPKG03Manager ultimateManager = new TurretPKG03Manager(settings.turrentPKG03Settings,this, match, heroVisual.spawnPool, soundManager, gameSettings);
        var ultimateController = new SkillController(gameSettings,SkillData.SkillType.UltimateOffensive, ultimateManager,
            null,
            this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(ultimateController);

        //Special1 Talent
        AntiSpellsShellManager antiStuns = new AntiSpellsShellManager(settings.pryckonSpecialTalentSettings, this, heroVisual.spawnPool, soundManager, gameSettings);
        var antiStunsController = new SkillController(gameSettings,SkillData.SkillType.Special1, antiStuns,
            null,
            this, heroNetwork, match, settings.initSettings);
        Skills.AssingController(antiStunsController);

        //Special2 Talent
        ThirstForBattleManager thirstForBattleManager = new ThirstForBattleManager(settings.pryckonSpecialTalentSettings,this);
        var thirstForBattleController = new SkillController(gameSettings,SkillData.SkillType.Special2, thirstForBattleManager, 
            null,
            this, heroNetwork,match, settings.initSettings);
        Skills.AssingController(thirstForBattleController);
    }
    /// <summary>
    /// Comprueba si tiene soporte droid o no.
    /// </summary>
    /// <returns></returns>
    public bool HasSupportDroid()
    {

        // One or more live UltimateDefensive controllers count as having a droid, whether or not
        // any of them holds the ball.
        return Skills.GetController(SkillData.SkillType.UltimateDefensive).controllable.GetControllers().Count>0;
    }
    /// <summary>
    /// Comprueba si el personaje o el soporte droid tienen la pelota
    /// </summary>
    /// <returns></returns>
    bool SupportDroidHaveBall()
    {
        // Thin boolean wrapper over the lookup below, used by HaveBall and the Check* overrides.
        SupportDroidController s = GetSupportDroidHaveBall();
        if (s == null)
            return false;
        return true;
    }
    /// <summary>
    /// Retorna el drone con la pelota.
    /// </summary>
    /// <returns></returns>
    SupportDroidController GetSupportDroidHaveBall()
    {
        List<IController> drones = Skills.GetController(SkillData.SkillType.UltimateDefensive).controllable.GetControllers();
        // Every UltimateDefensive controller is cast to SupportDroidController, and the first one
        // that holds the ball and is not launching wins. A droid already launching is skipped, so
        // the hero stops counting as the holder from the moment the throw starts.
        int index = drones.FindIndex(x => ((SupportDroidController)x).HaveBall() && !((SupportDroidController)x).IsLaunching());
        if (index == -1)
            return null;
        return (SupportDroidController)drones[index];
    }
    /// <summary>
    /// Comprueba si el personaje tiene la pelota o si el droid tiene la pelota mediante el globalPossesion.
    /// </summary>
    /// <param name="globalPossesion"></param>
    /// <returns></returns>
    public override bool HaveBall(bool globalPossesion = true)
    {
        // The hero's own possession is always checked with true; the argument only decides whether
        // a droid's possession also counts. For example, HaveBall(false) returns false when only a
        // droid holds the ball.
        if (base.HaveBall(true) == true)
            return true;
        if (globalPossesion == true)
            if (SupportDroidHaveBall())
                return true;
        return false;
    }
    /// <summary>
    /// While a droid holds the ball, the reference point becomes the droid's position instead of
    /// the hero's.
    /// </summary>
    public override Vector3 GetPositionReference()
    {
        SupportDroidController supportDroid = GetSupportDroidHaveBall();
        if (supportDroid == null)
            return base.GetPositionReference();
        else
            return supportDroid.myTransform.position;
    }

    public override bool CheckSinglePass()
    {
        // A single pass needs both a droid to pass to and the hero itself holding the ball;
        // base.HaveBall is used so a droid's possession does not count here.
        if (HasSupportDroid() && base.HaveBall(true))
            return true;

        return false;
    }

    public override bool CheckBlock()
    {
        // A droid holding the ball enables the action even when the base check would refuse it;
        // the same pattern applies to Dash and GodBlessing below.
        return SupportDroidHaveBall() || base.CheckBlock(); 
    }
    public override bool CheckDash()
    {
        return SupportDroidHaveBall() || base.CheckDash();
    }
    
    public override bool CheckGodBlessing()
    {
        return SupportDroidHaveBall() || base.CheckGodBlessing();
    }

    #region LAUNCH
    public override void Block(Vector2 direction)
    {
        // With a droid holding the ball, the droid launches along lastDirection with
        // HeroEffectLaunchData, and the direction argument is not used.
        SupportDroidController supportDroid = GetSupportDroidHaveBall();
        if (supportDroid == null)
            base.Block(direction);
        else
            supportDroid.PrepareLaunch(lastDirection, new HeroEffectLaunchData());

    }
    public override void Dash(bool consumeStamina = true)
    {
        // consumeStamina only reaches the base dash; the droid path launches with
        // HeroNormalLaunchData.
        SupportDroidController supportDroid = GetSupportDroidHaveBall();
        if (supportDroid == null)
            base.Dash(consumeStamina);
        else
            supportDroid.PrepareLaunch(lastDirection, new HeroNormalLaunchData());

    }

    public override void GodBlessing()
    {
        // The droid path uses HeroParabolicLaunchData, the third launch type besides effect
        // (Block) and normal (Dash).
        SupportDroidController supportDroid = GetSupportDroidHaveBall();

        if (supportDroid == null)
            base.GodBlessing();
        else
            supportDroid.PrepareLaunch(lastDirection,new HeroParabolicLaunchData());
    }

    public override void EndPossesion()
    {
        SupportDroidController supportDroid = GetSupportDroidHaveBall();
        // When a droid holds the ball, only the local player's instance releases it, with a zero
        // direction; on other instances this call does nothing in that case.
        if (supportDroid == null)
            base.EndPossesion();
        else if (heroNetwork.isLocalPlayer)
            supportDroid.PrepareLaunch(Vector2.zero, new HeroNormalLaunchData());
    }

    #endregion
}

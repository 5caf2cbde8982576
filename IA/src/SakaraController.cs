/*
 * Sakara's HeroCharacter. It answers the base class's capability queries with fixed booleans and
 * loads her settings asset. It also builds four skill managers that call back into the methods
 * here. Breath, shots and rain each mark Sakara as skilling and block her movement when they
 * start, and the matching end callback releases both. The cleanse does neither. The local caster
 * sends skill events to the other clients. Each side then waits before initializing: the local
 * side waits SyncClock delay frames and a receiving side waits data.delayCompensation.
 */
using System.Collections;
using UnityEngine;

public class SakaraController : HeroCharacter
{
    private Sakara visual;
    private SakaraSettings settings;
    private UnstableBreathController unstableBreathController;
    private StellarRainController stellarRainController;
    private Coroutine launchStellarRainCoroutine;
    private DragonianShotsController dragonianShotsController;

    /// <summary>
    /// The overrides below return constants and read no state.
    /// </summary>
    public override bool MyBasicDefensiveRemoveEffects()
    {
        return true;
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

    public override bool CanBlockBallWithBasicSkill()
    {
        return true;
    }

    public override bool HasHealUltimateDefensive()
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
        return false;
    }

    public override bool HasFieldControlUltimateDefensiveSkill()
    {
        return true;
    }

    public override bool HasFieldControlUltimateOfensiveSkill()
    {
        return false;
    }

    public override bool HasHealBasicDefensive()
    {
        return false;
    }

    public override bool IsBasicOffensiveAutoTarget()
    {
        return false;
    }

    public override bool MyBasicDefensiveStopSkills()
    {
        return true;
    }

    public override bool MyUltimateDefensiveStopSkills()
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
        return true;
    }

    public override bool AIMBasicOffensiveToGoal()
    {
        return false;
    }

    protected override void CustomInitializeHero()
    {
        // This gives access to mouthReference and cleanseReference, which the shot and cleanse
        // methods need.
        visual = heroVisual.GetComponent<Sakara>();
        // The literal path matches SakaraSettings.gameSettingsFile but does not use it.
        // Resources.Load returns null if no asset is at that path, and every skill method reads
        // settings.
        settings = (SakaraSettings)Resources.Load("Hero/SakaraSettings", typeof(SakaraSettings));
    }

    /// <summary>
    /// The four skills' bodies are the methods below, handed to their managers. Sakara has no
    /// skill visuals, and her special talents have no manager, so Special1 and Special2 stay
    /// empty.
    /// </summary>
    public override void SkillsControllersInitialization()
    {
        Skills = new HeroSkills.Skills(this, 6);

        HeroSkills.UnstableBreathManager unstableBreathManager = new HeroSkills.UnstableBreathManager(settings.unstableBreathSettings, this, LaunchSmellyBreath, LaunchSmellyBreathEnd, StopSmellyBreath);
        Skills.AssingController(new HeroSkills.SkillController(gameSettings, SkillData.SkillType.BasicOffensive, unstableBreathManager, null, this, heroNetwork, match, settings.initSettings));

        HeroSkills.CleanseManager cleanseManager = new HeroSkills.CleanseManager(this, LaunchCleanse, CheckConditionsBasicDefensive);
        Skills.AssingController(new HeroSkills.SkillController(gameSettings, SkillData.SkillType.BasicDefensive, cleanseManager, null, this, heroNetwork, match, settings.initSettings));

        HeroSkills.DragonianShotsManager dragonianShotsManager = new HeroSkills.DragonianShotsManager(settings.dragonianShotsSettings, this, DragonianShot, DragonianShotEnd);
        // Registering by skill type lets Skills.GetController(UltimateOffensive) find this
        // controller. DragonianShotsController relies on that to end the skill.
        Skills.AssingController(new HeroSkills.SkillController(gameSettings, SkillData.SkillType.UltimateOffensive, dragonianShotsManager, null, this, heroNetwork, match, settings.initSettings));

        HeroSkills.StellarRainManager stellarRainManager = new HeroSkills.StellarRainManager(settings.stellarRainSettings, this, LaunchStellarRain, OnGoldenRainCastFinish);
        Skills.AssingController(new HeroSkills.SkillController(gameSettings, SkillData.SkillType.UltimateDefensive, stellarRainManager, null, this, heroNetwork, match, settings.initSettings));
    }

    /// <summary>
    /// The condition check given to CleanseManager. The cleanse is allowed only when no launch,
    /// movement action or other skill is running, Sakara is neither silenced nor felled, and there
    /// is energy for energyDefensiveBasicSkill.
    /// </summary>
    private bool CheckConditionsBasicDefensive()
    {
        return !IsLauching() &&
               this.CheckEnergy(energyDefensiveBasicSkill) &&
               !this.heroMovement.IsReceding() &&
               !this.heroMovement.IsJumping() &&
               !this.heroMovement.IsDashing() &&
               !this.IsSkilling() &&
               !this.heroCondition.StateManager.IsActive(StateData.Type.Silence) &&
               !this.heroCondition.StateManager.IsActive(StateData.Type.Felled);
    }

    IEnumerator LaunchCleanse(SkillData data)
    {
        // The effect is spawned at cleanseReference and parented to it so it follows the hero.
        // CleanseController reparents it to the pool before despawning.
        var cleanseTransform = this.heroVisual.spawnPool.Spawn(settings.cleanseSettings.prefab, visual.cleanseReference.position, myTransform.rotation);
        cleanseTransform.SetParent(visual.cleanseReference);

        var cleanseController = cleanseTransform.GetComponent<CleanseController>();
        // The event goes out before the wait, so receivers start their own copy while the caster
        // is still waiting.
        if (this.heroNetwork.isLocalPlayer && this.gameSettings.GameNetworkSettings.onlineMode)
        {
            this.heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
        }

        if (this.heroNetwork.isLocalPlayer)
        {
            yield return SyncClock.Instance.WaitForDelayFrames();
        }
        else if (data.delayCompensation > 0)
        {
            // A receiving side with no positive compensation starts immediately.
            yield return SyncClock.Instance.WaitForRealSeconds(data.delayCompensation);
        }

        // Initialize starts the cleanse coroutine. Nothing here marks skilling or blocks movement,
        // so the hero stays free to act.
        cleanseController.Initialize(settings.cleanseSettings, data, this.heroCondition, this.talentManager, this.heroNetwork.isLocalPlayer, this.heroVisual.spawnPool);
    }

    private void LaunchSmellyBreath(SkillData data)
    {
        Transform smellyBreath = this.heroVisual.spawnPool.Spawn(settings.unstableBreathSettings.prefab, this.myTransform.position, this.myTransform.rotation);
        unstableBreathController = smellyBreath.GetComponent<UnstableBreathController>();

        unstableBreathController.Initialize(myTransform, settings.unstableBreathSettings, team, talentManager, data, match, this.heroVisual.spawnPool);

        // Stays set until LaunchSmellyBreathEnd calls SkillingOff and UnblockMove.
        this.Skilling(SkillData.SkillType.BasicOffensive);
        this.heroMovement.BlockMove(true, true);

        if (this.heroNetwork.isLocalPlayer && this.gameSettings.GameNetworkSettings.onlineMode)
        {
            this.heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
        }
    }

    private void LaunchSmellyBreathEnd(SkillsNature skill)
    {
        if (this.heroNetwork.isLocalPlayer && this.gameSettings.GameNetworkSettings.onlineMode)
        {
            // The end event is built fresh from the skill and event types only. No data from the
            // launch is carried over.
            this.heroNetwork.SendSkillEvent(new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.EndSkill), PhotonTargets.Others);
        }
        SkillingOff();
        this.heroMovement.UnblockMove();
        // Clearing the reference makes a later StopSmellyBreath a no-op.
        unstableBreathController = null;
    }

    private void StopSmellyBreath(SkillData data)
    {
        // Null before any launch and after the end, so a stop at those times does nothing.
        if (this.unstableBreathController != null)
        {
            this.unstableBreathController.StopSkill();
        }
    }

    private IEnumerator LaunchStellarRain(SkillData data)
    {
        // A recast while an initialized rain exists only resets its timer. There is no new spawn,
        // no event and no second movement block.
        if (this.stellarRainController != null && stellarRainController.init)
        {
            this.stellarRainController.ResetTime();
        }
        else
        {
            if (this.heroNetwork.isLocalPlayer)
            {
                this.heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
            }
            Transform stellarRain = this.heroVisual.spawnPool.Spawn(settings.stellarRainSettings.rainPrefab);
            this.stellarRainController = stellarRain.GetComponent<StellarRainController>();

            if (this.heroNetwork.isLocalPlayer)
            {
                yield return SyncClock.Instance.WaitForDelayFrames();
            }
            else
            {
                // Here the wait runs even when delayCompensation is zero.
                yield return SyncClock.Instance.WaitForRealSeconds(data.delayCompensation);
            }
            this.stellarRainController.Initialize(settings.stellarRainSettings, talentManager, data, gameSettings, this.heroNetwork.isLocalPlayer,
                this.heroNetwork, this.heroVisual.spawnPool, match, soundManager);

            // Skilling and the block are applied only after the wait and Initialize.
            // OnGoldenRainCastFinish releases them.
            this.Skilling(SkillData.SkillType.UltimateDefensive);
            this.heroMovement.BlockMove(true, true);
        }
    }

    private void OnGoldenRainCastFinish(SkillsNature skill)
    {
        SkillingOff();
        this.heroMovement.UnblockMove();
    }

    private void DragonianShot(SkillData data)
    {
        // This must come before the spawn: DragonianShotsController fires shots only while
        // owner.skilling is UltimateOffensive. Without it, no shot would be launched.
        Skilling(SkillData.SkillType.UltimateOffensive);
        this.heroMovement.BlockMove(true, true);

        // The controller despawns itself after its last shot, so no reference needs releasing
        // here.
        this.dragonianShotsController = this.heroVisual.spawnPool.Spawn(this.settings.dragonianShotsSettings.controllerPrefab).GetComponent<DragonianShotsController>();
        this.dragonianShotsController.Initialize(this.visual.mouthReference, this.settings.dragonianShotsSettings, this, this.talentManager, this.heroNetwork.isLocalPlayer,
            this.team, match, this.heroVisual.spawnPool, this.heroNetwork, this.heroVisual.anim, data, this.gameSettings, this.guiController, this.soundManager);
    }

    /// <summary>
    /// The end callback given to DragonianShotsManager. It undoes the skilling state and movement
    /// block set in DragonianShot.
    /// </summary>
    private void DragonianShotEnd(SkillsNature skill)
    {
        SkillingOff();
        this.heroMovement.UnblockMove();
    }

    /// <summary>
    /// Gets the name of the hero character
    /// </summary>
    /// <returns></returns>
    public override string GetCharacterName()
    {
        return "Sakara";
    }

    public override string GetCharacterNameNormal()
    {
        return "Sakara";
    }

    public override int GetCharacterNumber()
    {
        return 7;
    }
}

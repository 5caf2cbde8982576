// The heroes' assets of the Resources folders: Hero/<Name>Settings for the eight heroes (their
// attributes, energy costs and skill values) with the skills' prefabs, each a blank object carrying
// the components the skill code looks up on it; and the eight hero prefabs, loaded by the hero's
// name, with the computer's behavior tree. Art is a blank placeholder.
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using IA;
using UnityEngine;

using static SceneFile;

static partial class Program
{
    static partial void AddHeroResources()
    {
        EngineLoop.AddResource(KorbanSettings.gameSettingsFile, KorbanSettingsAsset());
        EngineLoop.AddResource(RyunosukeSettings.gameSettingsFile, RyunosukeSettingsAsset());
        EngineLoop.AddResource(MendelaeSettings.gameSettingsFile, MendelaeSettingsAsset());
        EngineLoop.AddResource(PryckonSettings.gameSettingsFile, PryckonSettingsAsset());
        EngineLoop.AddResource(YlwaSettings.gameSettingsFile, YlwaSettingsAsset());
        EngineLoop.AddResource(ZythrallSettings.gameSettingsFile, ZythrallSettingsAsset());
        EngineLoop.AddResource(DarceySettings.gameSettingsFile, DarceySettingsAsset());
        EngineLoop.AddResource(SakaraSettings.gameSettingsFile, SakaraSettingsAsset());

        ExternalBehavior tree = ComputerTree();
        HeroPrefab<KorbanController, Korban>("Korban", tree);
        HeroPrefab<RyunosukeController, Ryunosuke>("Ryunosuke", tree).skinContainer = ModelChild("Skin", "Model");
        ModelChild("BallReference", "Model/Skin");
        HeroPrefab<MendelaeController, Mendelae>("Mendelae", tree);
        HeroPrefab<PryckonController, Pryckon>("Pryckon", tree).barrelReference = ModelChild("BarrelReference", "Model").transform;
        // Pryckon's barrel is the item of his skin, which his Drunk Barrels shows and hides.
        HeroSkinning skinning = lastHeroPrefab.transform.Find("Model").gameObject.AddComponent<HeroSkinning>();
        skinning.Pieces = new[] { new HeroSkinning.SkinPiece { type = HeroSkinning.SkinType.Item, PieceName = "", Sets = new System.Collections.Generic.List<HeroSkinning.SkinSet> { new HeroSkinning.SkinSet { SetObject = ModelChild("Barrel", "Model") } } } };
        HeroPrefab<YlwaController, Ylwa>("Ylwa", tree);
        Zythrall zythrall = HeroPrefab<ZythrallController, Zythrall>("Zythrall", tree);
        zythrall.coreReference = ModelChild("CoreReference", "Model").transform;
        zythrall.secondHand = ModelChild("SecondHand", "Model");
        HeroPrefab<DarceyController, Darcey>("Darcey", tree).chestReference = ModelChild("ChestReference", "Model").transform;
        Sakara sakara = HeroPrefab<SakaraController, Sakara>("Sakara", tree);
        sakara.mouthReference = ModelChild("MouthReference", "Model").transform;
        sakara.cleanseReference = ModelChild("CleanseReference", "Model").transform;
    }

    static GameObject lastHeroPrefab;

    // A child of the last hero prefab made, under the child of that name.
    static GameObject ModelChild(string name, string parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(lastHeroPrefab.transform.Find(parent), false);
        return child;
    }

    /// <summary>The hero prefab loaded by its name: the network object with the hero's visual, and
    /// the local controller it makes (hands, body, movement, condition, the hero's character, the
    /// computer's tree and its controller), as HeroNetwork.InitializeLocal expects them.</summary>
    static TVisual HeroPrefab<TCharacter, TVisual>(string name, ExternalBehavior tree) where TCharacter : HeroCharacter where TVisual : HeroVisual
    {
        // The controller stands on the floor on its hands collider (whose friction its recoil
        // predicts with); its body, on PlayerBody, is what skills, capture points and blocking goals meet.
        GameObject controller = EngineLoop.CreatePrefab(name + "Controller");
        controller.layer = LayerMask.NameToLayer("Player");
        CapsuleCollider hands = controller.AddComponent<CapsuleCollider>();
        hands.center = new Vector3(0f, 1f, 0f);
        hands.radius = 0.8f;
        hands.height = 2f;
        controller.AddComponent<Rigidbody>();
        GameObject bodyObject = new GameObject("Body");
        bodyObject.layer = LayerMask.NameToLayer("PlayerBody");
        bodyObject.transform.SetParent(controller.transform, false);
        CapsuleCollider body = bodyObject.AddComponent<CapsuleCollider>();
        body.isTrigger = true;
        body.center = hands.center;
        body.radius = 0.5f;
        controller.AddComponent<HeroMovement>();
        controller.AddComponent<HeroCondition>();
        controller.AddComponent<TCharacter>().body = body;
        BehaviorTree behavior = controller.AddComponent<BehaviorTree>();
        behavior.ExternalBehavior = tree;
        behavior.RestartWhenComplete = true;
        controller.AddComponent<IAController>();
        GameObject mesh = new GameObject("Mesh");
        mesh.transform.SetParent(controller.transform, false);
        controller.AddComponent<HeroController>().mesh = mesh;

        GameObject hero = EngineLoop.CreatePrefab(name);
        hero.layer = LayerMask.NameToLayer("PlayerVisual");
        hero.AddComponent<PhotonView>();
        hero.AddComponent<Rigidbody>().isKinematic = true;
        hero.AddComponent<HeroNetwork>().heroPrediction = controller.GetComponent<HeroController>();
        TVisual visual = hero.AddComponent<TVisual>();
        lastHeroPrefab = hero;
        GameObject model = new GameObject("Model");
        model.transform.SetParent(hero.transform, false);
        model.AddComponent<Animator>();
        visual.hands = ModelChild("Hands", "Model");
        GameObject visualBody = ModelChild("Body", "Model");
        visualBody.layer = hero.layer;
        visual.body = visualBody.AddComponent<CapsuleCollider>();
        visual.body.isTrigger = true;
        visual.body.center = hands.center;
        EngineLoop.AddResource(name, hero);
        return visual;
    }

    /// <summary>The computer's tree, of the game's own tasks: while the ball is in play, a hero with
    /// the ball lets its recoil end, casts its basic offensive skill when it can, or aims at the
    /// goal and throws; without it, it runs to where the ball will land on its side, or stands.</summary>
    static ExternalBehavior ComputerTree()
    {
        Sequence recoil = TreeSequence(new DoIHaveBallon(), TreeDecorated(new UntilStopReceding(), new StopMovement()));
        Sequence skill = TreeSequence(new DoIHaveBallon(), new CanUseBasicSkill(), new UseBasicOfensive());
        Sequence shoot = TreeSequence(new DoIHaveBallon(), new AimToGoal(), new ThrowNormalBall());
        Selector play = TreeSelector(recoil, skill, shoot, new MoveTowardsNextBallImpact(), new StopMovement());
        ExternalBehavior tree = Asset<ExternalBehavior>();
        tree.GetBehaviorSource().RootTask = TreeSelector(TreeSequence(new HasMatchStarted(), play), new StopMovement());
        return tree;
    }

    static Sequence TreeSequence(params Task[] children)
    {
        Sequence sequence = new Sequence();
        foreach (Task child in children) sequence.AddChild(child);
        return sequence;
    }

    static Selector TreeSelector(params Task[] children)
    {
        Selector selector = new Selector();
        foreach (Task child in children) selector.AddChild(child);
        return selector;
    }

    static Decorator TreeDecorated(Decorator decorator, Task child)
    {
        decorator.AddChild(child);
        return decorator;
    }

    /// <summary>A blank prefab with the given components.</summary>
    static GameObject SkillPrefab(string name, params Type[] components)
    {
        GameObject prefab = EngineLoop.CreatePrefab(name);
        foreach (Type type in components) prefab.AddComponent(type);
        return prefab;
    }

    static InitHeroSettings HeroInit(int strength, int agility, int intellect, int endurance)
    {
        return new InitHeroSettings { strength = strength, agility = agility, intellect = intellect, endurance = endurance, avatar = new Sprite() };
    }

    static KorbanSettings KorbanSettingsAsset()
    {
        KorbanSettings s = Asset<KorbanSettings>();
        s.initSettings = HeroInit(170, 120, 110, 160);
        ApoloArrowSettings apolo = s.apoloArrowSettings;
        apolo.bowPrefab = SkillPrefab("KorbanBow");
        apolo.bowExplosionPrefab = SkillPrefab("KorbanBowExplosion");
        apolo.floorEffectParticle = SkillPrefab("KorbanApoloFloor");
        apolo.ballEffectPrefab = SkillPrefab("KorbanApoloBallEffect");
        apolo.castTime = 0.5f;
        apolo.empowerCoef = 0.3f;
        apolo.accelerateCoef = 0.3f;
        ZeusStormSettings zeus = s.zeusStormSettings;
        zeus.summonPrefab = SkillPrefab("KorbanZeusSummon").transform;
        zeus.thunderPrefab = SkillPrefab("KorbanZeusThunder", typeof(HeroSkills.ZeusStormThunderController)).transform;
        zeus.ballEffectPrefab = SkillPrefab("KorbanZeusBallEffect", typeof(ZeusBallEffect));
        zeus.castTime = 0.6f;
        zeus.accelerateCoef = 0.5f;
        zeus.empowerCoef = 0.5f;
        zeus.thundersStunNumber = 3;
        zeus.thunderDelay = 0.5f;
        zeus.timeBetweenThunders = 0.3f;
        zeus.stunTime = 1f;
        zeus.stunBlockable = true;
        zeus.slowCoef = 0.3f;
        zeus.slowTime = 2f;
        HephaestusShieldSettings shield = s.hephaestusShieldSettings;
        shield.shieldPrefab = SkillPrefab("KorbanHephaestusShield", typeof(SphereCollider), typeof(KorbanSkills.HephaestusShieldController));
        shield.shieldPrefab.GetComponent<SphereCollider>().isTrigger = true;
        shield.animationDuration = 0.2f;
        shield.duration = 1f;
        shield.speedIncrement = 0.2f;
        shield.empowerIncrement = 0.2f;
        shield.shieldSizeMultiplier = 1.5f;
        shield.extraAmountSpeedIncrement = 0.2f;
        shield.extraAmountEmpowerIncrement = 0.2f;
        AthenaHandSettings hand = s.athenaHandSettings;
        hand.handPrefab = SkillPrefab("KorbanAthenaHand", typeof(KorbanSkills.AthenaHandController));
        hand.animationDuration = 0.3f;
        hand.duration = 5f;
        hand.preFinishTime = 0.5f;
        hand.speedIncrement = 0.2f;
        hand.damageIncrement = 0.2f;
        hand.durationExtensionTalent = 2f;
        s.specialTalentsSettings.insatiableAngerPrefab = SkillPrefab("KorbanInsatiableAnger");
        s.specialTalentsSettings.criticTalentHitAmount = 3;
        return s;
    }

    static RyunosukeSettings RyunosukeSettingsAsset()
    {
        RyunosukeSettings s = Asset<RyunosukeSettings>();
        s.initSettings = HeroInit(130, 180, 120, 120);
        s.clonePrefab = SkillPrefab("RyunosukeClone", typeof(Animator), typeof(ParticleSystem), typeof(RyunosukeSkills.RyunosukeCloneController)).transform;
        Set(s.clonePrefab.GetComponent<RyunosukeSkills.RyunosukeCloneController>(), "destroyYureiDamaParticle", s.clonePrefab.GetComponent<ParticleSystem>());
        s.alphaClones = 0.5f;
        s.ballDestroyEffect = SkillPrefab("RyunosukeCloneBallDestroy", typeof(ParticleSystem), typeof(RyunosukeCloneBallDestroyEffect)).GetComponent<RyunosukeCloneBallDestroyEffect>();
        Set(s.ballDestroyEffect, "particleEffect", s.ballDestroyEffect.GetComponent<ParticleSystem>());
        Set(s.ballDestroyEffect, "distortion", SceneFile.Child("Distortion", s.ballDestroyEffect.gameObject));
        Set(s.ballDestroyEffect, "Light", SceneFile.Child("Light", s.ballDestroyEffect.gameObject));
        YureiDamaSettings yurei = s.yureiDamaSettings;
        yurei.numberOfClones = 2;
        yurei.castTime = 0.5f;
        yurei.cloneGapDistance = 1.5f;
        yurei.extraClones = 1;
        yurei.speedBonification = 0.2f;
        yurei.damageBonification = 0.2f;
        IzanamiSettings izanami = s.izanamiSettings;
        izanami.summonParticle = SkillPrefab("RyunosukeIzanamiSummon").transform;
        izanami.castTime = 0.6f;
        izanami.rateTime = 0.4f;
        izanami.launchsNumber = 3;
        izanami.launchsTalentAdd = 2;
        ShunpoSettings shunpo = s.shunpoSettings;
        shunpo.fadeInParticle = SkillPrefab("RyunosukeShunpoFadeIn");
        shunpo.fadeOutParticle = SkillPrefab("RyunosukeShunpoFadeOut");
        shunpo.weakDuration = 1f;
        shunpo.build2NextLaunchEmpower = 0.25f;
        shunpo.build2NextLaunchAcelerate = 0.25f;
        SaidaiSettings saidai = s.saidaiSettings;
        saidai.saidaiController = SkillPrefab("RyunosukeSaidai", typeof(RyunosukeSkills.SaidaiController)).transform;
        saidai.duration = 8f;
        saidai.strengthBonificacion = 0.2f;
        saidai.agilityBonificacion = 0.2f;
        saidai.intellectBonificacion = 0.2f;
        saidai.enduranceBonificacion = 0.2f;
        saidai.staminaRecharge = 50f;
        saidai.talentBuild1CriticSkillFactor = 0.2f;
        saidai.talentBuild2IncrementEmpower = 0.2f;
        saidai.talentBuild2IncrementSpeed = 0.2f;
        saidai.talentBuild2ReductionTime = 2f;
        RyunosukeSpecialTalentsSettings special = s.ryunosukeSpecialTalentsSettings;
        special.build1CastingTime = 0.5f;
        special.build1CloneCreationChance = 0.3f;
        special.build1CloneGapDistance = 1.5f;
        special.build1CloneSpeedMultiplicator = 0.8f;
        special.build1CloneDamageMultiplicator = 0.5f;
        special.build2CriticalDamageBonification = 0.3f;
        return s;
    }

    static MendelaeSettings MendelaeSettingsAsset()
    {
        MendelaeSettings s = Asset<MendelaeSettings>();
        s.initSettings = HeroInit(110, 120, 180, 130);
        DoradusPrisonSettings prison = s.doradusPrisonSettings;
        prison.prisonNumber = 3;
        prison.prisonPrefab = SkillPrefab("MendelaePrison", typeof(MendelaeSkills.DoradussPrisonController)).transform;
        prison.duration = 4f;
        prison.combinationsNormal = 2;
        prison.combinationsBonus = 3;
        prison.rootBlockable = true;
        prison.rootRemovable = true;
        prison.fearChance = 0.2f;
        prison.fearDuration = 1f;
        prison.zurgSpawnChance = 0.2f;
        BiomatterInfectionSettings biomatter = s.biomatterInfectionSettings;
        biomatter.biomatterPrefab = SkillPrefab("MendelaeBiomatter", typeof(MendelaeSkills.BiomatterInfectionController)).transform;
        biomatter.duration = 8f;
        biomatter.allyMovementSpeedIncrement = 0.2f;
        biomatter.enemyMovementSpeedReduction = 0.2f;
        biomatter.staminaRegenSpeed = 5f;
        biomatter.healPercentage = 0.1f;
        SilentVoiceSettings voice = s.silentVoiceSettings;
        voice.silentVoicePrefab = SkillPrefab("MendelaeSilentVoice", typeof(MendelaeSkills.SilentVoiceController)).transform;
        voice.position = new Vector3(1f, 1f, 0f);
        voice.speed = 12f;
        voice.silenceTime = 2f;
        voice.bonusSilenceTime = 1f;
        voice.silenceBlockable = true;
        voice.silenceShotAngle = 30f;
        voice.sizeFactorReduction = 0.5f;
        ZurgRushSettings zurg = s.zurgRushSettings;
        zurg.normalNumber = 3;
        zurg.bonusNumber = 5;
        zurg.rangeAppearTime = new Vector2(0.2f, 1f);
        zurg.zurgPrefab = SkillPrefab("MendelaeZurg", typeof(MendelaeSkills.ZurgController));
        zurg.zurgSpeed = 6f;
        zurg.digDuration = 0.5f;
        zurg.felledTime = 1.5f;
        zurg.felledBlockable = true;
        zurg.strenghIncrement = 10f;
        zurg.agilityIncrement = 10f;
        zurg.intellectIncrement = 10f;
        zurg.enduranceIncrement = 10f;
        zurg.rushAttributeDrain = SkillPrefab("MendelaeZurgDrain");
        zurg.buffDuration = 5f;
        zurg.slowDecrementPerc = 0.3f;
        zurg.slowDuration = 2f;
        MendelaeSpecialTalentSettings special = s.mendelaeSpecialTalentSettings;
        special.energyIncrementCaster = 0.5f;
        special.energyIncrementAlly = 0.3f;
        special.teamDamageIncrement = 0.1f;
        return s;
    }

    static PryckonSettings PryckonSettingsAsset()
    {
        PryckonSettings s = Asset<PryckonSettings>();
        s.initSettings = HeroInit(150, 100, 150, 150);
        DrunkBarrelsSettings barrels = s.drunkBarrelsSettings;
        barrels.barrelPrefab = SkillPrefab("PryckonBarrel", typeof(SphereCollider), typeof(PryckonSkills.DrunkBarrelsController));
        barrels.barrelPrefab.GetComponent<SphereCollider>().isTrigger = true;
        barrels.animationDuration = 0.4f;
        barrels.barrelNumber = 3;
        barrels.coneAngle = 30f;
        barrels.drunkDuration = 2f;
        barrels.drunkBlockeable = true;
        barrels.drunkDelay = 0.2f;
        barrels.barrelSpeed = 10f;
        barrels.felledBlockeable = true;
        barrels.felledDuration = 1f;
        barrels.extraBarrels = 2;
        TurrentPKG03Settings turret = s.turrentPKG03Settings;
        turret.turretPrefab = SkillPrefab("PryckonTurret", typeof(PryckonSkills.TurretPKG03Controller));
        turret.effectPrefab = SkillPrefab("PryckonTurretEffect", typeof(PryckonSkills.TurretPKG03BallEffectController));
        turret.effectSlowPrefab = SkillPrefab("PryckonTurretSlowEffect", typeof(PryckonSkills.TurretPKG03BallEffectController));
        turret.shotPrefab = SkillPrefab("PryckonTurretShot");
        turret.shotSlowPrefab = SkillPrefab("PryckonTurretSlowShot");
        turret.turretPositionSingle = new Vector3(0f, 0f, 0f);
        turret.turretPositionDoble = new Vector3(0f, 0f, 2f);
        turret.duration = 8f;
        turret.damageBonification = 0.2f;
        turret.speedBonification = 0.2f;
        turret.criticalReduction = 0.2f;
        turret.t2PercentageReduction = 0.2f;
        turret.extraDuration = 3f;
        MagneticAnomalySettings anomaly = s.magneticAnomalySettings;
        anomaly.anomalyPrefab = SkillPrefab("PryckonAnomaly", typeof(SphereCollider), typeof(PryckonSkills.MagneticAnomalyController));
        anomaly.anomalyPrefab.GetComponent<SphereCollider>().isTrigger = true;
        anomaly.castTime = 0.4f;
        anomaly.duration = 5f;
        anomaly.maxMagneticAnomalyNumber = 2;
        anomaly.slowsCoef = 0.3f;
        anomaly.build1Prefab = SkillPrefab("PryckonAnomalyBuild1");
        anomaly.build2Prefab = SkillPrefab("PryckonAnomalyBuild2");
        anomaly.playerLayer = 1 << LayerMask.NameToLayer("PlayerBody");
        anomaly.empowerCoef1DefensiveTalent = 0.2f;
        anomaly.speedCoefDefensiveTalent = 0.2f;
        anomaly.build2BallSlowIncrement = 0.2f;
        SupportDroidSettings droid = s.supportDroidSettings;
        droid.droidPrefab = SkillPrefab("PryckonDroid", typeof(PryckonSkills.SupportDroidController));
        droid.supportDroidTrail = SkillPrefab("PryckonDroidTrail", typeof(SupportDroidBallEffect)).transform;
        droid.cannonShot = SkillPrefab("PryckonDroidShot");
        droid.explosionEffect = SkillPrefab("PryckonDroidExplosion");
        droid.reflectShield = SkillPrefab("PryckonDroidShield");
        droid.supportDroidMaxNumber = 2;
        droid.droidDuration = 8f;
        droid.scaleWithTalent = 1.5f;
        droid.scaleColliderByTalent = 1.5f;
        PryckonSpecialTalentSettings special = s.pryckonSpecialTalentSettings;
        special.specialShield = SkillPrefab("PryckonSpecialShield", typeof(PryckonSkills.AntiSpellsShellController));
        special.shieldTime = 3f;
        special.timeAceleratePryckonTalent = 2f;
        special.coefAceleratePryckonTalent = 0.3f;
        return s;
    }

    static YlwaSettings YlwaSettingsAsset()
    {
        YlwaSettings s = Asset<YlwaSettings>();
        s.initSettings = HeroInit(120, 160, 150, 110);
        NorthernCurseSettings curse = s.northernCurseSettings;
        curse.castPrefab = SkillPrefab("YlwaCurseCast", typeof(NorthernCurseCast));
        curse.prefabController = SkillPrefab("YlwaCurse", typeof(YlwaSkills.NorthernCurseController));
        curse.ballEffectPrefab = SkillPrefab("YlwaCurseBallEffect", typeof(YlwaSkills.NorthernCurseBallEffectController));
        curse.handEffectPrefab = SkillPrefab("YlwaCurseHand", typeof(ParticleSystem));
        curse.castTime = 0.5f;
        curse.duration = 5f;
        curse.stacksTB1 = 3;
        UllersIceClusterSettings cluster = s.ullersIceClusterSettings;
        cluster.prefabController = SkillPrefab("YlwaIceCluster", typeof(YlwaSkills.UllersIceClusterController));
        cluster.castTime = 0.5f;
        cluster.duration = 5f;
        cluster.rate = 0.5f;
        cluster.silenceChanceTB1 = 0.3f;
        cluster.silenceDurationTB1 = 1f;
        cluster.stunTimeTB2 = 1f;
        cluster.countToStunTB2 = 3;
        NifleimsWaveSettings wave = s.nifleimsWaveSettings;
        wave.castPrefab = SkillPrefab("YlwaWaveCast", typeof(NiflheimsWaveCast));
        wave.controllerPrefab = SkillPrefab("YlwaWave", typeof(YlwaSkills.NiflheimsWaveController));
        wave.duration = 6f;
        wave.castTime = 0.6f;
        wave.ballSpeedIncrement = 0.2f;
        wave.ballSpeedReduction = 0.2f;
        wave.lancesFrequencyTB1 = 1f;
        wave.enemySpeedModifierTB2 = 0.2f;
        FenrirSwipeSettings swipe = s.fenrirSwipeSettings;
        swipe.prefabController = SkillPrefab("YlwaSwipe", typeof(YlwaSkills.FenrirSwipeController));
        swipe.swipeLeft = SkillPrefab("YlwaSwipeLeft");
        swipe.swipeRight = SkillPrefab("YlwaSwipeRight");
        swipe.swipeCastEffect = SkillPrefab("YlwaSwipeCast");
        swipe.travelTime = 0.5f;
        swipe.swipeTime = 0.3f;
        swipe.stealStrength = swipe.stealAgility = swipe.stealIntellect = swipe.stealEndurance = true;
        swipe.randomStoleStrength = swipe.randomStoleAgility = swipe.randomStoleIntellect = swipe.randomStoleEndurance = new Vector2(5f, 15f);
        swipe.stoleDuration = 5f;
        swipe.stoleRemovable = true;
        swipe.talentConfusionDuration = 1f;
        swipe.talentIncrementCoeficent = 0.2f;
        YlwaSpecialTalentSettings special = s.ylwaSpecialTalentSettings;
        special.fallRecoveryBonus = 0.3f;
        special.stunRecoveryBonus = 0.3f;
        special.recoilReduction = 0.3f;
        FrostSettings frost = s.frostSettings;
        frost.slowCurseDuration = 2f;
        frost.slowCurseSpeedReduction = 0.3f;
        frost.rootCurseMaxStacks = 3;
        frost.rootCurseDuration = 1f;
        s.iceArrowSettting.arrowPrefab = SkillPrefab("YlwaIceArrow", typeof(SphereCollider), typeof(YlwaSkills.IceArrowController));
        s.iceArrowSettting.arrowPrefab.GetComponent<SphereCollider>().isTrigger = true;
        s.iceArrowSettting.arrowSpeed = 12f;
        return s;
    }

    static ZythrallSettings ZythrallSettingsAsset()
    {
        ZythrallSettings s = Asset<ZythrallSettings>();
        s.initSettings = HeroInit(140, 110, 140, 170);
        ZyhonEnhancersSettings enhancers = s.zyhonEnhancerSettings;
        enhancers.controllerPrefab = SkillPrefab("ZythrallEnhancers", typeof(ZythrallSKills.ZyhonEnhancersController));
        enhancers.shieldImpactPrefab = SkillPrefab("ZythrallEnhancersImpact");
        enhancers.timeEffect = 0.5f;
        enhancers.damageIncrementCoef = 0.2f;
        enhancers.duration = 6f;
        enhancers.xOffset = 1.5f;
        enhancers.zOffset = 1.5f;
        enhancers.lifeStealCoef = 0.1f;
        GravitationalPylonSettings pylon = s.gravitationalPylonSettings;
        pylon.prefaController = SkillPrefab("ZythrallPylon", typeof(ZythrallSKills.GravitationalPylonController));
        pylon.atractionForce = 5f;
        pylon.duration = 5f;
        pylon.atractionIncrease = 0.5f;
        pylon.stunTime = 1f;
        MadnessCoreSettings core = s.madnessCoreSettings;
        core.controllerPrefab = SkillPrefab("ZythrallMadnessCore");
        core.ballEffect = SkillPrefab("ZythrallMadnessBallEffect", typeof(MadnessCoreBallEffect));
        core.summonEffect = SkillPrefab("ZythrallMadnessSummon", typeof(MadnessCoreCast));
        core.ballDestroyEffect = SkillPrefab("ZythrallMadnessBallDestroy", typeof(MadnessCoreBallDestroyEffect));
        core.launchsNumber = 3;
        core.castTime = 0.6f;
        core.rateTime = 0.4f;
        core.madnessCoreDamageReduction = 0.3f;
        core.addedCriticalProbability = 0.2f;
        MechanicalSlavesSettings slaves = s.mechanicalSlavesSettings;
        slaves.controllerPrefab = SkillPrefab("ZythrallSlave", typeof(ZythrallSKills.MechanicalSlaveController));
        slaves.workingPrefab = SkillPrefab("ZythrallSlaveHammer");
        slaves.explosionPrefab = SkillPrefab("ZythrallSlaveExplosion", typeof(ParticleSystem));
        slaves.cure = 5f;
        slaves.duration = 6f;
        slaves.xOffset = 1f;
        slaves.zOffset = 1f;
        slaves.height = 3f;
        slaves.timeToFall = 0.5f;
        slaves.healthIncrement = 0.2f;
        ZythrallSpecialTalentSettings special = s.zythrallSpecialTalentSettings;
        special.prefabController = SkillPrefab("ZythrallRunicProtection", typeof(ZythrallSkills.RunicProtectionController));
        special.shieldPrefabs = SkillPrefab("ZythrallGoalShield");
        special.shieldValue = 20f;
        special.shieldHealTalentPrefab = SkillPrefab("ZythrallShieldHeal");
        special.glowHealTalentPrefab = SkillPrefab("ZythrallGlowHeal");
        special.HealthFrequency = 5f;
        special.HealthAmmount = 2f;
        return s;
    }

    static DarceySettings DarceySettingsAsset()
    {
        DarceySettings s = Asset<DarceySettings>();
        s.initSettings = HeroInit(140, 140, 140, 120);
        VampiricStrikesSettings strikes = s.VampiricStrikesSettings;
        strikes.vampiricStrikesController = SkillPrefab("DarceyStrikes", typeof(DarceySkills.VampiricStrikesController)).transform;
        strikes.wingsPrefab = SkillPrefab("DarceyWings", typeof(DarceySkills.VampiricStrikesCast)).transform;
        strikes.ballEffectPrefab = SkillPrefab("DarceyStrikesBallEffect", typeof(VampiricStrikesBallEffect));
        strikes.castTime = 0.5f;
        strikes.numberOfStrikes = 3;
        strikes.lifeStealCoef = 0.2f;
        strikes.extraShots = 2;
        strikes.lifeStealIncrement = 0.1f;
        DevourSettings devour = s.DevourSettings;
        devour.devourPrefab = SkillPrefab("DarceyBat", typeof(SphereCollider), typeof(DevourController)).transform;
        devour.devourPrefab.GetComponent<SphereCollider>().isTrigger = true;
        devour.castEffect = SkillPrefab("DarceyDevourCast").transform;
        devour.originSeparationOffset = 1f;
        devour.destroyEffect = SkillPrefab("DarceyDevourDestroy").transform;
        devour.drainEffect = SkillPrefab("DarceyDevourDrain").transform;
        devour.gainEffect = SkillPrefab("DarceyDevourGain").transform;
        devour.castTime = 0.5f;
        devour.projectileSpeed = 12f;
        devour.devourBackProjectileSpeed = 10f;
        devour.energyDrainValue = 15f;
        devour.staminaDrainValue = 15f;
        devour.energyReductionPercentage = 0.3f;
        devour.staminaReductionPercentage = 0.3f;
        devour.reductionTime = 3f;
        devour.extraSteal = 10f;
        SacrificeSettings sacrifice = s.SacrificeSettings;
        sacrifice.sacrificeCastPrefab = SkillPrefab("DarceySacrifice", typeof(DarceySkills.SacrificeCast)).transform;
        sacrifice.vitalitySacrificed = 5f;
        sacrifice.lifeStealCoef = 0.2f;
        sacrifice.sacrificeReduction = 0.3f;
        sacrifice.lifeStealIncrement = 0.1f;
        SeductionSettings seduction = s.SeductionSettings;
        seduction.castPrefab = SkillPrefab("DarceySeductionCast").transform;
        seduction.controllertPrefab = SkillPrefab("DarceySeduction", typeof(SeductionController)).transform;
        seduction.castTime = 0.5f;
        seduction.duration = 3f;
        seduction.damageModificatorCoef = 0.2f;
        seduction.speedModificatorCoef = 0.2f;
        seduction.slowModificatorCoef = 0.3f;
        DarceySpecialTalentSettings special = s.DarceySpecialTalentSettings;
        special.minStaminaPercentage = 0.5f;
        special.maxStaminaPercentage = 1.5f;
        special.minEnergyPercentage = 0.5f;
        special.maxEnergyPercentage = 1.5f;
        special.lifeToStartCriticalModification = 50f;
        special.minCriticalPercentage = 0.05f;
        special.maxCriticalPercentage = 0.3f;
        return s;
    }

    static SakaraSettings SakaraSettingsAsset()
    {
        SakaraSettings s = Asset<SakaraSettings>();
        s.initSettings = HeroInit(120, 150, 170, 110);
        UnstableBreathSettings breath = s.unstableBreathSettings;
        breath.prefab = SkillPrefab("SakaraBreath", typeof(UnstableBreathController));
        breath.castTime = 0.5f;
        breath.actionAngle = 60f;
        breath.actionRadious = 4f;
        breath.fearDurationMax = 2f;
        breath.fearDurationMin = 0.5f;
        breath.despawnEffectTime = 1f;
        breath.radiousIncrement = 20f;
        breath.slowDuration = 2f;
        breath.slowCoef = 0.3f;
        CleanseSettings cleanse = s.cleanseSettings;
        cleanse.prefab = SkillPrefab("SakaraCleanse", typeof(CleanseController));
        cleanse.inmunityDuration = 2f;
        cleanse.accelerationCoef = 0.3f;
        cleanse.accelerationDuration = 2f;
        StellarRainSettings rain = s.stellarRainSettings;
        rain.castEffect = SkillPrefab("SakaraRainCast");
        rain.rainPrefab = SkillPrefab("SakaraRain", typeof(StellarRainController));
        rain.metheorPrefab = SkillPrefab("SakaraMetheor", typeof(SphereCollider), typeof(StellarMetheorController));
        rain.metheorPrefab.GetComponent<SphereCollider>().isTrigger = true;
        rain.metheorExplosionPrefab = SkillPrefab("SakaraMetheorExplosion");
        rain.castTime = 0.5f;
        rain.despawnTime = 0.5f;
        rain.duration = 5f;
        rain.frequency = 2f;
        rain.fallSpeed = 8f;
        rain.stunDuration = 1f;
        rain.strIncrement = 10;
        rain.agiIncrement = 10;
        rain.incrementDuration = 5;
        rain.rainDestroyTime = 1f;
        rain.stunTalentIncrement = 0.5f;
        rain.statsTalentIncrementFactor = 0.2f;
        s.specialTalentsSettings.ccReduction = 0.3f;
        s.specialTalentsSettings.starminaConsumptionReduction = 0.2f;
        DragonianShotsSettings shots = s.dragonianShotsSettings;
        shots.controllerPrefab = SkillPrefab("SakaraDragonianShots", typeof(DragonianShotsController));
        shots.summonParticle = SkillPrefab("SakaraDragonianSummon").transform;
        shots.ballPrefab = SkillPrefab("SakaraDragonianBall");
        shots.ballTrail = SkillPrefab("SakaraDragonianTrail", typeof(DragonianShootBallEffect));
        shots.ballImpactEffect = SkillPrefab("SakaraDragonianImpact");
        shots.launchsNumber = 3;
        shots.damageIncrementPerShot = new[] { 0f, 0.1f, 0.2f, 0.3f, 0.4f };
        shots.speedIncrementPerShot = new[] { 0f, 0.1f, 0.2f, 0.3f, 0.4f };
        shots.effectSizes = new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f };
        shots.explosionSizes = new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f };
        shots.lifeSteal = 0.1f;
        return s;
    }
}

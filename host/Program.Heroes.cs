// The heroes' assets of the Resources folders: Hero/<Name>Settings for the seven heroes a start can
// reach (their attributes, energy costs and skill values) with the skills' prefabs, each a blank
// object carrying the components the skill code looks up on it; and the seven hero prefabs, loaded
// by the hero's name, with the computer's behavior tree. Art is a blank placeholder.
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using IA;
using UnityEngine;

using static SceneFile;

static partial class Program
{
    internal static partial void AddHeroResources()
    {
        // The seven settings assets are all built here, before any hero prefab exists. Each is
        // stored under the file name its own settings class exposes as gameSettingsFile. Their
        // skill prefabs come from SkillPrefab, which never reads or writes lastHeroPrefab, so the
        // order of these seven lines does not affect the hero prefabs below.
        EngineLoop.AddResource(KorbanSettings.gameSettingsFile, KorbanSettingsAsset());
        EngineLoop.AddResource(RyunosukeSettings.gameSettingsFile, RyunosukeSettingsAsset());
        EngineLoop.AddResource(MendelaeSettings.gameSettingsFile, MendelaeSettingsAsset());
        EngineLoop.AddResource(PryckonSettings.gameSettingsFile, PryckonSettingsAsset());
        EngineLoop.AddResource(YlwaSettings.gameSettingsFile, YlwaSettingsAsset());
        EngineLoop.AddResource(ZythrallSettings.gameSettingsFile, ZythrallSettingsAsset());
        EngineLoop.AddResource(DarceySettings.gameSettingsFile, DarceySettingsAsset());

        // Only one ExternalBehavior is built, and the same object is passed to all seven
        // HeroPrefab calls, so every controller's BehaviorTree points at one shared tree asset. A
        // change to ComputerTree changes the computer for every hero at once.
        ExternalBehavior tree = ComputerTree();
        // Every ModelChild call after a HeroPrefab call attaches to the prefab that call just
        // made, read through lastHeroPrefab. A hero's extra model children must therefore stay
        // right after that hero's HeroPrefab call and before the next one.
        HeroPrefab<KorbanController, Korban>("Korban", tree);
        // C# evaluates the HeroPrefab call that receives the assignment before the ModelChild call
        // on the right. So lastHeroPrefab already holds Ryunosuke's prefab when the Skin child is
        // made under its Model.
        HeroPrefab<RyunosukeController, Ryunosuke>("Ryunosuke", tree).skinContainer = ModelChild("Skin", "Model");
        // The path "Model/Skin" resolves only because the line above has just made Skin under
        // Model. If these two lines were swapped, Find would return null and BallReference would
        // be left without a parent.
        ModelChild("BallReference", "Model/Skin");
        HeroPrefab<MendelaeController, Mendelae>("Mendelae", tree);
        // The barrel reference is one transform under Model. The Barrel object that the skinning
        // uses is made later by another ModelChild call, so the two are separate sibling objects.
        HeroPrefab<PryckonController, Pryckon>("Pryckon", tree).barrelReference = ModelChild("BarrelReference", "Model").transform;
        // Pryckon's barrel is the item of his skin, which his Drunk Barrels shows and hides.
        HeroSkinning skinning = lastHeroPrefab.transform.Find("Model").gameObject.AddComponent<HeroSkinning>();
        // The skin gets one piece of type Item, whose single set shows the Barrel child.
        // ModelChild still resolves against Pryckon here because no other HeroPrefab call runs
        // between his prefab and this line.
        skinning.Pieces = new[] { new HeroSkinning.SkinPiece { type = HeroSkinning.SkinType.Item, PieceName = "", Sets = new System.Collections.Generic.List<HeroSkinning.SkinSet> { new HeroSkinning.SkinSet { SetObject = ModelChild("Barrel", "Model") } } } };
        HeroPrefab<YlwaController, Ylwa>("Ylwa", tree);
        // Zythrall needs two references, so the visual is kept in a local instead of being
        // chained. Both ModelChild calls below run before Ylwa's prefab could replace
        // lastHeroPrefab, because Ylwa's call comes earlier.
        Zythrall zythrall = HeroPrefab<ZythrallController, Zythrall>("Zythrall", tree);
        zythrall.coreReference = ModelChild("CoreReference", "Model").transform;
        zythrall.secondHand = ModelChild("SecondHand", "Model");
        // Darcey's prefab is made last, so lastHeroPrefab is left pointing at Darcey's prefab once
        // AddHeroResources returns.
        HeroPrefab<DarceyController, Darcey>("Darcey", tree).chestReference = ModelChild("ChestReference", "Model").transform;
    }

    /// <summary>
    /// Holds the hero prefab most recently made by HeroPrefab. It is written once per call, right
    /// before that prefab gets its Model child, and ModelChild reads it to know where to attach. It
    /// is null until the first HeroPrefab call, so a ModelChild call before then would throw on
    /// lastHeroPrefab.transform.
    /// </summary>
    static GameObject lastHeroPrefab;

    // A child of the last hero prefab made, under the child of that name.
    static GameObject ModelChild(string name, string parent)
    {
        GameObject child = new GameObject(name);
        // Transform.Find accepts a slash path such as "Model/Skin"; if nothing matches, it returns
        // null and the child is left without a parent. Passing false keeps the new object's local
        // position, rotation and scale at their defaults, so the child sits exactly at its
        // parent's origin.
        child.transform.SetParent(lastHeroPrefab.transform.Find(parent), false);
        return child;
    }

    /// <summary>The hero prefab loaded by its name: the network object with the hero's visual, and
    /// the local controller it makes (hands, body, movement, condition, the hero's character, the
    /// computer's tree and its controller), as HeroNetwork.InitializeLocal expects them.</summary>
    internal static TVisual HeroPrefab<TCharacter, TVisual>(string name, ExternalBehavior tree) where TCharacter : HeroCharacter where TVisual : HeroVisual
    {
        // The controller stands on the floor on its hands collider (whose friction its recoil
        // predicts with); its body, on PlayerBody, is what skills, capture points and blocking goals meet.
        GameObject controller = EngineLoop.CreatePrefab(name + "Controller");
        // Each part sits on its own layer: the controller on Player, its Body child on PlayerBody
        // and the networked hero on PlayerVisual. This lets the three kinds of collider be told
        // apart by layer.
        controller.layer = LayerMask.NameToLayer("Player");
        CapsuleCollider hands = controller.AddComponent<CapsuleCollider>();
        // With center y 1 and height 2, the hands capsule runs from y 0 to y 2, so its bottom is
        // level with the controller's origin. Its radius of 0.8 makes it the wider of the
        // controller's two capsules.
        hands.center = new Vector3(0f, 1f, 0f);
        hands.radius = 0.8f;
        hands.height = 2f;
        // This is the controller's own non-kinematic rigidbody. The networked hero made further
        // down gets a rigidbody too, but that one is set kinematic.
        controller.AddComponent<Rigidbody>();
        GameObject bodyObject = new GameObject("Body");
        bodyObject.layer = LayerMask.NameToLayer("PlayerBody");
        bodyObject.transform.SetParent(controller.transform, false);
        CapsuleCollider body = bodyObject.AddComponent<CapsuleCollider>();
        // The body is a trigger, so it reports overlaps but pushes nothing; only the hands capsule
        // takes part in physical contact. Its radius of 0.5, around the same center as the hands,
        // makes it the narrower of the two.
        body.isTrigger = true;
        body.center = hands.center;
        body.radius = 0.5f;
        controller.AddComponent<HeroMovement>();
        controller.AddComponent<HeroCondition>();
        // The character is given the trigger body capsule, not the hands collider. Skills and
        // goals therefore meet it through the PlayerBody layer.
        controller.AddComponent<TCharacter>().body = body;
        BehaviorTree behavior = controller.AddComponent<BehaviorTree>();
        behavior.ExternalBehavior = tree;
        // With RestartWhenComplete, the tree starts over each time it finishes. The root selector
        // is thus evaluated again and again instead of running just once.
        behavior.RestartWhenComplete = true;
        controller.AddComponent<IAController>();
        // The Mesh child is an empty object. HeroController takes it as its mesh reference; no
        // renderer is added to it here.
        GameObject mesh = new GameObject("Mesh");
        mesh.transform.SetParent(controller.transform, false);
        // HeroController has to exist before the networked hero is built, because that step looks
        // it up with GetComponent on the controller. Moving this line below that step would leave
        // heroPrediction null.
        controller.AddComponent<HeroController>().mesh = mesh;

        // The networked hero is a separate prefab, not a parent of the controller. The two are
        // linked only through heroPrediction, and the hero prefab is registered under the bare
        // hero name at the end.
        GameObject hero = EngineLoop.CreatePrefab(name);
        hero.layer = LayerMask.NameToLayer("PlayerVisual");
        hero.AddComponent<PhotonView>();
        // Being kinematic, the visual's rigidbody is not moved by forces or collisions; it goes
        // only where it is placed.
        hero.AddComponent<Rigidbody>().isKinematic = true;
        hero.AddComponent<HeroNetwork>().heroPrediction = controller.GetComponent<HeroController>();
        // The visual component is added first, then lastHeroPrefab is set, then the Model child is
        // made. ModelChild("Hands", "Model") below works only after all three steps.
        TVisual visual = hero.AddComponent<TVisual>();
        // Setting lastHeroPrefab here, before the Model child and the ModelChild calls, lets this
        // method attach hands and body to this hero. It also lets the caller's later ModelChild
        // calls attach to the same hero.
        lastHeroPrefab = hero;
        GameObject model = new GameObject("Model");
        model.transform.SetParent(hero.transform, false);
        // The Animator sits on Model, so the visual's hands, its body and every model child added
        // later all live under the animated object.
        model.AddComponent<Animator>();
        visual.hands = ModelChild("Hands", "Model");
        // ModelChild creates objects on the default layer. The visual body is therefore moved to
        // the hero's PlayerVisual layer on the next line, while Hands keeps the default layer.
        GameObject visualBody = ModelChild("Body", "Model");
        visualBody.layer = hero.layer;
        visual.body = visualBody.AddComponent<CapsuleCollider>();
        visual.body.isTrigger = true;
        // Copying hands.center puts the visual body trigger at y 1, the same height as the
        // controller's two capsules. Its radius and height are left at the collider's defaults.
        visual.body.center = hands.center;
        // Korban's prefab, for example, is stored as "Korban", while its controller's object is
        // named "KorbanController".
        EngineLoop.AddResource(name, hero);
        // Returning the visual lets callers set a hero's own fields in the same expression, as
        // several calls in AddHeroResources do.
        return visual;
    }

    /// <summary>The computer's tree, of the game's own tasks: while the ball is in play, a hero held
    /// by Mendelae's trap works its combination; a hero with the ball lets its recoil end, casts its
    /// basic offensive skill when it can, or aims at the goal and throws; without it, it runs to
    /// where the ball will land on its side, or stands.</summary>
    static ExternalBehavior ComputerTree()
    {
        // Each branch is a Sequence, which succeeds only if every child succeeds in order.
        // ReleaseMendelaeBlock therefore runs only after DoIHaveMendelaeRoot has succeeded.
        Sequence release = TreeSequence(new DoIHaveMendelaeRoot(), new ReleaseMendelaeBlock());
        // StopMovement runs under the UntilStopReceding decorator. The whole branch applies only
        // while DoIHaveBallon succeeds.
        Sequence recoil = TreeSequence(new DoIHaveBallon(), TreeDecorated(new UntilStopReceding(), new StopMovement()));
        // If CanUseBasicSkill fails, the sequence stops before UseBasicOfensive, and the selector
        // moves on to the throw branch.
        Sequence skill = TreeSequence(new DoIHaveBallon(), new CanUseBasicSkill(), new UseBasicOfensive());
        // AimToGoal must succeed before ThrowNormalBall runs; a hero without the ball fails at
        // DoIHaveBallon and never aims.
        Sequence shoot = TreeSequence(new DoIHaveBallon(), new AimToGoal(), new ThrowNormalBall());
        // A Selector tries its children left to right and stops at the first one that succeeds, so
        // the order here is the priority. It tries release, recoil, skill and throw, then moving
        // to the next impact, with StopMovement last when all the others fail.
        Selector play = TreeSelector(release, recoil, skill, shoot, new MoveTowardsNextBallImpact(), new StopMovement());
        // The tree asset comes from Asset<ExternalBehavior>(), and the only thing set on it here
        // is the root task of its behavior source.
        ExternalBehavior tree = Asset<ExternalBehavior>();
        // If HasMatchStarted fails, the outer sequence fails before play runs, and the root
        // selector falls back to StopMovement.
        tree.GetBehaviorSource().RootTask = TreeSelector(TreeSequence(new HasMatchStarted(), play), new StopMovement());
        return tree;
    }

    static Sequence TreeSequence(params Task[] children)
    {
        Sequence sequence = new Sequence();
        // Children are added in argument order, which is the order the Sequence runs them.
        foreach (Task child in children) sequence.AddChild(child);
        return sequence;
    }

    static Selector TreeSelector(params Task[] children)
    {
        Selector selector = new Selector();
        // Children are added in argument order, which becomes the Selector's priority: an earlier
        // child is tried first.
        foreach (Task child in children) selector.AddChild(child);
        return selector;
    }

    static Decorator TreeDecorated(Decorator decorator, Task child)
    {
        // The decorator comes in already built and gets exactly one child here. Returning it lets
        // the call sit inline inside a TreeSequence argument list.
        decorator.AddChild(child);
        return decorator;
    }

    /// <summary>A blank prefab with the given components.</summary>
    static GameObject SkillPrefab(string name, params Type[] components)
    {
        GameObject prefab = EngineLoop.CreatePrefab(name);
        // All components go onto the prefab's root object, in the order listed. With no types
        // given, the result carries only its Transform, which is how the many plain effect prefabs
        // below are made.
        foreach (Type type in components) prefab.AddComponent(type);
        return prefab;
    }

    /// <summary>A child of a skill prefab, with the given components.</summary>
    static GameObject SkillChild(GameObject prefab, string name, params Type[] components)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child at its parent's origin unless a later line moves it, as is
        // done for the turret's Head and the droid's Cannon.
        child.transform.SetParent(prefab.transform, false);
        foreach (Type type in components) child.AddComponent(type);
        return child;
    }

    static InitHeroSettings HeroInit(int strength, int agility, int intellect, int endurance)
    {
        // The attributes go in the order strength, agility, intellect, endurance, and the calls
        // below follow that order. For example, Korban's (170, 120, 110, 160) puts strength
        // highest and intellect lowest. Each hero also gets a new Sprite as its avatar.
        return new InitHeroSettings { strength = strength, agility = agility, intellect = intellect, endurance = endurance, avatar = new Sprite() };
    }

    static KorbanSettings KorbanSettingsAsset()
    {
        // Every skill block below follows one pattern. It reads the skill's sub-settings from s
        // into a local, attaches its prefabs, then sets its numbers.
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
        // summonPrefab holds a Transform, so the prefab's transform is stored rather than the
        // GameObject. The same applies to the thunder prefab below.
        zeus.summonPrefab = SkillPrefab("KorbanZeusSummon").transform;
        // A thunder marks its spot, then stuns the rival heroes inside its box when it falls.
        zeus.thunderPrefab = SkillPrefab("KorbanZeusThunder", typeof(BoxCollider), typeof(HeroSkills.ZeusStormThunderController)).transform;
        // The box is 4 by 2 by 4 with its center 1 unit up. It covers y 0 to 2 and 2 units either
        // side of the thunder's origin in x and z.
        zeus.thunderPrefab.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        zeus.thunderPrefab.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 4f);
        HeroSkills.ZeusStormThunderController thunder = zeus.thunderPrefab.GetComponent<HeroSkills.ZeusStormThunderController>();
        // Set takes the component, the member's name as a string, and the value. Both particle
        // systems are children of the thunder prefab itself rather than separate prefabs.
        Set(thunder, "aimEffect", SkillChild(thunder.gameObject, "AimEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(thunder, "thunderEffect", SkillChild(thunder.gameObject, "ThunderEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        // ZeusBallEffect is the only component on the ball effect prefab; the apolo ball effect
        // above has none.
        zeus.ballEffectPrefab = SkillPrefab("KorbanZeusBallEffect", typeof(ZeusBallEffect));
        zeus.castTime = 0.6f;
        zeus.accelerateCoef = 0.5f;
        zeus.empowerCoef = 0.5f;
        // The stun, delay and slow values are plain numbers read by the skill code. Here that
        // means 3 thunders, 0.5 s before the first and 0.3 s between them.
        zeus.thundersStunNumber = 3;
        zeus.thunderDelay = 0.5f;
        zeus.timeBetweenThunders = 0.3f;
        zeus.stunTime = 1f;
        zeus.stunBlockable = true;
        zeus.slowCoef = 0.3f;
        zeus.slowTime = 2f;
        HephaestusShieldSettings shield = s.hephaestusShieldSettings;
        // The shield, around the hero, sends back the enemy balls it meets.
        shield.shieldPrefab = SkillPrefab("KorbanHephaestusShield", typeof(SphereCollider), typeof(KorbanSkills.HephaestusShieldController));
        // The shield is a trigger sphere on the Skill layer. With radius 1.5 around a center 1
        // unit up, it spans y -0.5 to 2.5 and 1.5 units to each side.
        shield.shieldPrefab.layer = LayerMask.NameToLayer("Skill");
        shield.shieldPrefab.GetComponent<SphereCollider>().isTrigger = true;
        shield.shieldPrefab.GetComponent<SphereCollider>().center = new Vector3(0f, 1f, 0f);
        shield.shieldPrefab.GetComponent<SphereCollider>().radius = 1.5f;
        // The reflect flag is set on the controller's skillNatureParameters, not on the collider.
        // The Athena hand below is marked the same way.
        shield.shieldPrefab.GetComponent<KorbanSkills.HephaestusShieldController>().skillNatureParameters.reflect = true;
        shield.animationDuration = 0.2f;
        shield.duration = 1f;
        shield.speedIncrement = 0.2f;
        shield.empowerIncrement = 0.2f;
        shield.shieldSizeMultiplier = 1.5f;
        shield.extraAmountSpeedIncrement = 0.2f;
        shield.extraAmountEmpowerIncrement = 0.2f;
        AthenaHandSettings hand = s.athenaHandSettings;
        // The hand stands before the hero, across the field, and bounces back the enemy balls.
        hand.handPrefab = SkillPrefab("KorbanAthenaHand", typeof(BoxCollider), typeof(KorbanSkills.AthenaHandController));
        hand.handPrefab.layer = LayerMask.NameToLayer("Skill");
        BoxCollider palm = hand.handPrefab.GetComponent<BoxCollider>();
        palm.isTrigger = true;
        // With center (0, 1.25, 1) and size (4, 2.5, 1), the palm covers x -2 to 2, y 0 to 2.5 and
        // z 0.5 to 1.5. It therefore stands one unit in front of its origin along local z.
        palm.center = new Vector3(0f, 1.25f, 1f);
        palm.size = new Vector3(4f, 2.5f, 1f);
        hand.handPrefab.GetComponent<KorbanSkills.AthenaHandController>().skillNatureParameters.reflect = true;
        hand.animationDuration = 0.3f;
        hand.duration = 5f;
        hand.preFinishTime = 0.5f;
        hand.speedIncrement = 0.2f;
        hand.damageIncrement = 0.2f;
        hand.durationExtensionTalent = 2f;
        // The special talent prefab is an empty object. criticTalentHitAmount is a plain count of
        // 3.
        s.specialTalentsSettings.insatiableAngerPrefab = SkillPrefab("KorbanInsatiableAnger");
        s.specialTalentsSettings.criticTalentHitAmount = 3;
        return s;
    }

    static RyunosukeSettings RyunosukeSettingsAsset()
    {
        RyunosukeSettings s = Asset<RyunosukeSettings>();
        s.initSettings = HeroInit(130, 180, 120, 120);
        // The clone prefab carries its Animator, ParticleSystem and controller on one object. Only
        // the transform is stored in clonePrefab.
        s.clonePrefab = SkillPrefab("RyunosukeClone", typeof(Animator), typeof(ParticleSystem), typeof(RyunosukeSkills.RyunosukeCloneController)).transform;
        // The particle given as destroyYureiDamaParticle is the clone's own ParticleSystem on the
        // same object, not a child.
        Set(s.clonePrefab.GetComponent<RyunosukeSkills.RyunosukeCloneController>(), "destroyYureiDamaParticle", s.clonePrefab.GetComponent<ParticleSystem>());
        s.alphaClones = 0.5f;
        // ballDestroyEffect holds the effect component rather than its GameObject, so the next
        // lines reach the object through .gameObject to add children.
        s.ballDestroyEffect = SkillPrefab("RyunosukeCloneBallDestroy", typeof(ParticleSystem), typeof(RyunosukeCloneBallDestroyEffect)).GetComponent<RyunosukeCloneBallDestroyEffect>();
        Set(s.ballDestroyEffect, "particleEffect", s.ballDestroyEffect.GetComponent<ParticleSystem>());
        // The Distortion and Light children are made through SceneFile.Child, which takes the
        // child's name and the parent object. Their results go straight into the effect's members.
        Set(s.ballDestroyEffect, "distortion", SceneFile.Child("Distortion", s.ballDestroyEffect.gameObject));
        Set(s.ballDestroyEffect, "Light", SceneFile.Child("Light", s.ballDestroyEffect.gameObject));
        YureiDamaSettings yurei = s.yureiDamaSettings;
        // numberOfClones is 2, and extraClones adds 1 more. cloneGapDistance and
        // build1CloneGapDistance are both 1.5.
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
        // saidaiController is a transform whose object holds a ParticleSystem and the
        // SaidaiController. The next line hands that same object's ParticleSystem to it as
        // auraEffect.
        saidai.saidaiController = SkillPrefab("RyunosukeSaidai", typeof(ParticleSystem), typeof(RyunosukeSkills.SaidaiController)).transform;
        Set(saidai.saidaiController.GetComponent<RyunosukeSkills.SaidaiController>(), "auraEffect", saidai.saidaiController.GetComponent<ParticleSystem>());
        saidai.duration = 8f;
        saidai.strengthBonificacion = 0.2f;
        saidai.agilityBonificacion = 0.2f;
        saidai.intellectBonificacion = 0.2f;
        saidai.enduranceBonificacion = 0.2f;
        // staminaRecharge is 50, while the four attribute bonuses are each 0.2.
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
        // Mendelae's attributes put intellect highest at 180 and strength lowest at 110.
        s.initSettings = HeroInit(110, 120, 180, 130);
        DoradusPrisonSettings prison = s.doradusPrisonSettings;
        prison.prisonNumber = 3;
        // MendelaePrison builds the whole trap with its children and HUD; only the trap's
        // transform is stored here.
        prison.prisonPrefab = MendelaePrison().transform;
        prison.duration = 4f;
        // A normal trap uses 2 combinations and a bonus trap 3. The HUD built in MendelaePrison
        // has three reference images, matching the larger count.
        prison.combinationsNormal = 2;
        prison.combinationsBonus = 3;
        prison.rootBlockable = true;
        prison.rootRemovable = true;
        prison.fearChance = 0.2f;
        prison.fearDuration = 1f;
        prison.zurgSpawnChance = 0.2f;
        BiomatterInfectionSettings biomatter = s.biomatterInfectionSettings;
        biomatter.biomatterPrefab = MendelaeBiomatter().transform;
        biomatter.duration = 8f;
        biomatter.allyMovementSpeedIncrement = 0.2f;
        biomatter.enemyMovementSpeedReduction = 0.2f;
        biomatter.staminaRegenSpeed = 5f;
        biomatter.healPercentage = 0.1f;
        SilentVoiceSettings voice = s.silentVoiceSettings;
        voice.silentVoicePrefab = MendelaeSilentVoice().transform;
        // The launch position is given as (1, 1, 0), and the shot's speed is 12.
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
        // The Vector2 (0.2, 1) is stored as rangeAppearTime. Each zurg's four attribute increments
        // are all 10.
        zurg.rangeAppearTime = new Vector2(0.2f, 1f);
        zurg.zurgPrefab = MendelaeZurg();
        zurg.zurgSpeed = 6f;
        zurg.digDuration = 0.5f;
        zurg.felledTime = 1.5f;
        zurg.felledBlockable = true;
        zurg.strenghIncrement = 10f;
        zurg.agilityIncrement = 10f;
        zurg.intellectIncrement = 10f;
        zurg.enduranceIncrement = 10f;
        // The drain prefab gets two particle children, EnergyBall and Absorb. Its ballSpeed of 10
        // is also passed through Set, as a float.
        zurg.rushAttributeDrain = SkillPrefab("MendelaeZurgDrain", typeof(ZurgRushAttributeDrainController));
        ZurgRushAttributeDrainController drain = zurg.rushAttributeDrain.GetComponent<ZurgRushAttributeDrainController>();
        Set(drain, "energyBall", SkillChild(zurg.rushAttributeDrain, "EnergyBall", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(drain, "absorb", SkillChild(zurg.rushAttributeDrain, "Absorb", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(drain, "ballSpeed", 10f);
        zurg.buffDuration = 5f;
        zurg.slowDecrementPerc = 0.3f;
        zurg.slowDuration = 2f;
        MendelaeSpecialTalentSettings special = s.mendelaeSpecialTalentSettings;
        special.energyIncrementCaster = 0.5f;
        special.energyIncrementAlly = 0.3f;
        special.teamDamageIncrement = 0.1f;
        return s;
    }

    // Doradus Prison's trap: its trigger, the mine, the tentacle that roots, the bonus and fear
    // particles, the fear sphere (off: it only gives the size) and the combination's HUD.
    static GameObject MendelaePrison()
    {
        // The trap's own trigger sphere has radius 1 and sits on the Skill layer, as do the other
        // skill colliders in this file.
        GameObject trap = SkillPrefab("MendelaePrison", typeof(SphereCollider), typeof(MendelaeSkills.DoradussPrisonController));
        trap.layer = LayerMask.NameToLayer("Skill");
        SphereCollider sphere = trap.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 1f;
        MendelaeSkills.DoradussPrisonController prison = trap.GetComponent<MendelaeSkills.DoradussPrisonController>();
        // The controller is handed the same trigger sphere that sits on the trap's root, not a
        // separate collider.
        Set(prison, "sphereCollider", sphere);
        // The tentacle, mine and particles are all children of the trap, so they are part of the
        // trap prefab. The HUD, by contrast, is its own prefab.
        Set(prison, "tentacle", SkillChild(trap, "Tentacle", typeof(Animator)).GetComponent<Animator>());
        Set(prison, "mine", SkillChild(trap, "Mine"));
        Set(prison, "bonusParticle", SkillChild(trap, "BonusParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        SphereCollider fear = SkillChild(trap, "FearExplosion", typeof(SphereCollider)).GetComponent<SphereCollider>();
        fear.isTrigger = true;
        fear.radius = 3f;
        fear.enabled = false;
        Set(prison, "fearExplosionCollider", fear);
        Set(prison, "fearExplosionParticle", SkillChild(trap, "FearParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        // The combination HUD is made with SkillPrefab and is not parented to the trap. The trap
        // reaches it only through the hudCombination member, which is given the HUD's GameObject.
        GameObject hud = SkillPrefab("MendelaeCombination", typeof(NonRotateCharacterBars), typeof(HUDCombination));
        HUDCombination combination = hud.GetComponent<HUDCombination>();
        combination.nonRotateCharacterBars = hud.GetComponent<NonRotateCharacterBars>();
        // The three reference images are made as children Button0, Button1 and Button2, in index
        // order. The loop runs to the array's length, so changing the 3 changes both the count and
        // the names.
        combination.referencePositions = new UnityEngine.UI.Image[3];
        for (int i = 0; i < combination.referencePositions.Length; i++)
            combination.referencePositions[i] = SkillChild(hud, "Button" + i, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        Set(prison, "hudCombination", hud);
        return trap;
    }

    // Biomatter Infection's floor: the particle system and its renderer, tinted by team.
    static GameObject MendelaeBiomatter()
    {
        GameObject floor = SkillPrefab("MendelaeBiomatter", typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(MendelaeSkills.BiomatterInfectionController));
        // Each call creates a new Material from the "Blank" shader, so this renderer's material is
        // not shared with the other blank materials in this file.
        floor.GetComponent<ParticleSystemRenderer>().sharedMaterial = new Material(Shader.Find("Blank"));
        MendelaeSkills.BiomatterInfectionController controller = floor.GetComponent<MendelaeSkills.BiomatterInfectionController>();
        // Team 1 is tinted (80, 200, 80) and team 2 (200, 80, 200), both fully opaque.
        controller.colorTeam1 = new Color32(80, 200, 80, 255);
        controller.colorTeam2 = new Color32(200, 80, 200, 255);
        // scaleDouble is (1.5, 1.5, 1.5), passed by name through Set.
        Set(controller, "scaleDouble", new Vector3(1.5f, 1.5f, 1.5f));
        return floor;
    }

    // Silent Voice's projectile: its rigidbody and sphere (off: the prediction carries the hits),
    // the normal and bonus looks with their core, explosion, light and shock wave, and the
    // talent's sphere (off: it only gives the size).
    static GameObject MendelaeSilentVoice()
    {
        GameObject shot = SkillPrefab("MendelaeSilentVoice", typeof(Rigidbody), typeof(SphereCollider), typeof(MendelaeSkills.SilentVoiceController));
        shot.layer = LayerMask.NameToLayer("Skill");
        // The shot's rigidbody has gravity off, so it does not fall while it flies.
        shot.GetComponent<Rigidbody>().useGravity = false;
        SphereCollider sphere = shot.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.enabled = false;
        MendelaeSkills.SilentVoiceController controller = shot.GetComponent<MendelaeSkills.SilentVoiceController>();
        // destructible is set on the shot, the zurg, Pryckon's barrel, the ice arrow and Darcey's
        // bat.
        controller.skillNatureParameters.destructible = true;
        Set(controller, "sphereCollider", sphere);
        // The talent sphere has radius 3 and is a child of the shot, kept separate from the shot's
        // own sphere.
        SphereCollider talent = SkillChild(shot, "Talent2Sphere", typeof(SphereCollider)).GetComponent<SphereCollider>();
        talent.radius = 3f;
        talent.enabled = false;
        Set(controller, "talent2Collider", talent);
        // The loop runs twice, once for the normal look and once for the bonus look, and the look
        // string picks each member's name. Only the light's member name is built by appending,
        // giving _light and _lightBonus.
        foreach (string look in new[] { "", "Bonus" })
        {
            // Both passes name their children Core, Explosion, Light and ShockWave. The names stay
            // apart because they sit under different roots, Normal and Bonus.
            GameObject root = SkillChild(shot, look == "" ? "Normal" : "Bonus");
            Set(controller, look == "" ? "normalGO" : "bonusGO", root.transform);
            Set(controller, look == "" ? "ballCoreParticle" : "ballCoreParticleBonus", SkillChild(root, "Core", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            Set(controller, look == "" ? "explosionParticle" : "explosionParticleBonus", SkillChild(root, "Explosion", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            Set(controller, "_light" + look, SkillChild(root, "Light", typeof(Light)).GetComponent<Light>());
            Set(controller, look == "" ? "_shockWave" : "_bonusShockWave", SkillChild(root, "ShockWave"));
        }
        return shot;
    }

    // A zurg: its rigidbody and capsule (off: the prediction carries the hits), animator, dig and
    // death particles and the bonus look; it breaks on what it meets and turns balls back.
    static GameObject MendelaeZurg()
    {
        // Rigidbody, capsule, Animator and controller are all on the zurg's root, so the
        // controller's anim and capsule below are the root's own components.
        GameObject zurg = SkillPrefab("MendelaeZurg", typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(MendelaeSkills.ZurgController));
        zurg.layer = LayerMask.NameToLayer("Skill");
        zurg.GetComponent<Rigidbody>().useGravity = false;
        CapsuleCollider capsule = zurg.GetComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        // With center y 0.5, radius 0.5 and height 1, the height equals the diameter. The capsule
        // is therefore a sphere covering y 0 to 1.
        capsule.center = new Vector3(0f, 0.5f, 0f);
        capsule.radius = 0.5f;
        capsule.height = 1f;
        capsule.enabled = false;
        MendelaeSkills.ZurgController controller = zurg.GetComponent<MendelaeSkills.ZurgController>();
        controller.skillNatureParameters.destructible = true;
        // The zurg is both destructible and reflecting; the Korban shields only reflect, and the
        // other projectiles are only destructible.
        controller.skillNatureParameters.reflect = true;
        // anim is assigned directly, while the collider and particles go through Set by name.
        controller.anim = zurg.GetComponent<Animator>();
        Set(controller, "capsuleCollider", capsule);
        Set(controller, "deathParticle", SkillChild(zurg, "Death", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(controller, "digParticle", SkillChild(zurg, "Dig", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(controller, "bonusParticle", SkillChild(zurg, "Bonus"));
        return zurg;
    }

    static PryckonSettings PryckonSettingsAsset()
    {
        PryckonSettings s = Asset<PryckonSettings>();
        // Pryckon's attributes are 150 for all except agility, at 100.
        s.initSettings = HeroInit(150, 100, 150, 150);
        DrunkBarrelsSettings barrels = s.drunkBarrelsSettings;
        // A barrel flies on its rigidbody; its box (off while held) is copied by the prediction,
        // which bursts it on the heroes, skills and walls it meets.
        GameObject barrel = SkillPrefab("PryckonBarrel", typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(PryckonSkills.DrunkBarrelsController));
        barrel.layer = LayerMask.NameToLayer("Skill");
        // The box is a trigger with the default size, and gravity is off on the barrel's
        // rigidbody.
        barrel.GetComponent<BoxCollider>().isTrigger = true;
        barrel.GetComponent<Rigidbody>().useGravity = false;
        PryckonSkills.DrunkBarrelsController barrelController = barrel.GetComponent<PryckonSkills.DrunkBarrelsController>();
        barrelController.skillNatureParameters.destructible = true;
        // The barrel's mesh renderer and box are the root's own components, so the controller
        // points at the object it sits on.
        Set(barrelController, "barrelMesh", barrel.GetComponent<MeshRenderer>());
        Set(barrelController, "boxCollider", barrel.GetComponent<BoxCollider>());
        // Each particle child is named after the member it fills, so one string serves as both the
        // child's name and the member name. This gives four children, one per string.
        foreach (string particles in new[] { "drop1Particles", "drop2Particles", "oilExplosionParticles", "explosionParticles" })
            Set(barrelController, particles, SkillChild(barrel, particles, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        // The explosion light is a child named ExplosionLight, while its member is
        // barrelExplosionLight.
        Set(barrelController, "barrelExplosionLight", SkillChild(barrel, "ExplosionLight", typeof(Light)).GetComponent<Light>());
        barrels.barrelPrefab = barrel;
        barrels.animationDuration = 0.4f;
        // Three barrels, plus extraBarrels of 2, fly at speed 10 inside a 30° cone.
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
        // The turret: its animator, the pool of its shots and the head that turns to the ball,
        // with the mouth its beams leave from.
        turret.turretPrefab = SkillPrefab("PryckonTurret", typeof(Animator), typeof(PryckonSkills.TurretPKG03Controller));
        PryckonSkills.TurretPKG03Controller turretController = turret.turretPrefab.GetComponent<PryckonSkills.TurretPKG03Controller>();
        Set(turretController, "anim", turret.turretPrefab.GetComponent<Animator>());
        // The shots pool is a PathologicalGames SpawnPool on a child of the turret, so every
        // turret instance carries its own pool.
        Set(turretController, "shotsPool", SkillChild(turret.turretPrefab, "ShotsPool", typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>());
        GameObject head = SkillChild(turret.turretPrefab, "Head");
        // The head is raised 2 units. BeamReference is made under the head at the head's origin,
        // so it follows the head when the head turns.
        head.transform.localPosition = new Vector3(0f, 2f, 0f);
        Set(turretController, "headReference", head.transform);
        Set(turretController, "headBeamReference", SkillChild(head, "BeamReference").transform);
        // The normal and slow variants come from the same helpers and differ only in their object
        // names.
        turret.effectPrefab = PryckonTurretBallEffect("PryckonTurretEffect");
        turret.effectSlowPrefab = PryckonTurretBallEffect("PryckonTurretSlowEffect");
        turret.shotPrefab = PryckonTurretShot("PryckonTurretShot");
        turret.shotSlowPrefab = PryckonTurretShot("PryckonTurretSlowShot");
        // turretPositionSingle is at the origin, and turretPositionDoble is 2 units along z.
        turret.turretPositionSingle = new Vector3(0f, 0f, 0f);
        turret.turretPositionDoble = new Vector3(0f, 0f, 2f);
        turret.duration = 8f;
        turret.damageBonification = 0.2f;
        turret.speedBonification = 0.2f;
        turret.criticalReduction = 0.2f;
        turret.t2PercentageReduction = 0.2f;
        turret.extraDuration = 3f;
        MagneticAnomalySettings anomaly = s.magneticAnomalySettings;
        // PryckonAnomaly is called three times with different names. Each call builds its own
        // sphere, so the normal and talent fields are separate prefabs with equal radii.
        anomaly.anomalyPrefab = PryckonAnomaly("PryckonAnomaly");
        anomaly.castTime = 0.4f;
        anomaly.duration = 5f;
        anomaly.maxMagneticAnomalyNumber = 2;
        anomaly.slowsCoef = 0.3f;
        anomaly.build1Prefab = PryckonAnomaly("PryckonAnomalyBuild1");
        anomaly.build2Prefab = PryckonAnomaly("PryckonAnomalyBuild2");
        // playerLayer is a bit mask, not a layer index. One shifted left by PlayerBody's index
        // sets just that layer's bit; an index of 9, for example, gives 512. PlayerBody is the
        // layer of the controller's Body trigger.
        anomaly.playerLayer = 1 << LayerMask.NameToLayer("PlayerBody");
        anomaly.empowerCoef1DefensiveTalent = 0.2f;
        anomaly.speedCoefDefensiveTalent = 0.2f;
        anomaly.build2BallSlowIncrement = 0.2f;
        SupportDroidSettings droid = s.supportDroidSettings;
        // The droid: its model with the animator and the cannon that turns to the ball (holding it
        // at its mouth), the body and ball colliders of the turret and the collider of the wall,
        // which meet through its kinematic rigidbody.
        droid.droidPrefab = SkillPrefab("PryckonDroid", typeof(Rigidbody), typeof(PryckonSkills.SupportDroidController));
        droid.droidPrefab.layer = LayerMask.NameToLayer("Skill");
        // The droid's rigidbody is kinematic, so forces do not move it.
        droid.droidPrefab.GetComponent<Rigidbody>().isKinematic = true;
        PryckonSkills.SupportDroidController droidController = droid.droidPrefab.GetComponent<PryckonSkills.SupportDroidController>();
        // Model, with its Animator, is a child of the droid. The Cannon and CannonReference below
        // hang under Model, so they move with it.
        GameObject droidModel = SkillChild(droid.droidPrefab, "Model", typeof(Animator));
        Set(droidController, "model", droidModel.transform);
        Set(droidController, "anim", droidModel.GetComponent<Animator>());
        GameObject cannon = SkillChild(droidModel, "Cannon");
        // The cannon sits 1.2 units up. CannonReference is made at the cannon's origin, so it
        // turns along with the cannon.
        cannon.transform.localPosition = new Vector3(0f, 1.2f, 0f);
        Set(droidController, "cannonRotation", cannon.transform);
        Set(droidController, "cannonReference", SkillChild(cannon, "CannonReference").transform);
        // The loop makes two trigger capsules, bodyCollider with radius 0.5 and ballCollider with
        // radius 1, both centered 1 unit up. Each child is named after the member Set fills.
        foreach (string part in new[] { "bodyCollider", "ballCollider" })
        {
            CapsuleCollider capsule = SkillChild(droid.droidPrefab, part, typeof(CapsuleCollider)).GetComponent<CapsuleCollider>();
            // SkillChild leaves new objects on the default layer, so each collider child is moved
            // onto the droid's Skill layer by hand. The wall below gets the same treatment.
            capsule.gameObject.layer = droid.droidPrefab.layer;
            capsule.isTrigger = true;
            capsule.center = new Vector3(0f, 1f, 0f);
            capsule.radius = part == "ballCollider" ? 1f : 0.5f;
            Set(droidController, part, capsule);
        }
        BoxCollider wall = SkillChild(droid.droidPrefab, "wallCollider", typeof(BoxCollider)).GetComponent<BoxCollider>();
        wall.gameObject.layer = droid.droidPrefab.layer;
        wall.isTrigger = true;
        // With center (0, 1.5, 0) and size (1, 3, 3), the wall covers y 0 to 3 and z -1.5 to 1.5,
        // and is only 1 unit thick along x.
        wall.center = new Vector3(0f, 1.5f, 0f);
        wall.size = new Vector3(1f, 3f, 3f);
        Set(droidController, "wallCollider", wall);
        // The trail prefab carries SupportDroidBallEffect, and only its transform is stored. The
        // shot, explosion and shield are empty objects.
        droid.supportDroidTrail = SkillPrefab("PryckonDroidTrail", typeof(SupportDroidBallEffect)).transform;
        droid.cannonShot = SkillPrefab("PryckonDroidShot");
        droid.explosionEffect = SkillPrefab("PryckonDroidExplosion");
        droid.reflectShield = SkillPrefab("PryckonDroidShield");
        // At most 2 droids, each lasting 8 s; the talent scales the droid and its colliders by
        // 1.5.
        droid.supportDroidMaxNumber = 2;
        droid.droidDuration = 8f;
        droid.scaleWithTalent = 1.5f;
        droid.scaleColliderByTalent = 1.5f;
        PryckonSpecialTalentSettings special = s.pryckonSpecialTalentSettings;
        // The special shield prefab carries only the AntiSpellsShellController, with no collider.
        special.specialShield = SkillPrefab("PryckonSpecialShield", typeof(PryckonSkills.AntiSpellsShellController));
        special.shieldTime = 3f;
        special.timeAceleratePryckonTalent = 2f;
        special.coefAceleratePryckonTalent = 0.3f;
        return s;
    }

    // Magnetic Anomaly's field: a sphere that slows what enters it (the talents' fields differ in art).
    static GameObject PryckonAnomaly(string name)
    {
        GameObject field = SkillPrefab(name, typeof(SphereCollider), typeof(PryckonSkills.MagneticAnomalyController));
        field.layer = LayerMask.NameToLayer("Skill");
        SphereCollider sphere = field.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        // Each field is a trigger sphere of radius 3 on the Skill layer.
        sphere.radius = 3f;
        // slows is the flag set here, where the shields use reflect and the projectiles
        // destructible.
        field.GetComponent<PryckonSkills.MagneticAnomalyController>().skillNatureParameters.slows = true;
        return field;
    }

    // The turret's effect on a thrown ball: its particles, light and trail.
    static GameObject PryckonTurretBallEffect(string name)
    {
        // The Light is on the effect's root, while the ball and trail particles are children.
        GameObject effect = SkillPrefab(name, typeof(Light), typeof(PryckonSkills.TurretPKG03BallEffectController));
        PryckonSkills.TurretPKG03BallEffectController controller = effect.GetComponent<PryckonSkills.TurretPKG03BallEffectController>();
        Set(controller, "ballParticle", SkillChild(effect, "BallParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(controller, "ballLight", effect.GetComponent<Light>());
        Set(controller, "trailParticle", SkillChild(effect, "TrailParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return effect;
    }

    // The turret's beam: it flies to where the ball was thrown and plays its impact there.
    static GameObject PryckonTurretShot(string name)
    {
        GameObject shot = SkillPrefab(name, typeof(PryckonSkills.TurretPKG03ShotController));
        PryckonSkills.TurretPKG03ShotController controller = shot.GetComponent<PryckonSkills.TurretPKG03ShotController>();
        // impactEffect is the Impact child's ParticleSystem. The shot's speed of 40 is set
        // directly on the controller.
        controller.impactEffect = SkillChild(shot, "Impact", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        controller.speed = 40f;
        return shot;
    }

    static YlwaSettings YlwaSettingsAsset()
    {
        YlwaSettings s = Asset<YlwaSettings>();
        // Ylwa's attributes put agility highest at 160 and endurance lowest at 110.
        s.initSettings = HeroInit(120, 160, 150, 110);
        NorthernCurseSettings curse = s.northernCurseSettings;
        // The curse's cast and ball effect come from the helpers below. The controller and hand
        // effect are plain prefabs.
        curse.castPrefab = YlwaCurseCast();
        curse.prefabController = SkillPrefab("YlwaCurse", typeof(YlwaSkills.NorthernCurseController));
        curse.ballEffectPrefab = YlwaCurseBallEffect();
        curse.handEffectPrefab = SkillPrefab("YlwaCurseHand", typeof(ParticleSystem));
        curse.castTime = 0.5f;
        curse.duration = 5f;
        curse.stacksTB1 = 3;
        UllersIceClusterSettings cluster = s.ullersIceClusterSettings;
        cluster.prefabController = YlwaIceCluster();
        cluster.castTime = 0.5f;
        cluster.duration = 5f;
        cluster.rate = 0.5f;
        cluster.silenceChanceTB1 = 0.3f;
        cluster.silenceDurationTB1 = 1f;
        cluster.stunTimeTB2 = 1f;
        cluster.countToStunTB2 = 3;
        NifleimsWaveSettings wave = s.nifleimsWaveSettings;
        wave.castPrefab = YlwaWaveCast();
        wave.controllerPrefab = SkillPrefab("YlwaWave", typeof(YlwaSkills.NiflheimsWaveController));
        // The wave controller's Storm particles are a child of its own prefab, handed over through
        // Set.
        Set(wave.controllerPrefab.GetComponent<YlwaSkills.NiflheimsWaveController>(), "stormParticles", SkillChild(wave.controllerPrefab, "Storm", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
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
        // One chained assignment turns stealing on for all four attributes.
        swipe.stealStrength = swipe.stealAgility = swipe.stealIntellect = swipe.stealEndurance = true;
        // All four attributes are given the same Vector2, (5, 15), in one chained assignment.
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
        // The settings member is named iceArrowSettting. It takes the arrow from YlwaIceArrow and
        // a speed of 12.
        s.iceArrowSettting.arrowPrefab = YlwaIceArrow();
        s.iceArrowSettting.arrowSpeed = 12f;
        return s;
    }

    // Northern Curse's cast: its explosion particles and light.
    static GameObject YlwaCurseCast()
    {
        GameObject cast = SkillPrefab("YlwaCurseCast", typeof(NorthernCurseCast));
        NorthernCurseCast curse = cast.GetComponent<NorthernCurseCast>();
        Set(curse, "explosionParticles", SkillChild(cast, "Explosion", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(curse, "explosionLight", SkillChild(cast, "Light", typeof(Light)));
        return cast;
    }

    // Northern Curse's look on a launched ball: its particle, light and trail.
    static GameObject YlwaCurseBallEffect()
    {
        // ballParticle and ballLight are the root's own components; only the trail is a child.
        GameObject effect = SkillPrefab("YlwaCurseBallEffect", typeof(ParticleSystem), typeof(Light), typeof(YlwaSkills.NorthernCurseBallEffectController));
        YlwaSkills.NorthernCurseBallEffectController controller = effect.GetComponent<YlwaSkills.NorthernCurseBallEffectController>();
        controller.ballParticle = effect.GetComponent<ParticleSystem>();
        controller.ballLight = effect.GetComponent<Light>();
        controller.trailParticle = SkillChild(effect, "Trail", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        return effect;
    }

    // Uller's Ice Cluster: the turning root with its two cores and prediction marks.
    static GameObject YlwaIceCluster()
    {
        GameObject cluster = SkillPrefab("YlwaIceCluster", typeof(YlwaSkills.UllersIceClusterController));
        YlwaSkills.UllersIceClusterController controller = cluster.GetComponent<YlwaSkills.UllersIceClusterController>();
        // The cores and prediction marks are children of Rotation, so the RotateAround on that
        // object moves all four together.
        GameObject rotation = SkillChild(cluster, "Rotation", typeof(RotateAround));
        controller.visualRotationRoot = rotation.GetComponent<RotateAround>();
        controller.core1Visual = SkillChild(rotation, "Core1", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        controller.core2Visual = SkillChild(rotation, "Core2", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        controller.prediction1Visual = SkillChild(rotation, "Prediction1");
        controller.prediction2Visual = SkillChild(rotation, "Prediction2");
        return cluster;
    }

    // Niflheim's Wave's wolf (off until summoned): its mesh, whose material fades, animator and
    // summon particles.
    static GameObject YlwaWaveCast()
    {
        GameObject cast = SkillPrefab("YlwaWaveCast", typeof(NiflheimsWaveCast));
        NiflheimsWaveCast wave = cast.GetComponent<NiflheimsWaveCast>();
        GameObject wolf = SkillChild(cast, "Wolf", typeof(Animator));
        wolf.SetActive(false);
        Set(wave, "wolf", wolf);
        Set(wave, "wolfMaterial", Blank<SkinnedMeshRenderer>(wolf));
        Set(wave, "anim", wolf.GetComponent<Animator>());
        // The Invoke particles are a child of the cast, not of the wolf. They stay active while
        // the inactive wolf and its children stay off.
        Set(wave, "wolfInvokeParticles", SkillChild(cast, "Invoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return cast;
    }

    // The ice arrow: its rigidbody and capsule (off: the prediction carries the hits), mesh, trail
    // and explosion; a hit destroys it.
    static GameObject YlwaIceArrow()
    {
        GameObject arrow = SkillPrefab("YlwaIceArrow", typeof(Rigidbody), typeof(CapsuleCollider), typeof(YlwaSkills.IceArrowController));
        arrow.layer = LayerMask.NameToLayer("Skill");
        arrow.GetComponent<Rigidbody>().useGravity = false;
        CapsuleCollider capsule = arrow.GetComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        capsule.enabled = false;
        capsule.radius = 0.3f;
        capsule.height = 1.2f;
        // A direction of 0 lays the capsule along local X. With height 1.2 and radius 0.3, it
        // spans x -0.6 to 0.6 and 0.3 either side in y and z.
        capsule.direction = 0;
        YlwaSkills.IceArrowController controller = arrow.GetComponent<YlwaSkills.IceArrowController>();
        controller.skillNatureParameters.destructible = true;
        Set(controller, "capsuleCollider", capsule);
        // normalColor is (0.6, 0.85, 1) and specialColor the deeper (0.2, 0.4, 1), both opaque.
        Set(controller, "normalColor", new Color(0.6f, 0.85f, 1f, 1f));
        Set(controller, "specialColor", new Color(0.2f, 0.4f, 1f, 1f));
        MeshRenderer mesh = Blank<MeshRenderer>(SkillChild(arrow, "Mesh"));
        // The arrow's mesh renderer starts disabled.
        mesh.enabled = false;
        Set(controller, "mesh", mesh);
        Set(controller, "trailParticle", SkillChild(arrow, "Trail", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Set(controller, "explosionParticle", SkillChild(arrow, "Explosion", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return arrow;
    }

    static ZythrallSettings ZythrallSettingsAsset()
    {
        ZythrallSettings s = Asset<ZythrallSettings>();
        // Zythrall's attributes put endurance highest at 170 and agility lowest at 110.
        s.initSettings = HeroInit(140, 110, 140, 170);
        ZyhonEnhancersSettings enhancers = s.zyhonEnhancerSettings;
        enhancers.controllerPrefab = ZythrallEnhancers();
        enhancers.shieldImpactPrefab = SkillPrefab("ZythrallEnhancersImpact");
        enhancers.timeEffect = 0.5f;
        enhancers.damageIncrementCoef = 0.2f;
        enhancers.duration = 6f;
        // The enhancers use offsets of 1.5 in both x and z, and the slaves below 1 in both.
        enhancers.xOffset = 1.5f;
        enhancers.zOffset = 1.5f;
        enhancers.lifeStealCoef = 0.1f;
        GravitationalPylonSettings pylon = s.gravitationalPylonSettings;
        pylon.prefaController = ZythrallPylon();
        pylon.atractionForce = 5f;
        pylon.duration = 5f;
        pylon.atractionIncrease = 0.5f;
        pylon.stunTime = 1f;
        MadnessCoreSettings core = s.madnessCoreSettings;
        core.controllerPrefab = SkillPrefab("ZythrallMadnessCore");
        core.ballEffect = ZythrallMadnessBallEffect();
        core.summonEffect = ZythrallMadnessSummon();
        // The ball destroy effect's particleEffect is the ParticleSystem on its own object, passed
        // through Set.
        core.ballDestroyEffect = SkillPrefab("ZythrallMadnessBallDestroy", typeof(ParticleSystem), typeof(MadnessCoreBallDestroyEffect));
        Set(core.ballDestroyEffect.GetComponent<MadnessCoreBallDestroyEffect>(), "particleEffect", core.ballDestroyEffect.GetComponent<ParticleSystem>());
        core.launchsNumber = 3;
        core.castTime = 0.6f;
        core.rateTime = 0.4f;
        core.madnessCoreDamageReduction = 0.3f;
        core.addedCriticalProbability = 0.2f;
        MechanicalSlavesSettings slaves = s.mechanicalSlavesSettings;
        slaves.controllerPrefab = ZythrallSlave();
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
        // The runic protection, goal shield, shield heal and glow heal are four separate prefabs.
        // Only the goal shield carries an Animator.
        special.prefabController = SkillPrefab("ZythrallRunicProtection", typeof(ZythrallSkills.RunicProtectionController));
        special.shieldPrefabs = SkillPrefab("ZythrallGoalShield", typeof(Animator));
        special.shieldValue = 20f;
        special.shieldHealTalentPrefab = SkillPrefab("ZythrallShieldHeal");
        special.glowHealTalentPrefab = SkillPrefab("ZythrallGlowHeal");
        special.HealthFrequency = 5f;
        special.HealthAmmount = 2f;
        return s;
    }

    // Zyhon Enhancers: two towers, each with its trigger, mesh (its material fades) and the lights
    // of its states (Working, SemiDestroyed, Destroyed, Shield), and the goal's shield with its
    // trigger and mesh.
    static GameObject ZythrallEnhancers()
    {
        GameObject enhancers = SkillPrefab("ZythrallEnhancers", typeof(ZythrallSKills.ZyhonEnhancersController));
        ZythrallSKills.ZyhonEnhancersController controller = enhancers.GetComponent<ZythrallSKills.ZyhonEnhancersController>();
        // The tower array has two slots, filled by the loop as Tower0 and Tower1 in index order.
        controller.zyhonEnhancersTowers = new ZythrallSKills.ZyhonEnhancersTower[2];
        for (int i = 0; i < controller.zyhonEnhancersTowers.Length; i++)
        {
            // Each tower object carries its capsule and tower component, on the Skill layer.
            GameObject go = SkillChild(enhancers, "Tower" + i, typeof(CapsuleCollider), typeof(ZythrallSKills.ZyhonEnhancersTower));
            go.layer = LayerMask.NameToLayer("Skill");
            ZythrallSKills.ZyhonEnhancersTower tower = go.GetComponent<ZythrallSKills.ZyhonEnhancersTower>();
            tower.towerCollider = go.GetComponent<CapsuleCollider>();
            tower.towerCollider.isTrigger = true;
            ((CapsuleCollider)tower.towerCollider).center = new Vector3(0f, 1f, 0f);
            // enhancerMesh is an array with a single renderer from the tower's Mesh child.
            tower.enhancerMesh = new[] { Blank<MeshRenderer>(SkillChild(go, "Mesh")) };
            // Array.ConvertAll keeps the names' order. stateLights[0] is the Working light, [1]
            // SemiDestroyed, [2] Destroyed and [3] Shield, each a ParticleSystem child named with
            // "Light" appended.
            tower.stateLights = Array.ConvertAll(new[] { "Working", "SemiDestroyed", "Destroyed", "Shield" }, n => SkillChild(go, n + "Light", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            controller.zyhonEnhancersTowers[i] = tower;
        }
        GameObject shield = SkillChild(enhancers, "Shield", typeof(BoxCollider), typeof(ZythrallSKills.ZyhonEnhancersShield));
        controller.zyhonEnhancersShield = shield.GetComponent<ZythrallSKills.ZyhonEnhancersShield>();
        controller.zyhonEnhancersShield.boxCollider = shield.GetComponent<BoxCollider>();
        controller.zyhonEnhancersShield.boxCollider.isTrigger = true;
        // The box's center is left at its default (0, 0, 0). It therefore covers z -7 to 7, y -1
        // to 1 and x -0.5 to 0.5: long and thin along z.
        controller.zyhonEnhancersShield.boxCollider.size = new Vector3(1f, 2f, 14f);
        // shieldEffect is the transform of the Effect child that Blank gives a MeshRenderer.
        controller.zyhonEnhancersShield.shieldEffect = Blank<MeshRenderer>(SkillChild(shield, "Effect")).transform;
        return enhancers;
    }

    // Gravitational Pylon: its animator, the normal and talent pull and destruction particles, the
    // two magnets and the talent's stun sphere (off: it only gives the size).
    static GameObject ZythrallPylon()
    {
        GameObject go = SkillPrefab("ZythrallPylon", typeof(Animator), typeof(ZythrallSKills.GravitationalPylonController));
        ZythrallSKills.GravitationalPylonController pylon = go.GetComponent<ZythrallSKills.GravitationalPylonController>();
        pylon.anim = go.GetComponent<Animator>();
        // impactTime is 1. The pylon's animator is the root's own component.
        pylon.impactTime = 1f;
        pylon.normalDestruction = SkillChild(go, "NormalDestruction", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pylon.specialDestruction = SkillChild(go, "SpecialDestruction", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pylon.normalImanEffect = SkillChild(go, "NormalIman", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pylon.talentImanEffect = SkillChild(go, "TalentIman", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pylon.outerIman = SkillChild(go, "OuterIman");
        pylon.innerIman = SkillChild(go, "InnerIman");
        // The talent stun sphere is a child of the pylon, with radius 3.
        pylon.talentStunCollider = SkillChild(go, "TalentStun", typeof(SphereCollider)).GetComponent<SphereCollider>();
        pylon.talentStunCollider.radius = 3f;
        return go;
    }

    // Madness Core's look on a ball: the turning aura, light and distortion.
    static GameObject ZythrallMadnessBallEffect()
    {
        // The rotator, light and effect sit on the root, while the aura and distortion are
        // particle children.
        GameObject go = SkillPrefab("ZythrallMadnessBallEffect", typeof(ObjectRotator), typeof(Light), typeof(MadnessCoreBallEffect));
        MadnessCoreBallEffect effect = go.GetComponent<MadnessCoreBallEffect>();
        effect.rotator = go.GetComponent<ObjectRotator>();
        effect.lightMadnessCore = go.GetComponent<Light>();
        effect.aura = SkillChild(go, "Aura", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        effect.distortion = SkillChild(go, "Distortion", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        return go;
    }

    // Madness Core's summon: the cast and channeling particles, the light and the mesh that fade.
    static GameObject ZythrallMadnessSummon()
    {
        GameObject go = SkillPrefab("ZythrallMadnessSummon", typeof(MadnessCoreCast));
        MadnessCoreCast cast = go.GetComponent<MadnessCoreCast>();
        cast.castParticle = SkillChild(go, "Cast", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        cast.channelingParticle = SkillChild(go, "Channeling", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // The Light child also carries FadeInOutLight, and the cast keeps that component rather
        // than the Light.
        cast.fadeInLight = SkillChild(go, "Light", typeof(Light), typeof(FadeInOutLight)).GetComponent<FadeInOutLight>();
        GameObject mesh = SkillChild(go, "Mesh");
        // The material on the renderer that Blank gives the mesh has _TintColor set to white. The
        // fade component is added after that.
        Blank<MeshRenderer>(mesh).sharedMaterial.SetColor("_TintColor", Color.white);
        // fadeInShaders is a one-element array holding the FadeInOutShaderColor on the same Mesh
        // child.
        cast.fadeInShaders = new[] { mesh.AddComponent<FadeInOutShaderColor>() };
        return go;
    }

    // Mechanical Slaves' construct: its own pool for the hammer and explosion, the animator, the
    // hammer's and explosion's places and the meshes whose material fades.
    static GameObject ZythrallSlave()
    {
        GameObject go = SkillPrefab("ZythrallSlave", typeof(Animator), typeof(ZythrallSKills.MechanicalSlaveController));
        ZythrallSKills.MechanicalSlaveController slave = go.GetComponent<ZythrallSKills.MechanicalSlaveController>();
        // Each construct carries its own SpawnPool child, separate from the turret's pool.
        slave.mechanicalSlavesPool = SkillChild(go, "Pool", typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>();
        slave.anim = go.GetComponent<Animator>();
        slave.hammerReference = SkillChild(go, "HammerReference").transform;
        slave.explosionReference = SkillChild(go, "ExplosionReference").transform;
        slave.meshes = new[] { Blank<MeshRenderer>(SkillChild(go, "Mesh")) };
        return go;
    }

    static DarceySettings DarceySettingsAsset()
    {
        DarceySettings s = Asset<DarceySettings>();
        // Darcey's attributes are 140 except endurance, at 120.
        s.initSettings = HeroInit(140, 140, 140, 120);
        VampiricStrikesSettings strikes = s.VampiricStrikesSettings;
        strikes.vampiricStrikesController = SkillPrefab("DarceyStrikes", typeof(DarceySkills.VampiricStrikesController)).transform;
        strikes.wingsPrefab = DarceyWings().transform;
        strikes.ballEffectPrefab = SkillPrefab("DarceyStrikesBallEffect", typeof(VampiricStrikesBallEffect));
        // The local named arrow holds the ball effect component. Its Arrow child and the Trail
        // particles are made under that effect's prefab.
        VampiricStrikesBallEffect arrow = strikes.ballEffectPrefab.GetComponent<VampiricStrikesBallEffect>();
        Set(arrow, "arrow", SkillChild(strikes.ballEffectPrefab, "Arrow"));
        // size is Vector3.one, and the trail is disabled after a trailDisabletime of 1.
        Set(arrow, "size", Vector3.one);
        arrow.trailParticle = SkillChild(strikes.ballEffectPrefab, "Trail", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        arrow.trailDisabletime = 1f;
        strikes.castTime = 0.5f;
        strikes.numberOfStrikes = 3;
        strikes.lifeStealCoef = 0.2f;
        strikes.extraShots = 2;
        strikes.lifeStealIncrement = 0.1f;
        DevourSettings devour = s.DevourSettings;
        // The bat from DarceyBat becomes devourPrefab, and the cast, destroy, drain and gain
        // effects are empty prefabs. Only transforms are stored.
        devour.devourPrefab = DarceyBat().transform;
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
        // Spade and Mesh are children of the sacrifice cast's own object, and each is handed to
        // SacrificeCast by name.
        Set(sacrifice.sacrificeCastPrefab.GetComponent<DarceySkills.SacrificeCast>(), "spade", SkillChild(sacrifice.sacrificeCastPrefab.gameObject, "Spade"));
        Set(sacrifice.sacrificeCastPrefab.GetComponent<DarceySkills.SacrificeCast>(), "objectMesh", SkillChild(sacrifice.sacrificeCastPrefab.gameObject, "Mesh"));
        sacrifice.vitalitySacrificed = 5f;
        sacrifice.lifeStealCoef = 0.2f;
        sacrifice.sacrificeReduction = 0.3f;
        sacrifice.lifeStealIncrement = 0.1f;
        SeductionSettings seduction = s.SeductionSettings;
        seduction.castPrefab = SkillPrefab("DarceySeductionCast").transform;
        // The member is named controllertPrefab and holds the transform of a prefab with
        // SeductionController.
        seduction.controllertPrefab = SkillPrefab("DarceySeduction", typeof(SeductionController)).transform;
        seduction.castTime = 0.5f;
        seduction.duration = 3f;
        seduction.damageModificatorCoef = 0.2f;
        seduction.speedModificatorCoef = 0.2f;
        seduction.slowModificatorCoef = 0.3f;
        DarceySpecialTalentSettings special = s.DarceySpecialTalentSettings;
        // Stamina and energy each get a range from 0.5 to 1.5, and the critical chance a range
        // from 0.05 to 0.3. lifeToStartCriticalModification is 50.
        special.minStaminaPercentage = 0.5f;
        special.maxStaminaPercentage = 1.5f;
        special.minEnergyPercentage = 0.5f;
        special.maxEnergyPercentage = 1.5f;
        special.lifeToStartCriticalModification = 50f;
        special.minCriticalPercentage = 0.05f;
        special.maxCriticalPercentage = 0.3f;
        return s;
    }

    // Vampiric Strikes' wings: the two wing meshes (each with its cut-off and tinted materials),
    // their animator, particles and light.
    static GameObject DarceyWings()
    {
        // The Animator, ParticleSystem, Light and cast all sit on the wings' root, so anim,
        // particle and light below are the root's own components.
        GameObject wings = SkillPrefab("DarceyWings", typeof(Animator), typeof(ParticleSystem), typeof(Light), typeof(DarceySkills.VampiricStrikesCast));
        DarceySkills.VampiricStrikesCast cast = wings.GetComponent<DarceySkills.VampiricStrikesCast>();
        cast.anim = wings.GetComponent<Animator>();
        cast.particle = wings.GetComponent<ParticleSystem>();
        cast.light = wings.GetComponent<Light>();
        // The array has two slots: index 0 becomes WingLeft and index 1 WingRight.
        cast.wingsMesh = new SkinnedMeshRenderer[2];
        for (int i = 0; i < cast.wingsMesh.Length; i++)
        {
            cast.wingsMesh[i] = SkillChild(wings, i == 0 ? "WingLeft" : "WingRight", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            // Each wing gets two new Blank materials of its own, so no material is shared between
            // the wings.
            cast.wingsMesh[i].materials = new[] { new Material(Shader.Find("Blank")), new Material(Shader.Find("Blank")) };
        }
        return wings;
    }

    // Devour's bat: its rigidbody and sphere (off: the prediction carries the hits), the bat and
    // its trails, tinted going out and coming back; it breaks on what it meets.
    static GameObject DarceyBat()
    {
        // The bat's Rigidbody, SphereCollider and DevourController are on its root, like the other
        // projectiles in this file.
        GameObject bat = SkillPrefab("DarceyBat", typeof(Rigidbody), typeof(SphereCollider), typeof(DevourController));
        bat.layer = LayerMask.NameToLayer("Skill");
        bat.GetComponent<Rigidbody>().useGravity = false;
        SphereCollider sphere = bat.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.enabled = false;
        DevourController controller = bat.GetComponent<DevourController>();
        controller.skillNatureParameters.destructible = true;
        Set(controller, "sphereCollider", sphere);
        // attackingColor is a red (1, 0.1, 0.1) and comebackColor a green (0.1, 1, 0.3), both
        // opaque.
        Set(controller, "attackingColor", new Color(1f, 0.1f, 0.1f, 1f));
        Set(controller, "comebackColor", new Color(0.1f, 1f, 0.3f, 1f));
        GameObject model = SkillChild(bat, "Bat");
        Set(controller, "darceyBat", model);
        // The trail is a child of the Bat model, not of the root, and gets its own new Blank
        // material.
        TrailRenderer trail = SkillChild(model, "Trail", typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        trail.sharedMaterial = new Material(Shader.Find("Blank"));
        // trails is an array holding this single TrailRenderer.
        Set(controller, "trails", new[] { trail });
        return bat;
    }
}

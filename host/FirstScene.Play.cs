// The GameSettings values play reads: the heroes' movement, throws, recoil, stamina and energy; the
// ball's streaks, parables, clearances and curves with its prefabs; the match's goals, serves and
// possession; the rounds, the end of game and the score; the computer's difficulty. Art is a
// blank placeholder.
using PathologicalGames;
using UnityEngine;

using static SceneFile;

static partial class FirstScene
{
    /// <summary>
    /// Fills the play half of the GameSettings asset, which AddResources calls after
    /// SetMenuSettings and before it registers the asset as a resource. It also sets the engine's
    /// global layer collision matrix, so that part does not depend on the asset at all.
    /// </summary>
    static partial void SetPlaySettings(GameSettings gameSettings)
    {
        // Layer numbers looked up by name. They serve twice: as indices for the collision matrix,
        // and as bits (1 << layer) for the masks further down.
        int player = LayerMask.NameToLayer("Player"), body = LayerMask.NameToLayer("PlayerBody");
        int ball = LayerMask.NameToLayer("Ball"), skill = LayerMask.NameToLayer("Skill");
        int goal = LayerMask.NameToLayer("Goal"), wall = LayerMask.NameToLayer("Wall");
        // One effect object that every impact, floor and trail slot of the hero and the ball
        // shares.
        GameObject effect = PlayEffect();
        // The project's layer matrix: the capture zones (on "Ignore Raycast") meet only the heroes'
        // bodies, the middle wall only the heroes, the pointer's plane nothing; every other pair meets.
        int zones = LayerMask.NameToLayer("Ignore Raycast"), midWall = LayerMask.NameToLayer("MidWall");
        int mouse = LayerMask.NameToLayer("MouseReference");
        // Each call sets a pair both ways. Where two rows meet (zones with midWall, zones with the
        // pointer's plane, midWall with it), both calls ask to ignore, so their order does not
        // matter. For example, (zones, PlayerBody) ends not ignored, while (zones, Ball) ends
        // ignored.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics.IgnoreLayerCollision(zones, layer, layer != body);
            Physics.IgnoreLayerCollision(midWall, layer, layer != player);
            Physics.IgnoreLayerCollision(mouse, layer, true);
        }

        HeroCharacter.Settings hero = gameSettings.HeroSettings;
        hero.normalLaunchHeight = 1f;
        hero.parabolicLaunchHeight = 1.5f;
        hero.maxLaunchAngle = 60f;
        hero.maxEffectOpenAngle = 30f;
        hero.angleToPerpendicular = 10f;
        hero.ratioConversionLaunchAngle = 1.5f;
        hero.normalLaunchAnimationDuration = 0.3f;
        hero.criticLaunchAnimationDuration = 0.4f;
        hero.minBaseAnimationTime = 0.15f;
        hero.releaseBallSpeed = 8f;
        hero.releaseBallDamage = 2f;
        hero.heightHandsColliderMultiplier = 1.2f;
        hero.radiusHandsColliderMultiplier = 1.2f;
        hero.blockDuration = 0.3f;
        hero.blockCooldown = 1f;
        hero.dashSpeed = 25f;
        hero.dashDistance = 3f;
        hero.dashMinSpeed = 15f;
        hero.dashMaxSpeed = 40f;
        hero.dashPrefab = EngineLoop.CreatePrefab("DashEffect");
        // The hero weighs 1 (the recoil prediction counts on it) and the force acts for one 0.02 s
        // step: 300 lifts it at 6 m/s, about 1.8 m high.
        hero.jumpForce = 300f;
        hero.blessingsNumber = 1;
        hero.blessingCooldown = 20f;
        hero.blessingRecharge = 50f;
        // Attributes run from 50 to 300. The base and coef pairs below are the values set for each
        // stat.
        hero.minAttribute = 50;
        hero.maxAttribute = 300;
        hero.passSpeed = 15f;
        hero.passParabolicSpeed = 12f;
        hero.passDamage = 1f;
        hero.normalSpeedBase1vs1 = 14f;
        hero.normalSpeedBase2vs2 = 16f;
        hero.normalSpeedCoef1vs1 = 6f;
        hero.normalSpeedCoef2vs2 = 6f;
        hero.normalDamageBase = 5f;
        hero.normalDamageCoef = 3f;
        hero.effectDamageBase = 4f;
        hero.effectDamageCoef = 3f;
        // A chained assignment gives the 1vs1 and 2vs2 fields one shared value. Only the plain
        // normal speeds differ by mode: base 14 against 16.
        hero.effectOpenSpeedBase1vs1 = hero.effectOpenSpeedBase2vs2 = 13f;
        hero.effectOpenSpeedCoef1vs1 = hero.effectOpenSpeedCoef2vs2 = 5f;
        hero.effectClosedSpeedBase1vs1 = hero.effectClosedSpeedBase2vs2 = 12f;
        hero.effectClosedSpeedCoef1vs1 = hero.effectClosedSpeedCoef2vs2 = 5f;
        hero.parabolicSpeedBase1vs1 = hero.parabolicSpeedBase2vs2 = 10f;
        hero.parabolicSpeedCoef1vs1 = hero.parabolicSpeedCoef2vs2 = 3f;
        hero.parabolicDamageBase = 4f;
        hero.ParabolicDamageCoef = 3f;
        hero.movementSpeedBase = 8f;
        hero.movementSpeedCoef = 6f;
        hero.movementMinSpeed = 2f;
        hero.movementMaxSpeed = 12f;
        hero.speedRotationCoef = 1000f;
        hero.criticCoef = 0.1f;
        hero.maxEnergy = 100f;
        hero.energyRecoveryBase = 4f;
        hero.energyRecoveryCoef = 4f;
        hero.energyRecoveryReceptionCoef1vs1 = hero.energyRecoveryReceptionCoef2vs2 = 0.5f;
        hero.staminaMax = 100f;
        hero.regenerationCoef = 10f;
        // The recoil of a catch is the ball's speed over (coef x endurance / 100): about 0.4 of it.
        hero.recoilCoef1vs1 = 2f;
        // By the formula above, a larger coef gives a smaller recoil. A ball at speed 20 caught
        // with endurance 100 recoils 20 / 2 = 10 in 1vs1, but 20 / 2.4 ≈ 8.3 in 2vs2.
        hero.recoilCoef2vs2 = 2.4f;
        hero.recoilReductionBlockPosition = 2f;
        hero.recoilStopCoef = 1f;
        hero.heroBallImpactFloor = effect.transform;
        hero.consumptionReception = 0.5f;
        hero.consumptionDash = 20f;
        hero.consumptionJump = 15f;
        hero.consumptionBlock = 10f;
        hero.consumptionReductionDash = hero.consumptionReductionJump = hero.consumptionReductionBlock = 5f;
        hero.heroUIHeight = 2.5f;
        // The two curse slots differ in type. This one holds the GameObject, and the particle
        // system is added to it. The root curse holds the ParticleSystem component that
        // AddComponent returns.
        hero.slowCurseParticle = EngineLoop.CreatePrefab("SlowCurse");
        hero.slowCurseParticle.AddComponent<ParticleSystem>();
        hero.rootCurseParticle = EngineLoop.CreatePrefab("RootCurse").AddComponent<ParticleSystem>();
        hero.stateDefaultTime = 1.5f;
        // Gets the layer number itself, while the three fields below get masks built from single
        // bits.
        hero.playerBodyMask = body;
        // Each named layer adds its own bit, so this mask holds exactly the player, goal and skill
        // bits and no others.
        hero.whatCollidesWithFake = (1 << player) | (1 << goal) | (1 << skill);
        hero.whatCollidesWithDestructible = (1 << ball) | (1 << body) | (1 << skill) | (1 << wall) | (1 << goal);
        hero.whatCollidesWithHardy = (1 << ball) | (1 << skill);
        // A skill's projectile prediction: the marker (child 0) and the body that carries the copy
        // of its collider, flying (without gravity) at the velocity the prediction gives it.
        GameObject prediction = EngineLoop.CreatePrefab("SkillPrediction");
        // Added before anything else is parented, so it is child 0. Passing false keeps its local
        // position at zero under the prefab, rather than keeping a world position.
        new GameObject("Marker").transform.SetParent(prediction.transform, false);
        prediction.AddComponent<Rigidbody>().useGravity = false;
        prediction.AddComponent<ColliderPrediction>();
        hero.predictionSkillPrefab = prediction;

        BallController.Settings ballSettings = gameSettings.BallSettings;
        ballSettings.colliderRadius = 0.5f;
        ballSettings.streakSpeedBonificacion = 0.05f;
        ballSettings.streakDamageBonificacion = 0.05f;
        ballSettings.maxStreakSpeed = 5;
        ballSettings.goalStreakReduction = 2;
        ballSettings.maxHeight = 3f;
        ballSettings.minDistance = 4f;
        // The bonuses grow with the combination: block 0.1, jump 0.15, dash and block 0.2, block
        // and jump 0.25, all three 0.3. Speed and damage share each value.
        ballSettings.blockSpeedBonification = ballSettings.blockDamageBonification = 0.1f;
        ballSettings.jumpSpeedBonification = ballSettings.jumpDamageBonification = 0.15f;
        ballSettings.dashBlockSpeedBonification = ballSettings.dashBlockDamageBonification = 0.2f;
        ballSettings.blockJumpSpeedBonification = ballSettings.blockJumpDamageBonification = 0.25f;
        ballSettings.dashBlockJumpSpeedBonification = ballSettings.dashBlockJumpDamageBonification = 0.3f;
        ballSettings.parableDistance = 8f;
        ballSettings.improvedParableDistance = 10f;
        ballSettings.passParableAngle = 45f;
        ballSettings.improvedParableAngle = 50f;
        ballSettings.parableAngle = 45f;
        // The clearance ranges come in min/max pairs: angle 30 to 60, distance 4 to 8, speed 8 to
        // 12.
        ballSettings.maxClearanceAngleDirection = 45f;
        ballSettings.minClearanceAngle = 30f;
        ballSettings.maxClearanceAngle = 60f;
        ballSettings.minClearanceDistance = 4f;
        ballSettings.maxClearanceDistance = 8f;
        ballSettings.minClearanceSpeed = 8f;
        ballSettings.maxClearanceSpeed = 12f;
        ballSettings.clearanceDamage = 1f;
        ballSettings.minClearanceTime = 0.5f;
        // Curves in degrees; they turn by the decreasing angle times the speed each second.
        ballSettings.effectOpenInitialAngle = 35f;
        // Traced with the rule above: at speed 10, the open curve turns 2 × 10 = 20 degrees a
        // second and the closed one 3 × 10 = 30.
        ballSettings.effectOpenDecreasingAngle = 2f;
        ballSettings.effectOpenMinAngle = 0f;
        ballSettings.effectClosedInitialAngle = 35f;
        ballSettings.effectClosedDecreasingAngle = 3f;
        ballSettings.effectClosedMaxAngle = 30f;
        ballSettings.team2Rotation = 180;
        ballSettings.effectBonification = 0.1f;
        ballSettings.goalRecoilOffset = 0.5f;
        ballSettings.damageForSize2 = 10f;
        ballSettings.damageForSize3 = 20f;
        // Unlike the hero's playerBodyMask, these are single-bit masks.
        ballSettings.goalLayer = 1 << goal;
        ballSettings.heroLayer = 1 << player;
        ballSettings.skillLayer = 1 << skill;
        ballSettings.blockGoalLayer = 1 << LayerMask.NameToLayer("BlockGoal");
        // The two ball prefabs come from the helpers at the end of the file.
        ballSettings.ballPrefab = PlayBallPrefab();
        ballSettings.ballVisualPrefab = PlayBallVisualPrefab();
        // The three impact slots share the shared effect's transform. Likewise, all five trail
        // slots share the one trail component that PlayEffect added, which GetComponent finds
        // again on the line above.
        ballSettings.ballImpactFloor = ballSettings.ballImpactHero = ballSettings.ballImpactWall = effect.transform;
        BallTrailEffectController trail = effect.GetComponent<BallTrailEffectController>();
        ballSettings.trailNoCombo = ballSettings.trailCombo1 = ballSettings.trailCombo2 = ballSettings.trailCombo3 = ballSettings.trailCombo4 = trail;

        Match.Settings match = gameSettings.MatchSettings;
        match.initialHP = 100f;
        // The match's fixed numbers: hit points, serve timing and angles (30 to 60), possession
        // time and at most 3 passes.
        match.damageMultiplicatorCenterGoal = 1.5f;
        match.serveTime = 2f;
        match.serveSpeed = 10f;
        match.serveDamage = 2f;
        match.serveDistance = 8f;
        match.serveMinAngle = 30f;
        match.serveMaxAngle = 60f;
        match.possessionTime = 5f;
        match.minPossessionCoef = 0.5f;
        match.maxPasses = 3;

        RoundsManager.RoundsSettings rounds = gameSettings.RoundsSettings;
        rounds.numberOfRounds = 2;
        rounds.fadeTime = 1f;
        rounds.finalFadeTime = 1.5f;
        rounds.selectionTalentTime = 10f;
        rounds.redTimeRemaining = 3f;
        rounds.cameraTransitionDuration = 1f;

        gameSettings.EndGameSettings.TimeBetweenPanels = 1f;
        gameSettings.EndGameSettings.TimeToShowAllRewards = 2f;
        gameSettings.EndGameSettings.MinTimeToShowStats = 2f;

        ScoreManager.Settings score = gameSettings.ScoreSettings;
        // The epic stop's thresholds are set tighter on every count than the plain stop's: 1.5
        // against 3 for distance to the wall, 25 against 15 for speed, and 15 against 8 for
        // damage. It is also worth 50 points against 20.
        score.pointsPerDamage = 10f;
        score.pointsForFirstGoal = 50f;
        score.pointsForLastGoal = 100f;
        score.pointsForAssist = 30f;
        score.pointsForStopBall = 20f;
        score.distanceToWallStopBall = 3f;
        score.ballSpeedStopBall = 15f;
        score.ballDamageStopBall = 8f;
        score.pointsForEpicStopBall = 50f;
        score.distanceToWallEpicStopBall = 1.5f;
        score.ballSpeedEpicStopBall = 25f;
        score.ballDamageEpicStopBall = 15f;
        // Combo points double at each step: 10, 20, 40.
        score.pointsForCombo1 = 10f;
        score.pointsForCombo2 = 20f;
        score.pointsForCombo3 = 40f;
        score.pointsToScore = 10f;
        score.addPointsToScore = 50f;

        // The computer's difficulty: its curves and switches keep their declared values (every
        // action and skill allowed, errors and chances by difficulty).
        gameSettings.IASettings.ControllingEntity = HeroController.EntityTypes.AIMedium;
    }

    // One blank effect for every effect slot: impact sizes, goal colours and ball trails.
    internal static GameObject PlayEffect()
    {
        GameObject effect = EngineLoop.CreatePrefab("Effect");
        // Arguments run left to right, so BallImpactSize is added first. Its particleSystemCore
        // field then points at a ParticleSystem on the same object.
        Set(effect.AddComponent<BallImpactSize>(), "particleSystemCore", effect.AddComponent<ParticleSystem>());
        effect.AddComponent<BallGoalEffectController>();
        BallTrailEffectController trail = effect.AddComponent<BallTrailEffectController>();
        // Four blank gradients fill the trail's colour list, so it is not left empty.
        Set(trail, "colorTrail", new[] { new Gradient(), new Gradient(), new Gradient(), new Gradient() });
        Set(trail, "objectRotators", effect.AddComponent<ObjectRotator>());
        return effect;
    }

    internal static GameObject PlayBallPrefab()
    {
        // The ball goes on the Ball layer with the Ball tag, so both the layer masks above and tag
        // lookups match it.
        GameObject ball = EngineLoop.CreatePrefab("Ball");
        ball.layer = LayerMask.NameToLayer("Ball");
        ball.tag = "Ball";
        // A trigger collider and a rigidbody without gravity: the ball reports contacts without
        // bouncing off them, and it falls only if code moves it.
        ball.AddComponent<SphereCollider>().isTrigger = true;
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<BallCondition>();
        // Its network part, which the skills' reflections go through.
        ball.AddComponent<PhotonView>();
        ball.AddComponent<BallNetwork>();
        // A child carrying a MeshRenderer, handed to BallController as its prediction mesh.
        // BallController is added after the other parts.
        GameObject prediction = new GameObject("Prediction");
        prediction.transform.SetParent(ball.transform, false);
        prediction.AddComponent<MeshRenderer>();
        ball.AddComponent<BallController>().meshPrediction = prediction;
        return ball;
    }

    /// <summary>
    /// Returns the BallVisual component, not its GameObject, because that is the type the ball
    /// settings' visual slot takes.
    /// </summary>
    internal static BallVisual PlayBallVisualPrefab()
    {
        GameObject ball = EngineLoop.CreatePrefab("BallVisual");
        ball.AddComponent<SphereCollider>().isTrigger = true;
        // The rigidbody is kinematic, so physics never moves the visual ball; only its transform
        // does.
        ball.AddComponent<Rigidbody>().isKinematic = true;
        BallVisual visual = ball.AddComponent<BallVisual>();
        // An empty array rather than null, so code that loops over the projectors finds none.
        visual.ballReferenceProjectors = new GameObject[0];
        // Both children are parented with false, so they sit at the ball's own position.
        visual.verticalReference = new GameObject("Vertical");
        visual.verticalReference.transform.SetParent(ball.transform, false);
        visual.ballMesh = new GameObject("Mesh");
        visual.ballMesh.transform.SetParent(ball.transform, false);
        // The SpawnPool sits on the visual ball's own object, and the signal prefabs below are
        // handed over as their transforms.
        visual.ballPool = ball.AddComponent<SpawnPool>();
        visual.parabolicSignalPrefab = EngineLoop.CreatePrefab("ParabolicSignal").transform;
        visual.clearanceSignalPrefab = EngineLoop.CreatePrefab("ClearanceSignal").transform;
        return visual;
    }
}

// The four arena scenes FlowManager.LoadGame loads (Arena1 / Arena2, 1vs1 and 2vs2), as the engine
// would load them: the match with its goals, pool and referee, the walls' prefab, the floor, the
// match's network and observer, the score board, the rounds with their cameras and talent panels,
// the HUD with its pause window, loading screen and end phase. Volcano (Arena2) adds the capture
// zones and the blocking goals. The arena-side assets (GUISettings, GoalSettings, Arena2Settings)
// are registered here. Art is a blank placeholder; the battle itself is set up by the game's
// GameStarter once the scene is loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AdvancedFPSCounter;
using PathologicalGames;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using static SceneFile;

static partial class Program
{
    // Inner faces of the walls: 1vs1 is 24 x 10, 2vs2 30 x 14.
    static readonly Vector2 Field1vs1 = new Vector2(12f, 5f);
    /// <summary>
    /// Both fields hold half sizes: x is the half length along world x and y is the half width
    /// along world z. Every builder below doubles them or offsets from them, so changing one pair
    /// here moves the walls, floor, goals, referee and zones together.
    /// </summary>
    static readonly Vector2 Field2vs2 = new Vector2(15f, 7f);

    /// <summary>
    /// Runs in a fixed order. The wall prefabs are put into the loaded GameSettings first, then the
    /// three arena assets are registered, then the four scenes are registered. Each scene is given
    /// as a lambda, so nothing of a scene exists until it is loaded, and each load builds a fresh
    /// set of objects.
    /// </summary>
    internal static partial void AddArenaScenes()
    {
        // The cast gives null if the load finds no GameSettings, and the next line then throws a
        // NullReferenceException. The loaded object is the one the match reads its collider
        // prefabs from.
        GameSettings gameSettings = (GameSettings)Resources.Load(GameSettings.gameSettingsFile, typeof(GameSettings));
        // Each size gets one wall prefab, made once here and shared by every match of that size,
        // whichever arena it is played in.
        gameSettings.MatchSettings.arenaColliders1vs1 = ArenaWalls("Arena1vs1", Field1vs1);
        gameSettings.MatchSettings.arenaColliders2vs2 = ArenaWalls("Arena2vs2", Field2vs2);

        EngineLoop.AddResource(GUISettings.guiSettingsFile, ArenaGUISettings());
        EngineLoop.AddResource(GoalSettings.goalSettingsFile, ArenaGoalSettings());
        EngineLoop.AddResource(Arena2Settings.arena2SettingsFile, ArenaVolcanoSettings());

        // The scene name picks the pair of arguments: Arena1 is not volcano and Arena2 is volcano,
        // and the 2vs2 names take the larger field.
        EngineLoop.AddScene("Arena1", () => BuildArena(false, Field1vs1));
        EngineLoop.AddScene("Arena1 2vs2", () => BuildArena(false, Field2vs2));
        EngineLoop.AddScene("Arena2", () => BuildArena(true, Field1vs1));
        EngineLoop.AddScene("Arena2 2vs2", () => BuildArena(true, Field2vs2));
    }

    // ------------------------------------------------------------------ assets

    // The walls' prefab: boxes named as HeroMovement's collisions tell them apart.
    static ArenaCollidersInitialize ArenaWalls(string name, Vector2 field)
    {
        // Each wall is one unit thick and sits half a unit outside the field's edge, so its inner
        // face lies exactly on the edge. For 1vs1, WallUp is centred at z 5.5 and spans 5 to 6, 26
        // long (x -13 to 13). That is long enough to cover the side walls' outer faces, so the
        // corners are closed.
        GameObject arena = EngineLoop.CreatePrefab(name);
        Wall(arena, "WallUp", new Vector3(0, 0, field.y + 0.5f), new Vector3(2 * field.x + 2, 4, 1));
        Wall(arena, "WallDown", new Vector3(0, 0, -field.y - 0.5f), new Vector3(2 * field.x + 2, 4, 1));
        // The side walls span 2 * field.y + 2 along z. For 1vs1 that is 12 (z -6 to 6), so they
        // overlap the ends of the top and bottom walls. With a centre at x ±12.5 they fill 12 to
        // 13.
        Wall(arena, "WallLeft", new Vector3(-field.x - 0.5f, 0, 0), new Vector3(1, 4, 2 * field.y + 2));
        Wall(arena, "WallRight", new Vector3(field.x + 0.5f, 0, 0), new Vector3(1, 4, 2 * field.y + 2));
        // The middle line: only the heroes meet it (the layer matrix), so each keeps to its half.
        Wall(arena, "MidWall", Vector3.zero, new Vector3(0.2f, 4, 2 * field.y)).layer = LayerMask.NameToLayer("MidWall");
        // GameSettings keeps this component, not the GameObject. Its GameObject is the prefab root
        // that carries the five walls as children.
        return arena.AddComponent<ArenaCollidersInitialize>();
    }

    /// <summary>
    /// SetParent with false keeps local values, so the position set after it is relative to the
    /// prefab root. The box is 4 high around y 0, so it reaches from -2 to 2.
    /// </summary>
    static GameObject Wall(GameObject arena, string name, Vector3 center, Vector3 size)
    {
        GameObject wall = new GameObject(name);
        wall.transform.SetParent(arena.transform, false);
        wall.layer = LayerMask.NameToLayer("Wall");
        wall.transform.localPosition = center;
        wall.AddComponent<BoxCollider>().size = size;
        return wall;
    }

    // A blank particle effect prefab.
    static GameObject Effect(string name)
    {
        // Only the ParticleSystem is added. Callers that need the typed reference read it back
        // with GetComponent.
        GameObject effect = EngineLoop.CreatePrefab(name);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    /// <summary>
    /// Fills one GUISettings with the countdown effects, the heal and damage effects, the shake and
    /// glow timings, the two goal info prefabs and the winner title effect. Every effect is a
    /// separate blank prefab.
    /// </summary>
    static GUISettings ArenaGUISettings()
    {
        GUISettings settings = Asset<GUISettings>();
        settings.countDown3Prefab = Effect("CountDown3").GetComponent<ParticleSystem>();
        settings.countDown2Prefab = Effect("CountDown2").GetComponent<ParticleSystem>();
        settings.countDown1Prefab = Effect("CountDown1").GetComponent<ParticleSystem>();
        settings.countDownRedemptionPrefab = Effect("CountDownRedemption").GetComponent<ParticleSystem>();
        // Two units above the field's centre, so it sits between the floor at y 0 and the camera
        // at y 20.
        settings.countDownPosition = new Vector3(0, 2, 0);
        settings.GUIHeal = Effect("GUIHeal");
        settings.GUIDamage = Effect("GUIDamage");
        settings.shakeDuration = 0.3f;
        settings.shakeStrength = 5f;
        settings.shakeVibration = 10;
        settings.shakeRandom = 90f;
        // Only x and y are scaled, by 10 percent, and z stays at 1.
        settings.healScale = new Vector3(1.1f, 1.1f, 1f);
        settings.healScaleDuration = 0.2f;
        settings.glowDuration = 0.3f;
        settings.goalInfoLeftPrefab = GoalInfo("GoalInfoLeft");
        settings.goalInfoRightPrefab = GoalInfo("GoalInfoRight");
        settings.winnerTitleEffect = Effect("WinnerTitleEffect");
        return settings;
    }

    // The damage/heal number over a goal; its root text is the shadow.
    static GameObject GoalInfo(string name)
    {
        // The RectTransform is added before the TextMeshProUGUI, so the prefab is a UI element
        // before the text component lands on it. The five children found below carry the parts
        // GoalInfoController is given.
        GameObject info = EngineLoop.CreatePrefab(name);
        info.AddComponent<RectTransform>();
        info.AddComponent<TextMeshProUGUI>();
        info.AddComponent<Animation>();
        GoalInfoController controller = info.AddComponent<GoalInfoController>();
        // The controller's field names go in as strings, including "imageLigthing" as written.
        // Renaming a field in GoalInfoController is therefore not caught by the compiler.
        Set(controller, "imageLigthing", Component<Image>(SceneFile.Child("Lighting", info)));
        Set(controller, "imageCritical", Component<Image>(SceneFile.Child("Critical", info)));
        Set(controller, "signShadow", Component<TextMeshProUGUI>(SceneFile.Child("SignShadow", info)));
        Set(controller, "sign", Component<TextMeshProUGUI>(SceneFile.Child("Sign", info)));
        Set(controller, "info", Component<TextMeshProUGUI>(SceneFile.Child("Info", info)));
        return info;
    }

    /// <summary>
    /// Holds two hit effect prefabs, a win effect and the camera shake values. The maximum strength
    /// of 1 is ten times the base strength of 0.1.
    /// </summary>
    static GoalSettings ArenaGoalSettings()
    {
        GoalSettings settings = Asset<GoalSettings>();
        // GoalHitEffect is called twice, so the normal hit and the critical hit are separate
        // prefabs with their own components.
        settings.goalCollisionParticles = GoalHitEffect("GoalCollisionParticles");
        settings.goalCriticalHit = GoalHitEffect("GoalCriticalHit");
        GameObject win = Effect("GoalWinEffect");
        win.AddComponent<GoalWinEffectController>();
        settings.goalWinEffect = win;
        settings.cameraShakeDuration = 0.3f;
        settings.cameraShakeStrength = 0.1f;
        settings.maxCameraShakeStrength = 1f;
        settings.cameraShakeVibrato = 10;
        settings.cameraShakeRandomness = 90f;
        settings.cameraShakeFadeOut = true;
        return settings;
    }

    /// <summary>
    /// BallImpactSize is given the same ParticleSystem that Effect put on the prefab.
    /// BallGoalEffectController is added after it on the same object.
    /// </summary>
    static GameObject GoalHitEffect(string name)
    {
        GameObject effect = Effect(name);
        Set(effect.AddComponent<BallImpactSize>(), "particleSystemCore", effect.GetComponent<ParticleSystem>());
        effect.AddComponent<BallGoalEffectController>();
        return effect;
    }

    /// <summary>
    /// Fills Arena2Settings with three pairs of zone effects (active, capturing and captured, each
    /// as full and half), the zone and event timings, the rain object and its mark, the floor
    /// object and the capture HUD prefabs. All numbers are plain values for the game's own code to
    /// read.
    /// </summary>
    static Arena2Settings ArenaVolcanoSettings()
    {
        Arena2Settings settings = Asset<Arena2Settings>();
        settings.zoneEffectActiveFull = Effect("ZoneActiveFull");
        settings.zoneEffectActiveHalf = Effect("ZoneActiveHalf");
        settings.zoneEffectCapturingFull = Effect("ZoneCapturingFull");
        settings.zoneEffectCapturingHalf = Effect("ZoneCapturingHalf");
        settings.zoneEffectCapturedFull = Effect("ZoneCapturedFull");
        settings.zoneEffectCapturedHalf = Effect("ZoneCapturedHalf");
        settings.pointsForCapture = 100f;
        settings.speedPoints = 20f;
        settings.zonesDuration = 15f;
        settings.timeToReactivate = 20f;
        settings.eventDuration = 8f;
        // The rain object and its mark are bare prefabs with no components added here.
        settings.rainObject = EngineLoop.CreatePrefab("RainObject");
        settings.rainObjectMark = EngineLoop.CreatePrefab("RainObjectMark");
        settings.rainObjectdistanceToCaptureZones = 3f;
        settings.rainObjectHeight = 10f;
        settings.rainObjectfallVelocity = 15f;
        GameObject floor = EngineLoop.CreatePrefab("FloorObject");
        // The meteor's slowing zone meets only the heroes' bodies, as the capture zones do.
        floor.layer = LayerMask.NameToLayer("Ignore Raycast");
        // A trigger, so heroes pass through it and are not stopped by it.
        floor.AddComponent<SphereCollider>().isTrigger = true;
        FloorObject floorObject = floor.AddComponent<FloorObject>();
        // The FloorObject, its explosion ParticleSystem and its MeshCollider all live on the same
        // prefab root. The visual is a separate child, so it can be shown or hidden without
        // touching them.
        floorObject.explosion = floor.AddComponent<ParticleSystem>();
        floorObject.explosionCollider = floor.AddComponent<MeshCollider>();
        GameObject visual = new GameObject("Visual");
        visual.transform.SetParent(floor.transform, false);
        floorObject.visualFloorObject = visual;
        settings.floorObject = floor;
        settings.floorObjectDuration = 5f;
        settings.floorObjectSlowCoef = 0.5f;
        settings.minRangeEventObject = 0.5f;
        settings.maxRangeEventObject = 1.5f;
        settings.capturePointsTeam1 = EngineLoop.CreatePrefab("CapturePointsTeam1");
        settings.capturePointsTeam2 = EngineLoop.CreatePrefab("CapturePointsTeam2");
        GameObject multiplier = EngineLoop.CreatePrefab("MultiplierText");
        // As in GoalInfo, the RectTransform goes in before the text component.
        multiplier.AddComponent<RectTransform>();
        multiplier.AddComponent<TextMeshProUGUI>();
        settings.multiplierTxtPrefab = multiplier;
        return settings;
    }

    // ------------------------------------------------------------------ the scene

    static void BuildArena(bool volcano, Vector2 field)
    {
        // The texts the end of the match shows (made-up texts).
        I2.Loc.LanguageSource source = UnityEngine.Object.FindObjectOfType<I2.Loc.LanguageSource>();
        // The terms go into whatever LanguageSource is found among the active loaded objects. They
        // are added on each load of an arena scene.
        Term(source, "UIButtons/GeneralTeamRevenge", "Team Revenge wins");
        Term(source, "UIButtons/GeneralTeamSalvation", "Team Salvation wins");
        Term(source, "Gameplay/RewardsVictory", "Victory");
        Term(source, "Gameplay/RewardsDefeat", "Defeat");
        Term(source, "Gameplay/RewardsMode", "for the mode");
        Term(source, "Gameplay/RewardsPerformance", "for the performance");
        Term(source, "Gameplay/RewardsWin", "for the victory");
        Term(source, "Gameplay/RewardsGold", "for the level up");
        Term(source, "Gameplay/RewardsLucky", "A chest for you!");

        // Every Root call below is given this list, and the loop at the end of BuildArena
        // activates each object still in it, after all references are set.
        List<GameObject> roots = new List<GameObject>();
        Camera camera = Component<Camera>(Root("Main Camera", roots));
        // The tag lets Camera.main return this camera.
        camera.tag = "MainCamera";
        // It looks straight down on the field from 20 above: the screen's middle is the field's.
        camera.transform.position = new Vector3(0, 20, 0);
        // A 90 degree turn about x points the camera's forward along -y. Screen up is then world
        // +z, and screen right is world +x.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);

        GameObject floor = Root("Floor", roots);
        floor.layer = LayerMask.NameToLayer("Floor");
        // Centred half a unit down and one unit thick, so the box's top face is at y 0. It reaches
        // 5 units past each field edge: for 1vs1 it is 34 by 20.
        BoxCollider floorBox = Component<BoxCollider>(floor);
        floorBox.center = new Vector3(0, -0.5f, 0);
        floorBox.size = new Vector3(2 * field.x + 10, 1, 2 * field.y + 10);
        // The plane the pointer's ray meets to aim (HeroController.MouseMovement).
        GameObject mouseReference = Root("MouseReference", roots);
        mouseReference.layer = LayerMask.NameToLayer("MouseReference");
        // Zero thickness at y 0: a flat box over the same area as the floor.
        Component<BoxCollider>(mouseReference).size = new Vector3(2 * field.x + 10, 0, 2 * field.y + 10);

        // The PhotonView is added first, and MatchNetwork then goes on the same object.
        Component<PhotonView>(Root("MatchNetwork", roots)).gameObject.AddComponent<MatchNetwork>();
        Component<MatchObserver>(Root("MatchObserver", roots));
        Component<AFPSCounter>(Root("AFPSCounter", roots));
        Component<MetricsController>(Root("MetricsController", roots));

        // BuildGUI has to run before BuildRounds. BuildRounds reads gameUiManager,
        // scoreResumeCanvas, topCanvas and _pjCanvasController back from the GUIControlller, and
        // those are set only inside BuildGUI.
        BuildMatch(roots, volcano, field);
        BuildScores(roots);
        // The windows' canvases (talents, pause, settings, stats) are seen through a camera of their
        // own as the screen: a canvas unit a pixel, as the menu's.
        Camera canvasCamera = Component<Camera>(Root("CanvasCamera", roots));
        canvasCamera.orthographic = true;
        // The orthographic size is half the view's height, so the view is 1080 units tall.
        canvasCamera.orthographicSize = 540f;
        GUIControlller gui = BuildGUI(roots, camera, canvasCamera, volcano);
        // BuildRounds is given the canvas camera. Its talent panels are windows, so they are drawn
        // through that camera and not the main one.
        BuildRounds(roots, canvasCamera, gui);
        // The host's own watchers are added last among the roots. ArenaScreen's Start reads
        // objects that the GUI builder set up above.
        Component<ArenaScreen>(Root("HostArenaScreen", roots));
        Component<ArenaWatch>(Root("HostArenaWatch", roots));

        // Activation comes only here, once every component has all of its fields. Objects taken
        // out of the list, the talent canvases, are not touched by this loop.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    static void BuildMatch(List<GameObject> roots, bool volcano, Vector2 field)
    {
        GameObject go = Root("Match", roots);
        go.tag = "Match";
        // Volcano gets a Match2, and the ternary compiles because Match2 converts to Match. The
        // code below therefore only casts when it needs Match2 itself.
        Match match = volcano ? go.AddComponent<Match2>() : go.AddComponent<Match>();
        match.spawnPool = Component<SpawnPool>(SceneFile.Child("Pool", go));
        // The goal's trigger is one unit deep and centred half a unit inside the edge. For 1vs1,
        // Goal1 is at x -11.5 and spans -12 to -11, flush with WallLeft's inner face. The
        // halfWidth of field.y makes it as wide as the field.
        match.goal1 = ArenaGoal("Goal1", go, -field.x + 0.5f, field.y);
        match.goal2 = ArenaGoal("Goal2", go, field.x - 0.5f, field.y);
        GameObject referee = SceneFile.Child("Referee", go);
        // Centred on the top edge (z = field.y, the inner face of WallUp) and one unit up.
        referee.transform.position = new Vector3(0, 1, field.y);
        match.refereeReference = referee.transform;
        match.refereeController = Component<RefereeController>(referee);
        match.arenaAudioReference = volcano ? "Volcano" : "Divine";
        // The plain arena stops here. Its Match is left with no capture points or blocking goals
        // set.
        if (!volcano) return;

        // Volcano: a zone on each half and one in the middle, and a blocking wall before each goal.
        int[] teams = { 1, 0, 2 };
        CaptureController[] captures = new CaptureController[teams.Length];
        for (int i = 0; i < teams.Length; i++)
        {
            GameObject zone = SceneFile.Child("CapturePoint" + (i + 1), go);
            zone.transform.position = new Vector3((i - 1) * field.x / 2, 0, 0);
            zone.layer = LayerMask.NameToLayer("Ignore Raycast");
            SphereCollider trigger = Component<SphereCollider>(zone);
            trigger.isTrigger = true;
            // A radius of 2 gives a zone 4 units across. With zones 6 apart in 1vs1, neighbouring
            // zones do not overlap.
            trigger.radius = 2f;
            captures[i] = Component<CaptureController>(zone);
            Set(captures[i], "zoneLight", Component<Light>(SceneFile.Child("Light", zone)));
            Set(captures[i], "lightIntensity", 2f);
            // Blank gives each renderer its own new material. The shield and mesh of one zone do
            // not share one.
            Set(captures[i], "shield", Blank<MeshRenderer>(SceneFile.Child("Shield", zone)));
            Set(captures[i], "mesh", Blank<MeshRenderer>(SceneFile.Child("Mesh", zone)));
            Set(captures[i], "activeColor", Color.white);
            Set(captures[i], "inactiveColor", Color.black);
        }
        // Set on the Match variable, which holds the Match2 here, because the field belongs to the
        // volcano match.
        Set(match, "capturePoints", captures);
        Set(match, "capturePointTeams", teams);
        // The blocking walls stand one unit in front of the goals. For 1vs1, Goal1's trigger spans
        // -12 to -11 and BlockingGoal1, at -10.5, spans -11 to -10, so a ball meets the block
        // before the goal.
        Set(match, "blockingGoal1", BlockingWall("BlockingGoal1", go, -field.x + 1.5f, field.y));
        Set(match, "blockingGoal2", BlockingWall("BlockingGoal2", go, field.x - 1.5f, field.y));
    }

    /// <summary>
    /// Returns the typed renderer after setting a new material built from the shader found by the
    /// name "Blank".
    /// </summary>
    static T Blank<T>(GameObject go) where T : Renderer
    {
        T renderer = Component<T>(go);
        renderer.material = new Material(Shader.Find("Blank"));
        return renderer;
    }

    // A goal: a trigger over its end of the field, its own pool and portal.
    static Goal ArenaGoal(string name, GameObject match, float x, float halfWidth)
    {
        GameObject go = SceneFile.Child(name, match);
        go.transform.position = new Vector3(x, 0, 0);
        go.layer = LayerMask.NameToLayer("Goal");
        BoxCollider box = Component<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(1, 4, 2 * halfWidth);
        // The goal's own pool is only added. No reference to it is kept here.
        Component<SpawnPool>(go);
        Goal goal = Component<Goal>(go);
        // The portal is a bare child object given to the Goal by field name.
        Set(goal, "portalEffect", SceneFile.Child("Portal", go));
        return goal;
    }

    static BlockingGoal BlockingWall(string name, GameObject match, float x, float halfWidth)
    {
        GameObject go = SceneFile.Child(name, match);
        go.transform.position = new Vector3(x, 0, 0);
        BoxCollider box = Component<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(1, 4, 2 * halfWidth);
        // Down (its collider off) until the game raises it.
        box.enabled = false;
        BlockingGoal blocking = Component<BlockingGoal>(go);
        // While up it sends back every ball that meets it.
        blocking.skillNatureParameters.reflect = true;
        GameObject wall = SceneFile.Child("Wall", go);
        // sharedMaterial is assigned a new material, so this wall does not share it with the
        // zones' renderers.
        Component<MeshRenderer>(wall).sharedMaterial = new Material(Shader.Find("Blank"));
        // A one-element array holding the FadeMaterialValue on the same Wall child that carries
        // the renderer.
        Set(blocking, "walls", new[] { Component<FadeMaterialValue>(wall) });
        return blocking;
    }

    // The score board: 7 cells a row (total, damage, passes, stops, epic stops, combo, objective),
    // texts starting at "0"; six player slots (two for 1vs1, the other four for 2vs2).
    static void BuildScores(List<GameObject> roots)
    {
        // Everything but the two summary icons hangs under ScoreCanvas. Those icons are direct
        // children of the manager's object.
        GameObject go = Root("ScoreManager", roots);
        ScoreManager scores = Component<ScoreManager>(go);
        scores.scoreCanvas = SceneFile.Child("ScoreCanvas", go);
        // The score canvas starts hidden.
        scores.scoreCanvas.SetActive(false);
        scores.tabSummaryIcons = Many(2, i => Component<Image>(SceneFile.Child("SummaryIcon" + i, go)));
        Set(scores, "_profileInfoContainer", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(scores, "platformInfo", Resources.Load("PlatformInfo", typeof(PlatformInfoScriptable)));
        // Four panels, named PlayerPanel1 to PlayerPanel4.
        Set(scores, "playerPanels", Many(4, i => SceneFile.Child("PlayerPanel" + (i + 1), scores.scoreCanvas)));
        Set(scores, "timeShowingPoints", 1.5f);
        Set(scores, "normalScoreColor", Color.white);
        Set(scores, "bestScoreColor", Color.yellow);
        // Six rows of seven cells. The cell names are the row name plus 0 to 6, for example
        // "player1Score0" to "player1Score6" and "team2SummaryScore0" to "team2SummaryScore6".
        foreach (string row in new[] { "player1Score", "player2Score", "player3Score", "player4Score", "team1SummaryScore", "team2SummaryScore" })
            Set(scores, row, Many(7, i => Label(row + i, scores.scoreCanvas, "0")));
        Set(scores, "_playerUserName", Many(6, i => Label("UserName" + i, scores.scoreCanvas)));
        Set(scores, "_playerAvatars", Many(6, i => Component<Image>(SceneFile.Child("Avatar" + i, scores.scoreCanvas))));
        Set(scores, "_playerFrames", Many(6, i => Component<Image>(SceneFile.Child("Frame" + i, scores.scoreCanvas))));
        Set(scores, "playerPlatforms", Many(6, i => Component<Image>(SceneFile.Child("Platform" + i, scores.scoreCanvas))));
        Set(scores, "_playerExp", Many(6, i => Label("Exp" + i, scores.scoreCanvas)));
        Set(scores, "_levelPanels", Many(6, i => SceneFile.Child("LevelPanel" + i, scores.scoreCanvas)));
    }

    // The rounds: the countdown's cameras, the fade, the labels, a round pip per round to win on
    // the HUD and on the panel, and a talent panel per player.
    static void BuildRounds(List<GameObject> roots, Camera camera, GUIControlller gui)
    {
        // Needs the GUIControlller that BuildGUI returned, because several of the rounds manager's
        // fields point at objects the HUD owns.
        GameObject go = Root("RoundsManager", roots);
        RoundsManager rounds = Component<RoundsManager>(go);
        // One UI manager (and so one InputAction) for the arena's windows, the HUD's.
        Set(rounds, "gameUiManager", Field<GenericUIManager>(gui, "gameUiManager"));
        // Each camera is created inactive and stored in the field of the same name.
        foreach (string name in new[] { "teamOneCamera", "teamTwoCamera", "refereeCamera", "talentsCamera" })
        {
            Camera roundCamera = Component<Camera>(SceneFile.Child(name, go));
            roundCamera.gameObject.SetActive(false);
            Set(rounds, name, roundCamera);
        }
        // The rounds GUI starts hidden. Its labels, backgrounds and panel pips are children of it.
        GameObject roundsGUI = SceneFile.Child("RoundsGUI", go);
        roundsGUI.SetActive(false);
        Set(rounds, "roundsGUI", roundsGUI);
        Set(rounds, "scoreCanvas", Field<GameObject>(gui, "scoreResumeCanvas"));
        Set(rounds, "topHudCanvas", Field<GameObject>(gui, "topCanvas"));
        // The field takes the GameObject, so the PjCanvasController's object is passed and not the
        // controller.
        Set(rounds, "pjCanvas", Field<PjCanvasController>(gui, "_pjCanvasController").gameObject);
        Set(rounds, "fadeSprite", Component<Image>(SceneFile.Child("Fade", go)));
        foreach (string name in new[] { "timeRemaining", "playersLabel", "onlineModeLabel", "roundNumberLabel" })
            Set(rounds, name, Label(name, roundsGUI));
        Set(rounds, "roundPanelBackgrounds", Many(2, i => Component<Image>(SceneFile.Child("RoundPanel" + i, roundsGUI))));
        // Each team's panel field gets two images, for example roundScorerTeam1Panel0 and
        // roundScorerTeam1Panel1.
        foreach (string name in new[] { "roundScorerTeam1Panel", "roundScorerTeam2Panel" })
            Set(rounds, name, Many(2, i => Component<Image>(SceneFile.Child(name + i, roundsGUI))));
        foreach (string name in new[] { "roundScorerTeam1HUD", "roundScorerTeam2HUD" })
            Set(rounds, name, Many(2, i => Component<Image>(SceneFile.Child(name + i, Field<GameObject>(gui, "topCanvas")))));

        // Loaded once and shared by all four talent panels.
        TalentData talentData = (TalentData)Resources.Load("TalentData", typeof(TalentData));
        for (int player = 1; player <= 4; player++)
            TalentPanel(roots, go, camera, player, talentData);
    }

    // A player's talent panel, a window on a canvas of its own under the rounds manager: six talent
    // buttons (offensive, defensive and special pairs) named Talent<player>_<n>.
    static void TalentPanel(List<GameObject> roots, GameObject rounds, Camera camera, int player, TalentData talentData)
    {
        // The canvas is made as a root and then moved under the rounds manager. It is removed from
        // roots so that BuildArena's final loop does not activate it.
        RectTransform canvas = WindowCanvas("TalentsCanvas" + player, roots);
        canvas.SetParent(rounds.transform, false);
        roots.Remove(canvas.gameObject);
        GameObject go = SceneFile.Child("TalentPanel" + player, canvas.gameObject);
        // The panel itself starts hidden.
        go.SetActive(false);
        PanelTalentSelector panel = Component<PanelTalentSelector>(go);
        VisualElementController[] buttons = Many(6, i =>
        {
            // Two columns, 200 apart, and rows 100 apart downward. i 0 to 5 gives (0,0), (200,0),
            // (0,-100), (200,-100), (0,-200), (200,-200). The names run from 1, as Talent1_1 to
            // Talent1_6 for player 1.
            GameObject button = Placed("Talent" + player + "_" + (i + 1), go, 200f * (i % 2), -100f * (i / 2));
            GameObject equipped = SceneFile.Child("Equipped", button);
            // Each button's Equipped marker starts hidden and is handed to the button's view.
            equipped.SetActive(false);
            Set(Component<GenericVisualElementView>(button), "equippedGameObject", equipped);
            return (VisualElementController)Element<NavegableButtonVisualElementController>(button);
        });
        // The camera here is the canvas camera that BuildArena passed through BuildRounds.
        Window(panel, canvas, camera, buttons);
        Set(panel, "talentData", talentData);
        Set(panel, "talentButtons", buttons);
        Set(panel, "playerName", Label("PlayerName", go));
        Set(panel, "talentGameObjects", Many(6, i => SceneFile.Child("TalentInfo" + i, go)));
        Set(panel, "talentImages", Many(6, i => Component<Image>(SceneFile.Child("TalentImage" + i, go))));
        Set(panel, "talentNames", Many(6, i => Label("TalentName" + i, go)));
        // Four earlier-choice slots and three backgrounds, against six talent slots.
        Set(panel, "prevSelectedTalentGameObjects", Many(4, i => SceneFile.Child("PrevTalent" + i, go)));
        Set(panel, "prevSelectedTalentImages", Many(4, i => Component<Image>(SceneFile.Child("PrevTalentImage" + i, go))));
        Set(panel, "prevSelectedTalentPanel", SceneFile.Child("PrevTalents", go));
        Set(panel, "selectedTalentDescription", Label("Description", go));
        Set(panel, "remainingTalents", Label("Remaining", go));
        Set(panel, "currentTalentsBackground", Many(3, i => SceneFile.Child("Background" + i, go)));
        Set(panel, "remainingTalentsArrow", SceneFile.Child("RemainingArrow", go));
    }

    // The HUD and its windows.
    static GUIControlller BuildGUI(List<GameObject> roots, Camera camera, Camera canvasCamera, bool volcano)
    {
        // Builds the HUD under one root: the pause, settings, end phase, stats, loading and top
        // canvases, the player canvas and their fields. It returns the controller so that
        // BuildRounds can read the shared pieces from it.
        GameObject go = Root("GUIControlller", roots);
        GUIControlller gui = Component<GUIControlller>(go);
        Component<SpawnPool>(go);
        // This one GenericUIManager is stored on the GUIControlller and is also given to the
        // EndGameController. BuildRounds reads it back from the GUIControlller.
        GenericUIManager uiManager = Component<GenericUIManager>(SceneFile.Child("GameUIManager", go));
        Set(gui, "gameUiManager", uiManager);
        // HeroInfo and ProfileInfo are each loaded once and passed to both the rewards panel and
        // the loading screen.
        HeroInfoScriptable heroInfo = (HeroInfoScriptable)Resources.Load("HeroInfo", typeof(HeroInfoScriptable));
        ProfileInfoScriptable profileInfo = (ProfileInfoScriptable)Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable));

        // Pause: resume, options, restart and back to the menu.
        RectTransform pauseCanvas;
        // The canvas comes back through out and is passed on to Window with the window's buttons.
        GenericWindowController pause = WindowOnCanvas<GenericWindowController>("PauseWindow", roots, out pauseCanvas);
        // The rows 0 to 3 put the four buttons at y 0, -100, -200 and -300 in the window.
        VisualElementController resume = Button("ResumeButton", pause.gameObject, 0);
        VisualElementController options = Button("OptionsButton", pause.gameObject, 1);
        VisualElementController restart = Button("RestartButton", pause.gameObject, 2);
        VisualElementController pauseMenu = Button("PauseMenuButton", pause.gameObject, 3);
        Window(pause, pauseCanvas, canvasCamera, resume, options, restart, pauseMenu);
        Set(gui, "pauseCanvas", pause);
        // The chat is built inside the pause window.
        MenuScene.BuildChat(roots, pause.gameObject);
        Set(gui, "resumeButton", resume);
        Set(gui, "optionButton", options);
        Set(gui, "settingsWindow", MenuScene.BuildSettingsPanel(roots, canvasCamera));

        GameObject top = SceneFile.Child("TopCanvas", go);
        Set(gui, "topCanvas", top);
        Set(gui, "scoreResumeCanvas", SceneFile.Child("ScoreResumeCanvas", go));

        // End phase: the winner, the rewards and the stats window.
        GameObject endPhase = SceneFile.Child("EndPhaseCanvas", go);
        // The end phase root holds the EndGameController. The winner panel, rewards panel and
        // winner cameras are its children.
        EndGameController endGame = Component<EndGameController>(endPhase);
        Set(gui, "endPhaseCanvas", endPhase);
        GameObject winner = SceneFile.Child("WinnerPanel", endPhase);
        WinnerAnnounceController announce = Component<WinnerAnnounceController>(winner);
        Set(announce, "groupTeam", SceneFile.Child("GroupTeam", winner).transform);
        // Three team texts and three redeemed texts, each indexed from 0.
        Set(announce, "teamText", Many(3, i => Label("TeamText" + i, winner)));
        Set(announce, "groupRedeem", SceneFile.Child("GroupRedeem", winner).transform);
        Set(announce, "redeemedText", Many(3, i => Label("RedeemedText" + i, winner)));
        Set(announce, "flare", Component<Image>(SceneFile.Child("Flare", winner)));
        Set(announce, "redColor", Color.red);
        Set(announce, "blueColor", Color.blue);
        GameObject rewards = RewardsPanel(endPhase, heroInfo, profileInfo);
        Set(endGame, "_winnerPanel", winner);
        Set(endGame, "_rewardsPanel", rewards);
        // Two winner cameras, named WinnerCamera1 and WinnerCamera2, each created inactive.
        Set(endGame, "_teamCameras", Many(2, i =>
        {
            Camera teamCamera = Component<Camera>(SceneFile.Child("WinnerCamera" + (i + 1), endPhase));
            teamCamera.gameObject.SetActive(false);
            return teamCamera;
        }));
        Set(endGame, "_mainCamera", camera);
        Set(endGame, "gameUIManager", uiManager);
        VisualElementController endMenu, endRestart, endOnlineMenu;
        // StatsWindow hands back its three buttons through out. They are used just below.
        Set(endGame, "_statsPanel", StatsWindow(roots, canvasCamera, out endMenu, out endRestart, out endOnlineMenu).gameObject);
        // Three return-to-menu buttons (pause, end and the online end) and two restart buttons
        // (pause and end). Each array mixes buttons from different windows.
        Set(gui, "returnMenuButtons", new[] { pauseMenu, endMenu, endOnlineMenu });
        Set(gui, "restartButtons", new[] { restart, endRestart });

        // HUD: a life bar per goal, the stamina, energy, state and blessings per player.
        Set(gui, "specialGoal", Many(3, i => SceneFile.Child("SpecialGoal" + i, top)));
        // One bar per goal, LifeBar1 and LifeBar2, each with its Glow image and Effect anchor.
        Set(gui, "lifeBarController", Many(2, i =>
        {
            GameObject bar = SceneFile.Child("LifeBar" + (i + 1), top);
            LifeBarController life = Component<LifeBarController>(bar);
            Set(life, "lifebarBaseGlow", Component<Image>(SceneFile.Child("Glow", bar)));
            Set(life, "effectReference", SceneFile.Child("Effect", bar).transform);
            return life;
        }));
        Set(gui, "hpBar", Many(2, i => Component<Image>(SceneFile.Child("HpBar" + (i + 1), top))));
        Set(gui, "hpShieldBar", Many(2, i => Component<Image>(SceneFile.Child("HpShieldBar" + (i + 1), top))));
        Set(gui, "hpText", Many(2, i => Label("HpText" + (i + 1), top)));
        GameObject pjCanvas = SceneFile.Child("PjCanvas", go);
        // These are assigned directly rather than through Set. Each is four long, one per player,
        // named with 1 to 4.
        gui.statePanel = Many(4, i => SceneFile.Child("StatePanel" + (i + 1), pjCanvas));
        gui.state = Many(4, i => Label("State" + (i + 1), pjCanvas));
        gui.stateBar = Many(4, i => Component<Image>(SceneFile.Child("StateBar" + (i + 1), pjCanvas)));
        Set(gui, "heroInfo", heroInfo);
        Set(gui, "avatarsReference", Many(4, i => Component<Image>(SceneFile.Child("Avatar" + (i + 1), pjCanvas))));
        // Bars wraps one image in an ImageVector, so each player's stamina, energy and maximum
        // energy holds a single image.
        gui.staminaBars = Many(4, i => Bars("Stamina" + (i + 1), pjCanvas));
        gui.energyBars = Many(4, i => Bars("Energy" + (i + 1), pjCanvas));
        gui.maxEnergyBars = Many(4, i => Bars("MaxEnergy" + (i + 1), pjCanvas));
        Set(gui, "staminaText", Many(4, i => Label("StaminaText" + (i + 1), pjCanvas)));
        Set(gui, "energyText", Many(4, i => Label("EnergyText" + (i + 1), pjCanvas)));
        Set(gui, "shortcuts", SceneFile.Child("Shortcuts", top));
        // Four players with three slots each. The player number runs from 1 and the slot from 0,
        // so the first names are BlessingEmpty1_0, BlessingEmpty1_1, BlessingEmpty1_2.
        gui.godBlessings = Many(4, i => new GUIControlller.GodBlessing
        {
            empty = Many(3, j => Bars("BlessingEmpty" + (i + 1) + "_" + j, pjCanvas)),
            full = Many(3, j => Bars("BlessingFull" + (i + 1) + "_" + j, pjCanvas)),
            particle = Many(3, j => Component<ParticleSystem>(SceneFile.Child("BlessingParticle" + (i + 1) + "_" + j, pjCanvas)))
        });
        PjCanvasController pj = Component<PjCanvasController>(pjCanvas);
        foreach (string slot in new[] { "pj1", "pj2", "pj3", "pj4" })
            Set(pj, slot, (RectTransform)SceneFile.Child(slot, pjCanvas).transform);
        Set(pj, "pj2Decoration", Component<Image>(SceneFile.Child("Pj2Decoration", pjCanvas)));
        Set(pj, "playerNames", Many(4, i => Label("PlayerName" + (i + 1), pjCanvas)));
        Set(gui, "_pjCanvasController", pj);

        Set(gui, "loadingController", Loading(go, heroInfo, profileInfo));
        Set(gui, "streakGroup", Component<CanvasGroup>(SceneFile.Child("Streak", top)));
        Set(gui, "streakCounter", Label("StreakCounter", top));
        Set(gui, "streakBonus", Label("StreakBonus", top));
        Set(gui, "specialGroup", Component<CanvasGroup>(SceneFile.Child("Special", top)));
        Set(gui, "leftInfoReference", SceneFile.Child("LeftInfo", top).transform);
        Set(gui, "rightInfoReference", SceneFile.Child("RightInfo", top).transform);
        // NetStats is a separate prefab and is not placed in the scene here. The GUIControlller is
        // given its NetStatsController.
        GameObject netStats = EngineLoop.CreatePrefab("NetStats");
        Set(gui, "netStatsGO", netStats.AddComponent<NetStatsController>());
        Set(gui, "myFPS", Label("FPS", top));
        Set(gui, "myPing", Label("Ping", SceneFile.Child("PingPanel", top)));
        Set(gui, "playerPingTitles", Many(4, i => SceneFile.Child("PingTitle" + (i + 1), top)));
        Set(gui, "playerPingsText", Many(4, i => Label("PingText" + (i + 1), top)));
        // The capture score HUD is built for every arena.
        gui.scoreTeam1 = Label("CaptureScore1", top);
        gui.scoreTeam2 = Label("CaptureScore2", top);
        gui.pointsBar1 = Component<Image>(SceneFile.Child("CaptureBar1", top));
        gui.pointsBar2 = Component<Image>(SceneFile.Child("CaptureBar2", top));
        gui.capturePointsTeam1Container = SceneFile.Child("CapturePoints1", top);
        gui.capturePointsTeam2Container = SceneFile.Child("CapturePoints2", top);
        // The capture containers stay active only for volcano.
        gui.capturePointsTeam1Container.SetActive(volcano);
        gui.capturePointsTeam2Container.SetActive(volcano);
        Set(gui, "barScoreShineParticleSystems", Many(2, i => Component<ParticleSystem>(SceneFile.Child("BarShine" + (i + 1), top))));
        gui.animatorStreak = Component<Animator>(SceneFile.Child("StreakAnimator", top));
        return gui;
    }

    // The rewards of a ranked game: experience (the player's and the hero's bars and levels), gold
    // with its four lines, diamonds and a chest.
    static GameObject RewardsPanel(GameObject endPhase, HeroInfoScriptable heroInfo, ProfileInfoScriptable profileInfo)
    {
        // The rewards panel is built under the end phase canvas and returned. EndGameController is
        // given it as _rewardsPanel.
        GameObject go = SceneFile.Child("RewardsPanel", endPhase);
        RewardScreenController rewards = Component<RewardScreenController>(go);
        // A new chest asset with four named sprites, chest0 to chest3, made on each build.
        ChestInfoScriptable chests = Asset<ChestInfoScriptable>();
        chests.chestSprites = Many(4, i => new Sprite { name = "chest" + i });
        Set(rewards, "heroInfo", heroInfo);
        Set(rewards, "chestInfoContainer", chests);
        Set(rewards, "profileInfo", profileInfo);
        Set(rewards, "experienceWonPanel", SceneFile.Child("ExperienceWonPanel", go));
        Set(rewards, "experienceWonText", Label("ExperienceWon", go));
        // Both owners fill matching fields. For "user" these are userPanel, userLevelText,
        // currentUserExperienceBar and currentUserLevelUpEffectController, and for "hero" the same
        // with Hero.
        foreach (string owner in new[] { "user", "hero" })
        {
            GameObject panel = SceneFile.Child(owner + "Panel", go);
            Set(rewards, owner + "Panel", panel);
            Set(rewards, owner + "LevelText", Label(owner + "Level", panel));
            string part = owner == "user" ? "User" : "Hero";
            Set(rewards, "current" + part + "ExperienceBar", Component<Image>(SceneFile.Child("ExperienceBar", panel)));
            GameObject levelUp = SceneFile.Child("LevelUp", panel);
            LevelUpEffectController effect = Component<LevelUpEffectController>(levelUp);
            Set(effect, "levelUpLabel", SceneFile.Child("LevelUpLabel", levelUp));
            // The level-up particles are the ParticleSystem on the LevelUp object itself, in a
            // one-element array.
            Set(effect, "levelUpParticles", new[] { Component<ParticleSystem>(levelUp) });
            Set(rewards, "current" + part + "LevelUpEffectController", effect);
        }
        Set(rewards, "userAvatar", Component<Image>(SceneFile.Child("UserAvatar", go)));
        Set(rewards, "userFrame", Component<Image>(SceneFile.Child("UserFrame", go)));
        Set(rewards, "currentHeroImage", Component<Image>(SceneFile.Child("HeroImage", go)));
        GameObject gold = SceneFile.Child("GoldRewardPanel", go);
        Set(rewards, "goldRewardPanel", gold);
        Set(rewards, "goldTotalWonText", Label("GoldTotal", gold));
        // Four gold lines, named GoldLine0 to GoldLine3.
        Set(rewards, "goldRewardResumeTexts", Many(4, i => Label("GoldLine" + i, gold)));
        GameObject diamonds = SceneFile.Child("DiamondRewardPanel", go);
        Set(rewards, "diamondRewardPanel", diamonds);
        Set(rewards, "diamondRewardText", Label("Diamonds", diamonds));
        GameObject chest = SceneFile.Child("ChestPanel", go);
        Set(rewards, "chestPanel", chest);
        Set(rewards, "chestPanelImage", Component<Image>(SceneFile.Child("ChestImage", chest)));
        Set(rewards, "chestPanelDesc", Label("ChestDescription", chest));
        return go;
    }

    // The loading screen: six slots (two for 1vs1, the other four for 2vs2).
    static LoadingController Loading(GameObject gui, HeroInfoScriptable heroInfo, ProfileInfoScriptable profileInfo)
    {
        GameObject go = SceneFile.Child("LoadingCanvas", gui);
        // The loading canvas starts hidden. ArenaScreen reports each change of this flag.
        go.SetActive(false);
        LoadingController loading = Component<LoadingController>(go);
        loading.pj1 = SceneFile.Child("Pj1", go);
        loading.pj2 = SceneFile.Child("Pj2", go);
        loading.pj3 = SceneFile.Child("Pj3", go);
        loading.pj4 = SceneFile.Child("Pj4", go);
        // A new league asset with seven sprites, league0 to league6.
        LeagueInfoScriptable leagueInfo = Asset<LeagueInfoScriptable>();
        leagueInfo.leagueSprites = Many(7, i => new Sprite { name = "league" + i });
        Set(loading, "heroInfo", heroInfo);
        Set(loading, "profileInfo", profileInfo);
        Set(loading, "leagueInfo", leagueInfo);
        // Six slots each, indexed 0 to 5.
        Set(loading, "_frames", Many(6, i => Component<Image>(SceneFile.Child("Frame" + i, go))));
        Set(loading, "_avatars", Many(6, i => Component<Image>(SceneFile.Child("Avatar" + i, go))));
        Set(loading, "_heroNames", Many(6, i => Label("HeroName" + i, go)));
        Set(loading, "_userNames", Many(6, i => Label("UserName" + i, go)));
        Set(loading, "_playerLevel", Many(6, i => Label("Level" + i, go)));
        Set(loading, "_rangeImages", Many(6, i => Component<Image>(SceneFile.Child("Range" + i, go))));
        Set(loading, "_leaguePanels", Many(6, i => SceneFile.Child("LeaguePanel" + i, go)));
        Set(loading, "_levelPanels", Many(6, i => SceneFile.Child("LevelPanel" + i, go)));
        return loading;
    }

    // The end screen's stats window: a panel per player with 6 stat cells and 5 talent icons, the
    // rematch entries, and its buttons (EndMenuButton goes back to the main menu).
    static EndGameStatsController StatsWindow(List<GameObject> roots, Camera camera, out VisualElementController menu, out VisualElementController restart,
        out VisualElementController onlineMenu)
    {
        RectTransform canvas;
        // The window's own GameObject holds every child below. The canvas comes back through out
        // for Window.
        EndGameStatsController stats = WindowOnCanvas<EndGameStatsController>("StatsWindow", roots, out canvas);
        GameObject go = stats.gameObject;
        menu = Button("EndMenuButton", go, 0);
        restart = Button("EndRestartButton", go, 1);
        // The buttons of a game with other players (or the computer): back to the menu.
        GameObject online = SceneFile.Child("OnlineButtons", go);
        // This button has the same name as the menu button above, but it is made under
        // OnlineButtons. It is a separate object at row 0 there.
        onlineMenu = Button("EndMenuButton", online, 0);
        // The window gets all three buttons, both offline and online.
        Window(stats, canvas, camera, menu, restart, onlineMenu);
        Set(stats, "_talentData", Resources.Load("TalentData", typeof(TalentData)));
        Set(stats, "profileInfoContainer", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(stats, "platformInfo", Resources.Load("PlatformInfo", typeof(PlatformInfoScriptable)));
        Set(stats, "playerPanels", Many(4, i => SceneFile.Child("PlayerPanel" + (i + 1), go)));
        Set(stats, "_playerUserName", Many(6, i => Label("UserName" + i, go)));
        Set(stats, "_playerAvatars", Many(6, i => Component<Image>(SceneFile.Child("Avatar" + i, go))));
        Set(stats, "_playerFrames", Many(6, i => Component<Image>(SceneFile.Child("Frame" + i, go))));
        // Each platform image is nested one level deeper, at PlatformPanel{i}/Platform.
        Set(stats, "playerPlatforms", Many(6, i => Component<Image>(SceneFile.Child("Platform", SceneFile.Child("PlatformPanel" + i, go)))));
        Set(stats, "_playerExp", Many(6, i => Label("Exp" + i, go)));
        for (int player = 1; player <= 4; player++)
        {
            int p = player;
            // For player 2 this sets player2Stats from Player2Stat0 to Player2Stat5, and
            // player2Talents from Player2Talent0 to Player2Talent4.
            Set(stats, "player" + p + "Stats", Many(6, i => Label("Player" + p + "Stat" + i, go)));
            Set(stats, "player" + p + "Talents", Many(5, i => Component<Image>(SceneFile.Child("Player" + p + "Talent" + i, go))));
        }
        Set(stats, "_missingTalentSprite", new Sprite { name = "MissingTalent" });
        // The offline set is the two single buttons. The online set is their common parent,
        // OnlineButtons.
        Set(stats, "offlineBtns", new[] { menu.gameObject, restart.gameObject });
        Set(stats, "onlineBtns", new[] { online });
        Set(stats, "_topTeamText", Label("TopTeam", go));
        Set(stats, "_botTeamText", Label("BottomTeam", go));
        Set(stats, "_playerRematchReferences", Many(4, i => SceneFile.Child("Rematch" + (i + 1), go)));
        Set(stats, "_playerRematchNames", Many(4, i => Label("RematchName" + (i + 1), go)));
        Set(stats, "_playerRematchStatus", Many(4, i => Component<Image>(SceneFile.Child("RematchStatus" + (i + 1), go))));
        Set(stats, "_playerNotAnswered", new Sprite { name = "NotAnswered" });
        Set(stats, "_playerLeft", new Sprite { name = "Left" });
        return stats;
    }

    // A button of a window, one under the other, pressed by the default action or a click.
    static VisualElementController Button(string name, GameObject window, int row)
    {
        // Rows are 100 apart downward from y 0, in the window's space.
        return Pressed(Element<NavegableButtonVisualElementController>(Placed(name, window, 0f, -100f * row)));
    }

    static GUIControlller.ImageVector Bars(string name, GameObject parent)
    {
        // Wraps one named child's Image in a one-element ImageVector.
        return new GUIControlller.ImageVector { imageVector = new[] { Component<Image>(SceneFile.Child(name, parent)) } };
    }

    static T[] Many<T>(int count, Func<int, T> make)
    {
        // ToArray runs make at once, for 0 to count-1 in order, before returning. A count of 0
        // gives an empty array, and a negative count makes Enumerable.Range throw.
        return Enumerable.Range(0, count).Select(make).ToArray();
    }
}

// The host's eyes on the arena (not a game script): it prints what the arena's screen shows as
// "[host]" lines: the heroes, the ball and the goals once the battle is set, the match's state,
// the goals' hp on the HUD, Volcano's goal blocks going up and down, who holds the ball, the rounds
// won, the loading screen and the winner.
class ArenaScreen : MonoBehaviour
{
    /// <summary>
    /// Cached in Start. Each is read again every frame.
    /// </summary>
    Match match;
    RoundsManager rounds;
    TextMeshProUGUI[] hpTexts;
    GameObject loading, winner, rewards, stats;
    /// <summary>
    /// Each flag holds the last shown state that was reported. Only a change from it is printed.
    /// </summary>
    bool described, loadingShown, winnerShown, statsShown;
    /// <summary>
    /// The last text printed for each rewards text component. An entry is only reprinted when its
    /// text changes.
    /// </summary>
    readonly Dictionary<TMP_Text, string> rewardTexts = new Dictionary<TMP_Text, string>();
    /// <summary>
    /// Starts as the match state at Start, so only later changes are printed.
    /// </summary>
    Match.GameState state;
    /// <summary>
    /// Starts null, so the first frame prints each goal's HUD text unless that text is null as
    /// well.
    /// </summary>
    string[] hp = new string[2];
    /// <summary>
    /// False counts as open, so the first message for a goal comes only when it is first blocked.
    /// </summary>
    bool[] blocked = new bool[2];
    /// <summary>
    /// -1 means nobody holds the ball.
    /// </summary>
    int holder = -1;
    int[] roundsWon = new int[2];

    void Start()
    {
        // Start reads the fields BuildGUI set, by the same names, and finds the winner and rewards
        // panels by their child names under the end phase canvas.
        match = Match.Instance;
        rounds = FindObjectOfType<RoundsManager>();
        GUIControlller gui = FindObjectOfType<GUIControlller>();
        hpTexts = (TextMeshProUGUI[])SceneFile.Field(gui, "hpText").GetValue(gui);
        loading = ((LoadingController)SceneFile.Field(gui, "loadingController").GetValue(gui)).gameObject;
        winner = ((GameObject)SceneFile.Field(gui, "endPhaseCanvas").GetValue(gui)).transform.Find("WinnerPanel").gameObject;
        rewards = ((GameObject)SceneFile.Field(gui, "endPhaseCanvas").GetValue(gui)).transform.Find("RewardsPanel").gameObject;
        EndGameController endGame = ((GameObject)SceneFile.Field(gui, "endPhaseCanvas").GetValue(gui)).GetComponent<EndGameController>();
        stats = (GameObject)SceneFile.Field(endGame, "_statsPanel").GetValue(endGame);
        // The match state is taken now, so the state at Start is not printed.
        state = match.CurrentGameState;
    }

    void Update()
    {
        // The loading screen is checked by its own active flag, while the winner and stats panels
        // below are checked through their parents.
        if (loading.activeSelf != loadingShown)
        {
            loadingShown = loading.activeSelf;
            Say("loading screen " + (loadingShown ? "shown" : "hidden"));
        }
        // Reported once, the first frame CheckAllReady is true: each hero's name, player, team,
        // controlling entity and position, then the ball and both goals' hp.
        if (!described && match.CheckAllReady())
        {
            described = true;
            foreach (HeroCharacter hero in match.GetAllPlayers())
                Say("hero " + hero.GetCharacterName() + " (player " + hero.GetPlayerNumber() + ", team " + hero.GetTeam() + ", "
                    + hero.heroController.ControllingEntity + ") at " + hero.myTransform.position);
            Say("ball at " + match.ball.myTransform.position + "; goal hp " + match.goal1.hp + " / " + match.goal2.hp);
        }
        if (match.CurrentGameState != state)
        {
            state = match.CurrentGameState;
            Say("match state: " + state);
        }
        // Compares the HUD's text with the last one printed, per goal, and prints only changes.
        for (int i = 0; i < 2; i++)
        {
            if (hpTexts[i].text == hp[i]) continue;
            hp[i] = hpTexts[i].text;
            Say("HUD goal " + (i + 1) + " hp: " + hp[i]);
        }
        // The loop condition is false for a plain Match, so only Match2 is checked. A change flips
        // the stored flag, so one message is printed per transition.
        for (int goal = 1; goal <= 2 && match is Match2; goal++)
        {
            if (((Match2)match).IsBlockingGoal(goal) == blocked[goal - 1]) continue;
            blocked[goal - 1] = !blocked[goal - 1];
            Say("goal " + goal + (blocked[goal - 1] ? " blocked" : " open") + ", HUD hp " + hp[goal - 1]);
        }
        HeroCharacter[] heroes = match.GetAllPlayers();
        // The index into GetAllPlayers is the holder. A null entry never counts as holding.
        int holding = Array.FindIndex(heroes, hero => hero != null && hero.HaveBall());
        // In play a throw's line waits for the speed the launch gives the ball a few frames later.
        if (holding < 0 && match.CurrentGameState == Match.GameState.Playing && match.ball.myRigidbody.velocity == Vector3.zero) holding = holder;
        // The printed player number is the index plus one. A release is printed with the ball's
        // position and velocity, once the holding check above lets it through.
        if (holding != holder)
        {
            if (holding >= 0) Say(heroes[holding].GetCharacterName() + " (player " + (holding + 1) + ") holds the ball at " + heroes[holding].myTransform.position);
            else if (holder >= 0) Say(heroes[holder].GetCharacterName() + " (player " + (holder + 1) + ") lets the ball go: ball at "
                + match.ball.myTransform.position + ", velocity " + match.ball.myRigidbody.velocity);
            holder = holding;
        }
        // Nothing is checked until the rounds scorer exists. Each team's count is compared with
        // the last one printed.
        if (rounds.roundsScorer != null)
            for (int team = 1; team <= 2; team++)
            {
                if (rounds.roundsScorer.GetRoundsWon(team) == roundsWon[team - 1]) continue;
                roundsWon[team - 1] = rounds.roundsScorer.GetRoundsWon(team);
                Say("round won by team " + team + ": rounds " + roundsWon[0] + " - " + roundsWon[1]);
            }
        // activeInHierarchy also counts the end phase canvas, so the winner is reported only when
        // the panel and all its parents are on.
        if (winner.activeInHierarchy != winnerShown)
        {
            winnerShown = winner.activeInHierarchy;
            // Prints the text of the first TextMeshProUGUI found in the panel or its children.
            if (winnerShown) Say("winner shown: " + winner.GetComponentInChildren<TextMeshProUGUI>().text);
        }
        // Runs every frame while the rewards panel is visible. && binds before ||, so a text is
        // skipped if it is empty, or if it was seen before with the same text.
        if (rewards.activeInHierarchy)
            foreach (TextMeshProUGUI text in rewards.GetComponentsInChildren<TextMeshProUGUI>())
            {
                string before;
                if (text.text == "" || rewardTexts.TryGetValue(text, out before) && before == text.text) continue;
                rewardTexts[text] = text.text;
                Say("rewards panel: " + text.name + ": " + text.text);
            }
        // The talent rows are printed once each time the stats panel turns visible.
        if (stats.activeInHierarchy != statsShown)
        {
            statsShown = stats.activeInHierarchy;
            if (statsShown)
                foreach (string row in new[] { "player1Talents", "player2Talents", "player3Talents", "player4Talents" })
                {
                    // Reads each row's images back from the EndGameStatsController by field name.
                    Image[] images = (Image[])SceneFile.Field(stats.GetComponent<PixelCustomMenuSystem.SpecificImplementation.EndGameStatsController>(), row)
                        .GetValue(stats.GetComponent<PixelCustomMenuSystem.SpecificImplementation.EndGameStatsController>());
                    // The rows the game filled: a 1vs1 fills player1's and player3's, a 2vs2 all four.
                    if (Array.TrueForAll(images, image => image.sprite == null)) continue;
                    // Each image prints its sprite's name, or "-" when it has no sprite.
                    Say("end stats " + row + ": " + string.Join(", ", Array.ConvertAll(images, image => image.sprite != null ? image.sprite.name : "-")));
                }
        }
    }

    static void Say(string text)
    {
        // Every line goes to the console with the "[host] " prefix.
        Console.WriteLine("[host] " + text);
    }
}

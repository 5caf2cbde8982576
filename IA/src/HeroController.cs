/*
 * Turns player, gamepad and AI input into hero actions and plays each fixed step's result on a
 * separate visual object after a network delay. Input handlers write the shared direction and
 * one-shot action flags, or call into HeroCharacter directly, and only while CanOperate allows it.
 * Each FixedUpdate snapshots direction, speed, stamina, energy and the flags into a
 * FinalGameState, sends it through HeroNetwork and queues it. The same step dequeues the snapshot
 * from the delay window and applies its position and effects to HeroVisual. Initialize must run
 * before FixedUpdate and before SetAttachHeroControls, since both rely on the references it
 * caches.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class HeroController : MonoBehaviour {
    public delegate void EventSkillLaunch();
    public event EventSkillLaunch OnHeroLaunchSkill;
    /// <summary>
    /// Snapshot of one fixed step, kept in the queue until its delay runs out; delay is read only
    /// on the TraceEnqueueGameState path.
    /// </summary>
    public struct FinalGameState {
        public int delay;
        public Vector2 controllerDirection;
        public Vector3 position;
        public bool visualIsFree;
        public float speed;
        public float speedCoef;
        public Vector3 velocity;
        public bool isMoveBlocked;
        public float currentStamina;
        public float currentEnergy;

        public bool doLaunch;
        public HeroLaunchData launchData;
        public bool doBlock;
        public bool doDash;
        public bool doGoodBlessing;
        public bool doJump;
    }

    public enum EntityTypes { Human, AIEasy, AIMedium, AIHard, AIInfernal };
    /// <summary>
    /// Any value other than Human marks the bound control player as controlledByIa and keeps
    /// SetAttachHeroControls from subscribing input.
    /// </summary>
    public EntityTypes ControllingEntity;

    public GameObject mesh;

    private ControlTypes controlType;

    private HeroNetwork heroNetwork;
    private HeroVisual heroVisual;

    public HeroCharacter heroCharacter;
    private HeroCondition heroCondition;
    private HeroMovement heroMovement;

    /// <summary>
    /// Action codes raised while heroCharacter.waitingActionConfirm is set; ApplyStackActions maps
    /// them back to the matching action methods.
    /// </summary>
    private List<int> stackActionsWaitingForConfirm;

    /// <summary>
    /// Main movement or aim direction; input handlers write it and EnqueueGameState reads it once
    /// per fixed step.
    /// </summary>
    private Vector2 direction;

    private bool pause = false;
    private Transform myTransform;

    public HeroLaunchData lastLaunchData;
    /// <summary>
    /// One-shot action flags; EnqueueGameState copies them into the next snapshot and then resets
    /// them, so each action lands in exactly one queued state.
    /// </summary>
    public bool doLaunch = false;
    public bool doBlock = false;
    public bool doDash = false;
    public bool doGoodBlessing = false;
    public bool doJump = false;

    public bool active { get; set; }

    private bool visualIsFree = false;
    /// <summary>
    /// FIFO of snapshots that forms the visual delay window; FixedUpdate adds one per step and
    /// ApplyNewMovement removes them.
    /// </summary>
    Queue<FinalGameState> queueFinalDirection;
    private Vector2 blockDirection;

    GameSettings gameSettings;
    ScoreManager scoreManager;
    Match match;
    ChatSystemManager chatSystemManager;
    ControlSettings controlSettings;
    /// <summary>
    /// Stops HandlesEvents from subscribing twice and UnHandlesEvents from unsubscribing when
    /// nothing is attached.
    /// </summary>
    bool alreadySuscribed = false;
    public int padIndex;

    /// <summary>
    /// Caches collaborators and components and clears every flag; the controller stays inactive
    /// until SetActiveHeroControls(true), so CanOperate rejects input until then.
    /// </summary>
    public void Initialize(HeroNetwork heroNet, GameSettings gameSettings, Match match, ScoreManager scoreManager, SoundManager soundManager, ChatSystemManager chatSystemManager, ControlSettings controlSettings, int team, int padIndex, EntityTypes currentEntity, BallController ball = null) {
        this.gameSettings = gameSettings;
        this.scoreManager = scoreManager;
        this.match = match;
        this.chatSystemManager = chatSystemManager;
        this.controlSettings = controlSettings;
        myTransform = transform;
        doLaunch = false;
        doBlock = false;
        doDash = false;
        doJump = false;
        doGoodBlessing = false;
        visualIsFree = false;
        this.stackActionsWaitingForConfirm = new List<int>();
        this.padIndex = padIndex;
        this.heroNetwork = heroNet;
        // HeroVisual is looked up on the HeroNetwork object, not on this one.
        this.heroVisual = heroNetwork.GetComponent<HeroVisual>();
        this.heroCharacter = GetComponent<HeroCharacter>();
        this.heroCondition = GetComponent<HeroCondition>();
        this.heroMovement = GetComponent<HeroMovement>();
        this.queueFinalDirection = new Queue<FinalGameState>();
        ControllingEntity = currentEntity;

        // The chat team is set only for the local player in online mode.
        if (this.chatSystemManager != null && gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer) {
            this.chatSystemManager.SetTeam(team);
        }
        // When prediction heroes are hidden, this object's mesh is turned off and only the delayed
        // visual is seen.
        if (!gameSettings.GameNetworkSettings.showPredictionHero) {
            mesh.gameObject.SetActive(false);
        }
        active = false;
    }

    /// <summary>
    /// Enqueue must come before apply: with GetDelayFrames() = 2, delay is 3, the queue reaches 3
    /// on the third step and S1 is dequeued, so each step shows the state from 2 steps earlier.
    /// </summary>
    private void FixedUpdate() {
        int delay = SyncClock.Instance.GetDelayFrames() + 1;
        EnqueueGameState(delay);
        ApplyNewMovement(delay);
    }

    /// <summary>
    /// If the queue holds exactly delayFrame states, the oldest is applied. If it holds more, for
    /// instance after the delay shrinks, difference + 1 states are drained in order; count 5 with
    /// delay 3 gives three dequeues and leaves 2. With fewer nothing is applied and the queue keeps
    /// filling.
    /// </summary>
    void ApplyNewMovement(int delayFrame) {
        if (heroVisual == null) {
            return;
        }
        FinalGameState finalGameState = new FinalGameState();
        if (queueFinalDirection.Count == delayFrame) {
            finalGameState = queueFinalDirection.Dequeue();
            // States recorded while the visual was free skip effects and positioning, leaving
            // HeroVisual under its own control.
            if (!finalGameState.visualIsFree) {
                heroVisual.Effects(finalGameState.controllerDirection, finalGameState.speed, finalGameState.speedCoef);
                heroVisual.transform.position = finalGameState.position;
            }
            // Offline the visual starts the launch itself when the delayed state is applied;
            // online this path never does.
            if (finalGameState.doLaunch && !gameSettings.GameNetworkSettings.onlineMode) {
                heroVisual.InitLaunch(finalGameState.launchData);
            }
            CheckActionDelay(finalGameState);
        } else if (queueFinalDirection.Count > delayFrame) {
            int difference = queueFinalDirection.Count - delayFrame;
            for(int i = 0; i <= difference; i++) {
                if (queueFinalDirection.Count > 0) {
                    finalGameState = queueFinalDirection.Dequeue();
                    heroNetwork.transform.position = finalGameState.position;
                    if (!finalGameState.visualIsFree) {
                        heroVisual.Effects(finalGameState.controllerDirection, finalGameState.speed, finalGameState.speedCoef);
                    }
                    heroNetwork.transform.position = finalGameState.position;
                    if (finalGameState.doLaunch && !gameSettings.GameNetworkSettings.onlineMode) {
                        heroVisual.InitLaunch(finalGameState.launchData);
                    }
                    CheckActionDelay(finalGameState);
                }
            }
        }
    }

    /// <summary>
    /// Queues a state built elsewhere and applies it at that state's own delay rather than at the
    /// SyncClock delay.
    /// </summary>
    public void TraceEnqueueGameState(FinalGameState finalGameState) {
        queueFinalDirection.Enqueue(finalGameState);
        ApplyNewMovement(finalGameState.delay);
    }

    /// <summary>
    /// Builds and sends this step's snapshot. Fear replaces the input direction entirely; otherwise
    /// Confused inverts it, and then Drunk reshapes it, but only when the hero is not holding the
    /// ball.
    /// </summary>
    void EnqueueGameState(int delayFrame) {
        FinalGameState finalGameState = new FinalGameState();
        finalGameState.controllerDirection = direction;
        if (heroCondition.StateManager.IsActive(StateData.Type.Fear)) {
            finalGameState.controllerDirection = ((HeroStates.FearController)heroCondition.StateManager.GetSpecific(StateData.Type.Fear)).GetFearDirection();
        } else {
            if (heroCondition.StateManager.IsActive(StateData.Type.Confused)) {
                finalGameState.controllerDirection *= -1;
            }
            if (!heroCharacter.HaveBall(true) && heroCondition.StateManager.IsActive(StateData.Type.Drunk)) {
                HeroStates.DrunkController drunkController = heroCondition.StateManager.GetSpecific(StateData.Type.Drunk) as HeroStates.DrunkController;
                finalGameState.controllerDirection = drunkController.GetDirection(finalGameState.controllerDirection);
            }
        }
        finalGameState.position = myTransform.position;
        finalGameState.speedCoef = 1;
        // HeroCharacter may change the direction and the speed multiplier in place before they are
        // recorded, which is why speedCoef starts at 1.
        heroCharacter.NewMovement(ref finalGameState.controllerDirection, ref finalGameState.speedCoef);
        finalGameState.speed = heroMovement.GetCurrentSpeed();
        finalGameState.velocity = heroCharacter.myRigidBody.velocity;
        finalGameState.isMoveBlocked = heroMovement.IsMoveBlocked();

        finalGameState.currentStamina = heroCharacter.currentStamina;
        finalGameState.currentEnergy = heroCharacter.currentEnergy;

        finalGameState.doLaunch = doLaunch;
        if (doLaunch) {
            finalGameState.launchData = lastLaunchData;
        }
        // The launch flag is reset apart from the others but follows the same one-shot rule.
        doLaunch = false;
        finalGameState.doBlock = doBlock;
        finalGameState.doDash = doDash;
        finalGameState.doJump = doJump;
        finalGameState.doGoodBlessing = doGoodBlessing;
        finalGameState.visualIsFree = this.visualIsFree;
        doBlock = false;
        doDash = false;
        doJump = false;
        doGoodBlessing = false;

        // During talent selection the flags are already reset, so any action taken in this step is
        // discarded and a zero direction is sent and queued.
        if (match.CurrentGameState == Match.GameState.SelectTalents) {
            finalGameState.controllerDirection = Vector2.zero;
            finalGameState.doBlock = false;
            finalGameState.doDash = false;
            finalGameState.doJump = false;
            finalGameState.doGoodBlessing = false;
            finalGameState.doLaunch = false;
        }
        // delayFrame - 1 is the raw frame delay from SyncClock, without the extra frame added in
        // FixedUpdate.
        heroNetwork.SendNewMovement(finalGameState.position, finalGameState.controllerDirection, delayFrame - 1, SyncClock.Instance.GetDelayTime(), finalGameState.speed, finalGameState.speedCoef, finalGameState.velocity, finalGameState.currentStamina, finalGameState.currentEnergy);
        queueFinalDirection.Enqueue(finalGameState);
    }

    /// <summary>
    /// Freeing the visual drops every queued snapshot, so stale positions cannot be replayed onto
    /// it afterwards.
    /// </summary>
    public void FreeVisual(bool active) {
        visualIsFree = active;
        if (active) {
            queueFinalDirection.Clear();
        }
    }

    /// <summary>
    /// Input is accepted only while active, not paused, not in talent selection, and while no chat
    /// message is being typed.
    /// </summary>
    private bool CanOperate() {
        if (active && !pause && match.CurrentGameState != Match.GameState.SelectTalents) {
            if (chatSystemManager == null || (chatSystemManager != null && !chatSystemManager.IsWriting())) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Holding the ball with mouse aiming re-aims at the cursor. Not holding the ball clears
    /// movement. Holding the ball with a pad leaves direction as it is.
    /// </summary>
    public void resetDirections(bool haveBall) {
        if (haveBall) {
            if (lastMoveMouse) {
                MouseMovement(0, 0);
            }
        } else {
            direction = Vector2.zero;
        }
    }

    /// <summary>
    /// Casts up to 50 units from the cursor and uses every hit on the MouseReference layer,
    /// flattened to y = 0, to get a direction from the hero's reference point. With the ball it
    /// becomes the aim direction; without it, it is filtered by CheckNormalLaunchDirection and
    /// stored as the secondary direction.
    /// </summary>
    private void MouseMovement(float xDirection = 0f, float yDirection = 0f) {
        if (CanOperate()) {
            lastMoveMouse = true;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            RaycastHit[] rch = Physics.RaycastAll(ray, 50);
            for (int i = 0; i < rch.Length; i++) {
                if (rch[i].collider.gameObject.layer == LayerMask.NameToLayer("MouseReference")) {
                    Vector3 position = rch[i].point;
                    position.y = 0;
                    Vector3 heroPosition = heroCharacter.GetPositionReference();
                    heroPosition.y = 0;
                    Vector3 connectionVector = position - heroPosition;
                    Vector2 newDirection = new Vector2(connectionVector.x, connectionVector.z).normalized;
                    if (heroCharacter.HaveBall(true)) {
                        direction = newDirection;
                        heroCharacter.SetLastDirection(newDirection);
                    } else {
                        newDirection = heroCharacter.heroCondition.CheckNormalLaunchDirection(newDirection);
                        heroCharacter.SetSecondaryLastDirection(newDirection);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Keyboard input moves the hero only without the ball; with the ball the mouse does the
    /// aiming.
    /// </summary>
    public void KeyboardMovement(float xDirection, float yDirection) {
        if (!heroCharacter.HaveBall(true)) {
            ApplyMainDirection(xDirection, yDirection, false);
        }
    }

    bool lastMoveMouse = false;

    /// <summary>
    /// Pad input turns off mouse aiming; while the ball is held, the stick direction is converted
    /// into an aim direction.
    /// </summary>
    public void PADMovement(float xDirection, float yDirection) {
        lastMoveMouse = false;
        ApplyMainDirection(xDirection, yDirection, heroCharacter.HaveBall(true));
    }

    /// <summary>
    /// The y sign is flipped here and flipped back in ApplyMainDirection, so an AI vector's y
    /// passes through unchanged while pad and keyboard y is inverted.
    /// </summary>
    public void IAMovement(Vector2 direction) {
        ApplyMainDirection(direction.x, -direction.y, heroCharacter.HaveBall(true));
    }

    private void ApplyMainDirection(float xDirection, float yDirection, bool aimDirection) {
        if (CanOperate()) {
            direction = NormalizeDirection(new Vector2(xDirection, -yDirection));
            if (aimDirection) {
                direction = heroCharacter.heroCondition.ConvertPADDirection(direction);
            }
            heroCharacter.SetLastDirection(direction);
        }
    }

    /// <summary>
    /// Right-stick input for the secondary direction, which is converted and then filtered for
    /// normal launches just like the mouse path.
    /// </summary>
    void SecondaryPADDirection(float xDirection, float yDirection) {
        if (!active) {
            xDirection = 0;
            yDirection = 0;
        }

        if (CanOperate()) {
            Vector2 newDirection = NormalizeDirection(new Vector2(xDirection, -yDirection));
            newDirection = heroCharacter.heroCondition.ConvertPADDirection(newDirection);
            newDirection = heroCharacter.heroCondition.CheckNormalLaunchDirection(newDirection);
            heroCharacter.SetSecondaryLastDirection(newDirection);
        }
    }

    /// <summary>
    /// Truncates each axis toward zero to one decimal, then normalizes. (0.57, -0.83) becomes (0.5,
    /// -0.8), about (0.53, -0.85). Any axis below 0.1 in magnitude becomes 0, and an all-zero
    /// result stays zero.
    /// </summary>
    private Vector2 NormalizeDirection(Vector2 direction) {
        direction.x = ((int)(direction.x * 10)) / 10f;
        direction.y = ((int)(direction.y * 10)) / 10f;
        return direction.normalized;
    }

    /// <summary>
    /// Online, the jump is sent with the delay converted to seconds (delay frames × fixedDeltaTime)
    /// together with current stamina; doJump plays the jump effect when the state is replayed.
    /// </summary>
    public void Jump() {
        if (CanOperate()) {
            if (heroCharacter.CheckJump()) {
                if (gameSettings.GameNetworkSettings.onlineMode) {
                    heroNetwork.SendJump(SyncClock.Instance.GetDelayFrames() * Time.fixedDeltaTime, heroCharacter.currentStamina);
                }
                heroCharacter.Jump();
                doJump = true;
            }
        }
    }

    public void Dash() {
        if (CanOperate()) {
            if (heroCharacter.CheckDash()) {
                heroCharacter.Dash(true);
            }
        }
    }

    /// <summary>
    /// The direction is kept in blockDirection, because CheckActionDelay reads this field when it
    /// plays the block effect later.
    /// </summary>
    public void Block() {
        if (CanOperate()) {
            if (heroCharacter.CheckBlock()) {
                blockDirection = direction;
                heroCharacter.Block(blockDirection);
            }
        }
    }

    void GodBlessing() {
        if (CanOperate()) {
            if (heroCharacter.CheckGodBlessing()) {
                heroCharacter.GodBlessing();
            }
        }
    }

    private void OnEndPossesionEvent(HeroLaunchData launchData) {
        doLaunch = true;
        lastLaunchData = launchData;
    }

    /// <summary>
    /// Replays stacked actions in the order they were raised, then empties the list. It is meant to
    /// run once the pending confirmation has cleared; otherwise the actions would be stacked again.
    /// </summary>
    public void ApplyStackActions() {
        for (int i = 0; i < stackActionsWaitingForConfirm.Count; i++) {
            switch (stackActionsWaitingForConfirm[i]) {
                case 1:
                    NormalLaunch();
                    break;
                case 2:
                    EffectLaunch();
                    break;
                case 3:
                    ParabolicLaunch();
                    break;
                case 4:
                    Pass();
                    break;
                case 5:
                    ParabolicPass();
                    break;
                case 6:
                    Basic();
                    break;
                case 7:
                    Ultimate();
                    break;
            }
        }
        stackActionsWaitingForConfirm.Clear();
    }

    public void ClearStackActions() {
        if (stackActionsWaitingForConfirm != null) {
            stackActionsWaitingForConfirm.Clear();
        }
    }

    /// <summary>
    /// Codes 1–5 come from casting the launch type in Launch; 6 and 7 come from Basic and Ultimate.
    /// </summary>
    public void StackActionWaitingForConfirm(int action) {
        stackActionsWaitingForConfirm.Add(action);
    }

    /// <summary>
    /// An automatic normal launch in the condition's default direction. It skips CanOperate, so it
    /// works while paused or inactive, but not after the match has ended.
    /// </summary>
    public void ForcedLaunch() {
        if (match.CurrentGameState == Match.GameState.Ended) {
            return;
        }
        HeroNormalLaunchData launchData = new HeroNormalLaunchData();
        launchData.type = HeroLaunchData.LaunchType.normal;
        launchData.automatic = true;
        if (heroCharacter.CheckLaunch(launchData)) {
            launchData.direction = heroCondition.GetDefaultDirection();
            heroCharacter.PrepareLaunch(launchData);
            doLaunch = launchData.isLaunchHero;
            lastLaunchData = launchData;
        }
    }

    /// <summary>
    /// Non-hero launches skip CheckLaunch. While a confirmation is pending, only the type code is
    /// stacked and the launch data is dropped; otherwise the launch is aimed at the current
    /// direction. Pass launches are counted first, and doLaunch is set only for hero launches.
    /// </summary>
    public void Launch(HeroLaunchData launchData) {
        if (CanOperate()) {
            if (!launchData.isLaunchHero || heroCharacter.CheckLaunch(launchData)) {
                if (heroCharacter.waitingActionConfirm) {
                    StackActionWaitingForConfirm((int)launchData.type);
                } else {
                    launchData.direction = direction;
                    if (launchData.isPass) {
                        match.UpdatePassCount(launchData);
                    }
                    heroCharacter.PrepareLaunch(launchData);
                    doLaunch = launchData.isLaunchHero;
                    lastLaunchData = launchData;
                }
            }
        }
    }

    public void NormalLaunch() {
        if (CanOperate()) {
            HeroLaunchData launchData = new HeroNormalLaunchData();
            Launch(launchData);
        }
    }

    public void EffectLaunch() {
        if (CanOperate()) {
            HeroLaunchData launchData = new HeroEffectLaunchData();
            Launch(launchData);
        }
    }

    public void ParabolicLaunch() {
        if (CanOperate()) {
            HeroLaunchData launchData = new HeroParabolicLaunchData();
            Launch(launchData);
        }
    }

    /// <summary>
    /// Tags the launch with the player number and goes ahead only if the match pass rules accept
    /// it.
    /// </summary>
    public void Pass() {
        if (CanOperate()) {
            HeroNormalLaunchData launchData = new HeroNormalLaunchData();
            launchData.isPass = true;
            launchData.player = heroCharacter.GetPlayerNumber();
            if (match.CheckPassRules(launchData)) {
                Launch(launchData);
            }
        }
    }

    /// <summary>
    /// The given direction replaces the stored one and stays in effect after the pass.
    /// </summary>
    public void Pass(Vector2 direction) {
        this.direction = direction;
        Pass();
    }

    public void ParabolicPass(Vector2 direction) {
        this.direction = direction;
        ParabolicPass();
    }

    public void ParabolicPass() {
        if (CanOperate()) {
            HeroParabolicLaunchData launchData = new HeroParabolicLaunchData();
            launchData.isPass = true;
            launchData.player = heroCharacter.GetPlayerNumber();
            if (match.CheckPassRules(launchData)) {
                Launch(launchData);
            }
        }
    }

    /// <summary>
    /// Skills.Check(true) gates the basic skill. Holding the ball fires the offensive variant and
    /// marks it as used in this possession; otherwise the defensive variant fires.
    /// OnHeroLaunchSkill is raised only when the skill actually starts, not when it is stacked.
    /// </summary>
    public void Basic() {
        if (CanOperate()) {
            if (heroCharacter.Skills.Check(true)) {
                if (heroCharacter.waitingActionConfirm) {
                    StackActionWaitingForConfirm(6);
                } else {
                    if (heroCharacter.HaveBall(false)) {
                        heroCharacter.launchSkillInCurrentPosesion = true;
                        heroCharacter.Skills.Event(new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.StartSkill));
                    } else {
                        heroCharacter.Skills.Event(new SkillData(SkillData.SkillType.BasicDefensive, SkillData.EventType.StartSkill));
                    }
                    if (OnHeroLaunchSkill != null) {
                        OnHeroLaunchSkill();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same flow as Basic, except Check(false) is used and the ultimate variants fire.
    /// </summary>
    public void Ultimate() {
        if (CanOperate()) {
            if (heroCharacter.Skills.Check(false)) {
                if (heroCharacter.waitingActionConfirm) {
                    StackActionWaitingForConfirm(7);
                } else {
                    if (heroCharacter.HaveBall(false)) {
                        heroCharacter.launchSkillInCurrentPosesion = true;
                        heroCharacter.Skills.Event(new SkillData(SkillData.SkillType.UltimateOffensive, SkillData.EventType.StartSkill));
                    } else {
                        heroCharacter.Skills.Event(new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.StartSkill));
                    }
                    if (OnHeroLaunchSkill != null) {
                        OnHeroLaunchSkill();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The score is not shown in LocalCasual games; hiding it has no such condition.
    /// </summary>
    private void ShowScore() {
        if (active && !pause && gameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.LocalCasual && scoreManager != null) {
            scoreManager.ShowScore();
        }
    }

    private void HideScore() {
        if (active && !pause && scoreManager != null) {
            scoreManager.HideScore();
        }
    }

    /// <summary>
    /// Hotkeys are ignored before the match starts, during talent selection, and while chat is
    /// being typed.
    /// </summary>
    private void SendHotKey(int hotKeyNumber) {
        if (match.CurrentGameState == Match.GameState.NOT_STARTED || match.CurrentGameState == Match.GameState.SelectTalents) {
            return;
        }
        if (chatSystemManager != null && !chatSystemManager.IsWriting()) {
            chatSystemManager.SendHotKey(hotKeyNumber);
        }
    }

    /// <summary>
    /// Plays the effects recorded in a dequeued snapshot, so each effect appears after the same
    /// delay as the movement.
    /// </summary>
    private void CheckActionDelay(FinalGameState finalGameState) {
        if (finalGameState.doGoodBlessing) {
            heroVisual.GodBlessingEffect();
        }
        if (finalGameState.doJump) {
            heroVisual.JumpEffect();
        }
        if (finalGameState.doBlock) {
            heroVisual.BlockEffect(blockDirection);
        }
        if (finalGameState.doDash) {
            heroVisual.DashEffect();
        }
    }

    public ControlTypes GetControlType() {
        return controlType;
    }

    /// <summary>
    /// "Keyboard" gives KeyboardMouse; any other string gives Pad.
    /// </summary>
    void ChangeControlType(string type) {
        switch (type) {
            case "Keyboard":
                controlType = ControlTypes.KeyboardMouse;
                break;
            default:
                controlType = ControlTypes.Pad;
                break;
        }
    }

    /// <summary>
    /// Only for the local player. With padIndex 1, Players[0] also gets the keyboard and mouse
    /// handlers, then Players[padIndex] gets the pad handlers and the control type starts as Pad.
    /// With padIndex 0, Players[0] gets only the pad handlers.
    /// </summary>
    public void HandlesEvents() {
        if (controlSettings == null || !heroNetwork.isLocalPlayer) {
            return;
        }
		if (alreadySuscribed) {
			return;
		}
        alreadySuscribed = true;
        if (controlSettings.Players.Count > 0 && padIndex == 1) {
            controlSettings.Players[0].controlledByIa = heroCharacter.heroController.ControllingEntity == EntityTypes.Human ? false : true;
            controlSettings.Players[0].Movement += KeyboardMovement;
            controlSettings.Players[0].MovementUnity.AddListener(() => ChangeControlType("Keyboard"));
            controlSettings.Players[0].Direction += MouseMovement;
            controlSettings.Players[0].Jump += Jump;
            controlSettings.Players[0].Dash += Dash;
            controlSettings.Players[0].Block += Block;
            controlSettings.Players[0].GodBlessing += GodBlessing;
            controlSettings.Players[0].NormalLaunch += NormalLaunch;
            controlSettings.Players[0].EffectLaunch += EffectLaunch;
            controlSettings.Players[0].ParabolicLaunch += ParabolicLaunch;
            controlSettings.Players[0].Pass += Pass;
            controlSettings.Players[0].ParabolicPass += ParabolicPass;
            controlSettings.Players[0].Basic += Basic;
            controlSettings.Players[0].Ultimate += Ultimate;
            controlSettings.Players[0].ActivateScore += ShowScore;
            controlSettings.Players[0].DeactivateScore += HideScore;
            // Hotkey listeners are added only online, which matches the online-only removal in
            // UnHandlesEvents.
            if (gameSettings.GameNetworkSettings.onlineMode) {
                controlSettings.Players[0].HotKey1.AddListener(() => SendHotKey(1));
                controlSettings.Players[0].HotKey2.AddListener(() => SendHotKey(2));
                controlSettings.Players[0].HotKey3.AddListener(() => SendHotKey(3));
                controlSettings.Players[0].HotKey4.AddListener(() => SendHotKey(4));
            }
        }

        if (controlSettings.Players.Count > padIndex) {
            controlSettings.Players[padIndex].controlledByIa = heroCharacter.heroController.ControllingEntity == EntityTypes.Human ? false : true;
            controlSettings.Players[padIndex].Movement += PADMovement;
            controlSettings.Players[padIndex].MovementUnity.AddListener(() => ChangeControlType("PAD"));
            ChangeControlType("PAD");
            controlSettings.Players[padIndex].Direction += SecondaryPADDirection;
            controlSettings.Players[padIndex].Jump += Jump;
            controlSettings.Players[padIndex].Dash += Dash;
            controlSettings.Players[padIndex].Block += Block;
            controlSettings.Players[padIndex].GodBlessing += GodBlessing;
            controlSettings.Players[padIndex].NormalLaunch += NormalLaunch;
            controlSettings.Players[padIndex].EffectLaunch += EffectLaunch;
            controlSettings.Players[padIndex].ParabolicLaunch += ParabolicLaunch;
            controlSettings.Players[padIndex].Pass += Pass;
            controlSettings.Players[padIndex].ParabolicPass += ParabolicPass;
            controlSettings.Players[padIndex].Basic += Basic;
            controlSettings.Players[padIndex].Ultimate += Ultimate;
            controlSettings.Players[padIndex].ActivateScore += ShowScore;
            controlSettings.Players[padIndex].DeactivateScore += HideScore;
            if (gameSettings.GameNetworkSettings.onlineMode) {
                controlSettings.Players[padIndex].HotKey1.AddListener(() => SendHotKey(1));
                controlSettings.Players[padIndex].HotKey2.AddListener(() => SendHotKey(2));
                controlSettings.Players[padIndex].HotKey3.AddListener(() => SendHotKey(3));
                controlSettings.Players[padIndex].HotKey4.AddListener(() => SendHotKey(4));
            }
        }
    }

    /// <summary>
    /// Mirrors HandlesEvents. RemoveAllListeners clears every runtime listener on those
    /// UnityEvents, not only the ones added here.
    /// </summary>
    void UnHandlesEvents() {
        if (controlSettings == null || !heroNetwork.isLocalPlayer) {
            return;
        }
        if (!alreadySuscribed) {
            return;
        }
        alreadySuscribed = false;
        if (controlSettings.Players.Count > 0 && padIndex == 1) {
            controlSettings.Players[0].Movement -= KeyboardMovement;
            controlSettings.Players[0].MovementUnity.RemoveAllListeners();
            controlSettings.Players[0].Direction -= MouseMovement;
            controlSettings.Players[0].Jump -= Jump;
            controlSettings.Players[0].Dash -= Dash;
            controlSettings.Players[0].Block -= Block;
            controlSettings.Players[0].GodBlessing -= GodBlessing;
            controlSettings.Players[0].NormalLaunch -= NormalLaunch;
            controlSettings.Players[0].EffectLaunch -= EffectLaunch;
            controlSettings.Players[0].ParabolicLaunch -= ParabolicLaunch;
            controlSettings.Players[0].Pass -= Pass;
            controlSettings.Players[0].ParabolicPass -= ParabolicPass;
            controlSettings.Players[0].Basic -= Basic;
            controlSettings.Players[0].Ultimate -= Ultimate;
            controlSettings.Players[0].ActivateScore -= ShowScore;
            controlSettings.Players[0].DeactivateScore -= HideScore;
            if (gameSettings.GameNetworkSettings.onlineMode) {
                controlSettings.Players[0].HotKey1.RemoveAllListeners();
                controlSettings.Players[0].HotKey2.RemoveAllListeners();
                controlSettings.Players[0].HotKey3.RemoveAllListeners();
                controlSettings.Players[0].HotKey4.RemoveAllListeners();
            }
        }

        if (controlSettings.Players.Count > padIndex) {
            controlSettings.Players[padIndex].Movement -= PADMovement;
            controlSettings.Players[padIndex].MovementUnity.RemoveAllListeners();
            controlSettings.Players[padIndex].Direction -= SecondaryPADDirection;
            controlSettings.Players[padIndex].Jump -= Jump;
            controlSettings.Players[padIndex].Dash -= Dash;
            controlSettings.Players[padIndex].Block -= Block;
            controlSettings.Players[padIndex].GodBlessing -= GodBlessing;
            controlSettings.Players[padIndex].NormalLaunch -= NormalLaunch;
            controlSettings.Players[padIndex].EffectLaunch -= EffectLaunch;
            controlSettings.Players[padIndex].ParabolicLaunch -= ParabolicLaunch;
            controlSettings.Players[padIndex].Pass -= Pass;
            controlSettings.Players[padIndex].ParabolicPass -= ParabolicPass;
            controlSettings.Players[padIndex].Basic -= Basic;
            controlSettings.Players[padIndex].Ultimate -= Ultimate;
            controlSettings.Players[padIndex].ActivateScore -= ShowScore;
            controlSettings.Players[padIndex].DeactivateScore -= HideScore;
            if (gameSettings.GameNetworkSettings.onlineMode) {
                controlSettings.Players[padIndex].HotKey1.RemoveAllListeners();
                controlSettings.Players[padIndex].HotKey2.RemoveAllListeners();
                controlSettings.Players[padIndex].HotKey3.RemoveAllListeners();
                controlSettings.Players[padIndex].HotKey4.RemoveAllListeners();
            }
        }
    }

    /// <summary>
    /// Pausing blocks movement and clears direction; unpausing only unblocks, so the hero stays
    /// still until new input arrives.
    /// </summary>
    public void setPause(bool pause) {
        if (pause) {
            heroMovement.BlockMove(true, true);
            direction = Vector2.zero;
        } else {
            heroMovement.UnblockMove();
        }
        this.pause = pause;
    }

    /// <summary>
    /// Deactivating also clears direction, so the hero does not keep moving on its last input.
    /// </summary>
    public void SetActiveHeroControls(bool active) {
        this.active = active;
        if (!active) {
            direction = Vector2.zero;
        }
    }

    /// <summary>
    /// Only human-controlled heroes subscribe to input; detaching always runs, and the
    /// alreadySuscribed guard makes it harmless when nothing is attached.
    /// </summary>
    public void SetAttachHeroControls(bool active) {
        if (active) {
            if (heroCharacter.heroController.ControllingEntity == EntityTypes.Human) {
                HandlesEvents();
            }
        } else {
            UnHandlesEvents();
        }
    }
}

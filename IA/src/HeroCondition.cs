/*
 * Tracks a hero's timed states and turns stick input into launch data, then carries each launch
 * from preparation to ball release. Initialize must run first: it wires the sibling components,
 * registers this object on the HeroNetwork, creates the StateManager that FixedUpdate ticks, and
 * sets the default direction from the team. A launch goes through PrepareLaunch and LoadLaunchData
 * (direction correction, distances, combo bonus, delay). Online it is sent after recoil
 * prediction; offline it is handed to heroCharacter.ConfirmLaunch. ConfirmLaunch starts the launch
 * coroutine, and FinishLaunch later gives the data to the ball and unblocks movement. State
 * coefficients also scale movement speed.
 */
using UnityEngine;
using HeroStates;

public class HeroCondition : MonoBehaviour
{

    public delegate void InmuneCollision();
    public delegate void OnHeroLaunchConfirmed(HeroLaunchData data);

    /// <summary>
    /// Raised only by InmunityActivation, and only when at least one handler is subscribed.
    /// </summary>
    public event InmuneCollision OnInmuneCollision;
    /// <summary>
    /// Raised in ContinueLaunch with the caller's launch data, while the launch coroutine gets a
    /// clone of it.
    /// </summary>
    public event OnHeroLaunchConfirmed onHeroLaunchConfirmed;

    public HeroCharacter heroCharacter { get; private set; }
    public HeroNetwork heroNetwork { get; private set; }
    public HeroMovement heroMovement { get; private set; }
    public HeroVisual heroVisual { get; private set; }
    public HeroStates.StateManager StateManager { get; private set; }

    /// <summary>
    /// Stays false when GameNetworkSettings is null. It decides whether PrepareLaunch sends over
    /// the network or confirms locally, and it gates offline skill modifiers and achievements.
    /// </summary>
    bool isOnline;
    /// <summary>
    /// LoadLaunchData copies these distances into non-pass launches; parabolic launches use
    /// parabolicLaunchDistance for both normal and critic.
    /// </summary>
    public float normalLaunchDistance;
    public float criticLaunchDistance;
    public float parabolicLaunchDistance;
    public bool bonificateNextLaunch = false;
    public bool bonificateLaunch = false;

    /// <summary>
    /// Only written by SetCombination and read by HaveCombination.
    /// </summary>
    private bool haveCombination = false;
    public HUDCombination currentCombination = null;

    private Transform stateReference1 = null;
    private Transform stateReference2 = null;
    private Transform stateReference3 = null;

    /// <summary>
    /// Right for team 1 and left for every other team. It replaces a zero stick input and serves as
    /// the reference axis for normal and effect launches.
    /// </summary>
    private Vector2 defaultDirection;

    /// <summary>
    /// Holds the last coroutine started by ContinueLaunch so that BreakLaunch can stop it.
    /// </summary>
    public Coroutine launchRoutine;

    public Transform myTransform;
    public Rigidbody myRigidBody;

    /// <summary>
    /// Achievement streak counters; they only change for the local player in online mode.
    /// </summary>
    private int achievementsTripleComboCounter = 0;
    private int achievementsComboCounter = 0;

    private int nextStateID = 0;

    private GameSettings gameSettings;
    private SoundManager soundManager;
    private Match match;
    private TestLauncherController testLauncherController;
    private MetricsController metricsController;
    private ExternalAPISManager externalAPISManager;

    /// <summary>
    /// Must be called before the first FixedUpdate, because StateManager is created here. It
    /// assigns heroNetwork.heroCondition so the network side can reach back into this component.
    /// </summary>
    public void Initialize(HeroNetwork heroNet, GameSettings gameSettings, Match match, SoundManager soundManager, TestLauncherController testLauncherController, MetricsController metricsController, ExternalAPISManager externalAPISManager)
    {
        this.gameSettings = gameSettings;
        this.soundManager = soundManager;
        this.match = match;
        this.testLauncherController = testLauncherController;
        this.metricsController = metricsController;
        this.externalAPISManager = externalAPISManager;
        myTransform = transform;
        heroMovement = GetComponent<HeroMovement>();
        heroCharacter = GetComponent<HeroCharacter>();
        heroNetwork = heroNet;
        myRigidBody = GetComponent<Rigidbody>();

        // Without network settings isOnline keeps its default of false, so launches are confirmed
        // locally.
        if (gameSettings.GameNetworkSettings != null)
        {
            isOnline = gameSettings.GameNetworkSettings.onlineMode;
        }

        heroNetwork = heroNet;
        heroNetwork.heroCondition = this;

        if (heroCharacter != null)
            heroVisual = heroCharacter.heroVisual;
        else
            heroVisual = GetComponent<HeroVisual>();

        // Built after heroNetwork is assigned, since the manager receives it.
        StateManager = new HeroStates.StateManager(heroNetwork, gameSettings, soundManager);
        SetDefaultDirection(heroCharacter.GetTeam());
    }

    void FixedUpdate()
    {
        // States are updated on the physics step, so their timing follows the fixed frame rate,
        // not the render rate.
        StateManager.UpdateStates();
    }

    public void InmunityActivation()
    {
        if (OnInmuneCollision != null) OnInmuneCollision();
    }

    /// <summary>
    /// For the local player the state is marked to notify by default. If the hero is mid-skill and
    /// that skill has a stop variant, the skill is stopped instead. Otherwise, a releaseBall
    /// request records the local delay and drops the ball. The drop happens only if the hero holds
    /// it and is not already launching; if not, releaseBall is cleared so the state reports that
    /// nothing was released.
    /// </summary>
    public void StopActions(StateData state)
    {
        if (heroNetwork.isLocalPlayer)
        {
            state.notify = true;
            if (heroCharacter.IsSkilling() && heroCharacter.Skills.HasStopSkill(heroCharacter.skilling))
            {
                SkillData stopData = new SkillData(heroCharacter.skilling, SkillData.EventType.StopSkill);
                stopData.fromState = state;
                stopData.isLocal = heroNetwork.isLocalPlayer;
                state.stopSkill = true;
                state.notify = false; //No notifica porque hace el StopSkill y esto envía el rootState y manda a stopear la habilidad sin voluntad
                heroCharacter.Skills.Stop(stopData);
            }
            else if (state.releaseBall)
            {
                // The delay is taken before the action so the same value is used both in the
                // action and in the state data.
                state.localDelay = SyncClock.Instance.GetDelayTime();
                // Create Action
                if (heroCharacter.HaveBall(false) && !heroCharacter.IsLauching())
                {
                    ReleaseBall releaseBallAction = new ReleaseBall(gameSettings, heroCharacter.ballController, heroCharacter);
                    releaseBallAction.DoAction(myTransform.position, true, state.localDelay, state.remoteDelay, 0);
                }
                else
                {
                    state.releaseBall = false;
                }
            }

        }
        else
        {
            // Create Action
            if(state.releaseBall)
            {
                ReleaseBall releaseBallAction = new ReleaseBall(gameSettings, heroCharacter.ballController, heroCharacter);

                // Remote copies delay the release by the trip time plus the remote delay, both
                // converted to frames, minus the ball's otherLaunchApplyDelay. Example: a trip of
                // 3 frames, a remote delay of 2 frames and an apply delay of 1 give a first delay
                // of 4 frames.
                int relative_firstDelay = SyncClock.DelayToFrames(state.tripTime) + (SyncClock.DelayToFrames(state.remoteDelay) - heroCharacter.ballController.ballControllerParameters.otherLaunchApplyDelay);
                releaseBallAction.DoAction(myTransform.position, true, state.localDelay, state.remoteDelay, relative_firstDelay);
            }
        }
    }

    /// <summary>
    /// The accelerate total minus the slow total forms one coefficient, and the result is speed
    /// times one plus that coefficient. The result is clamped to the dash or the movement range.
    /// Example: speed 10, accelerate 0.3 and slow 0.5 give a coefficient of -0.2, so 8 before
    /// clamping. A coefficient below -1 would go negative and is lifted to the minimum.
    /// </summary>
    public float ApplySpeedCoefCondition(float speed, bool dash = false)
    {
        float speedCoef = 0;
        if(StateManager.IsActive(StateData.Type.Accelerate))
            speedCoef = StateManager.GetTotalStateCoef(StateData.Type.Accelerate);
        if (StateManager.IsActive(StateData.Type.Slow))
            speedCoef -= StateManager.GetTotalStateCoef(StateData.Type.Slow);

        float resultSpeed = speed + speed*speedCoef;
        
        if(dash)
            resultSpeed = Mathf.Clamp(resultSpeed, gameSettings.HeroSettings.dashMinSpeed, gameSettings.HeroSettings.dashMaxSpeed);
        else
            resultSpeed = Mathf.Clamp(resultSpeed, gameSettings.HeroSettings.movementMinSpeed, gameSettings.HeroSettings.movementMaxSpeed);

        return resultSpeed;
    }

    public void SetDefaultDirection(int team)
    {
        if (team == 1)
            defaultDirection = Vector2.right;
        else
            defaultDirection = Vector2.left;
    }

    public Vector2 GetDefaultDirection()
    {
        return defaultDirection;
    }

    /// <summary>
    /// A zero input falls back to the default direction. A purely vertical input is nudged 0.001
    /// toward the team's side so that a horizontal reference can be chosen. The angle to the
    /// horizontal reference on the input's side is at most 90, and it is divided by
    /// ratioConversionLaunchAngle. Example: input (1,1) gives 45; with a ratio of 3 it becomes 15,
    /// so the result is 15 degrees above the right axis.
    /// </summary>
    public Vector2 ConvertPADDirection(Vector2 direction)
    {
        if (direction == Vector2.zero)
            direction = defaultDirection;

        // Fix for direction vectror to pure vertical direction
        if (direction.x == 0)
            direction.x = heroCharacter.GetTeam() == 1 ? 0.001f : -0.001f;

        //Obtiene el angulo contra la direccion por defecto
        Vector2 referenceDirection = direction.x > 0 ? Vector2.right : Vector2.left;
        float angle = Vector2.Angle(direction, referenceDirection);

        //Conversion de proporciones para acortar el angulo del PAD sobre un círculo
        angle = angle / gameSettings.HeroSettings.ratioConversionLaunchAngle;

        return GetDirectionFromAngle(angle, direction, referenceDirection);
    }

    /// <summary>
    /// Expects an unsigned deviation. Unity's positive Y rotation turns the right axis toward
    /// negative z, so the sign is flipped for inputs pointing up-right or down-left. This keeps the
    /// rotated reference on the same vertical side as the input. The result has the reference's
    /// unit length, with z mapped back to y.
    /// </summary>
    public Vector2 GetDirectionFromAngle(float angle, Vector2 direction, Vector2 referenceDirection)
    {
        //Modifica el signo para que el angulo quede del lado negativo hacia abajo (segun el sentido horario para los angulos)
        if ((direction.x > 0 && direction.y > 0) || (direction.x < 0 && direction.y < 0))
            angle *= -1;

        //Rota la direccion recibida, según el angulo de desviación especificado
        Vector3 newDirection = Quaternion.Euler(0, angle, 0) * new Vector3(referenceDirection.x, 0, referenceDirection.y);
        return new Vector2(newDirection.x, newDirection.z);
    }

    /// <summary>
    /// Angles up to maxLaunchAngle from the default direction pass through. Larger ones are clamped
    /// to the limit, using a positive value for inputs up to 90 degrees away and a negative value
    /// beyond that. Example: team 1, max 60, input (0.5,1) measures about 63.4 and becomes 60. The
    /// quadrant flip then yields about (0.5,0.87), pointing up.
    /// </summary>
    public Vector2 CheckNormalLaunchDirection(Vector2 direction)
    {
        if (direction == Vector2.zero)
            direction = defaultDirection;

        //Obtiene el angulo contra la direccion por defecto
        float angle = Vector2.Angle(direction, defaultDirection);

        //Si no está dentro los 180 grados, lo corrige
        if (angle > gameSettings.HeroSettings.maxLaunchAngle)
        {
            //Corrige el angulo y modifica su signo para ser consistente con la dirección (positiva es hacia arriba y negativa hacia abajo)
            if (angle <= 90f)
                angle = gameSettings.HeroSettings.maxLaunchAngle;
            else
                angle = -gameSettings.HeroSettings.maxLaunchAngle;
        }

        return GetDirectionFromAngle(angle, direction, defaultDirection);
    }

    /// <summary>
    /// The input only sets the two flags; the returned direction is always defaultDirection. The
    /// angle gets the sign of the input's y. Example with maxEffectOpenAngle 45: 30 is open and up,
    /// -60 is closed and down, 120 is closed and up.
    /// </summary>
    private Vector2 CheckEffectLaunchDirection(Vector2 direction, ref bool isClosedEffect, ref bool isUpForce)
    {
        if (direction == Vector2.zero)
            direction = defaultDirection;

        //Obtiene el angulo contra la direccion por defecto
        float angle = Vector2.Angle(direction, defaultDirection);

        // A y of exactly zero keeps a positive angle, so a flat input counts as upward.
        if (direction.y < 0)
            angle *= -1;

        if (angle > gameSettings.HeroSettings.maxEffectOpenAngle)
        {           
            isClosedEffect = true;
            isUpForce = true;
        }
        else if (angle >= 0 && angle <= gameSettings.HeroSettings.maxEffectOpenAngle)
        {
            isClosedEffect = false;
            isUpForce = true;
        }
        else if (angle < 0 && angle >= -gameSettings.HeroSettings.maxEffectOpenAngle)
        {
            isClosedEffect = false;
            isUpForce = false;
        }
        else
        {
            isClosedEffect = true;
            isUpForce = false;
        }

        return defaultDirection;
    }

    /// <summary>
    /// The reference axis follows the input's horizontal side, so the measured angle is between 0
    /// and 90. That angle is passed through WoRTools.InverseClamp with a band centred on 90
    /// degrees, of half-width angleToPerpendicular, before being turned back into a direction.
    /// </summary>
    public Vector2 CheckPassDirection(Vector2 direction)
    {
        if (direction == Vector2.zero)
            direction = defaultDirection;

        //Obtiene el angulo contra la dirección por defecto
        Vector2 referenceDirection = direction.x > 0 ? Vector2.right : Vector2.left;
        float angle = Vector2.Angle(direction, referenceDirection);

        angle = WoRTools.InverseClamp(angle, 90 - gameSettings.HeroSettings.angleToPerpendicular, 90 + gameSettings.HeroSettings.angleToPerpendicular);

        return GetDirectionFromAngle(angle, direction, referenceDirection);
    }

    /// <summary>
    /// Stops only the coroutine last stored in launchRoutine; does nothing when none was started.
    /// </summary>
    public void BreakLaunch()
    {
        if (launchRoutine != null)
            StopCoroutine(launchRoutine);
    }

    /// <summary>
    /// Picks a random angle within plus or minus maxLaunchAngle, rotates the default direction
    /// about the vertical axis and returns the normalized XZ result. The direction is not taken
    /// from input.
    /// </summary>
    public Vector2 RandomLaunchDirection()
    {
        //Calcula angulo random
        float angle = Random.Range(-gameSettings.HeroSettings.maxLaunchAngle, gameSettings.HeroSettings.maxLaunchAngle);
        //Rota un vector, para determinar la direccion final
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.up);
        Vector3 newDirection = rotation * new Vector3(defaultDirection.x, 0, defaultDirection.y);
        Vector2 finalDirection = new Vector2(newDirection.x, newDirection.z);
        return finalDirection.normalized;
    }

    /// <summary>
    /// The damage factor is 1 plus damageMultiplicatorCenterGoal times how close the ball is to the
    /// centre line. Example: ratio 0.5, fieldWidth 10 and ball z 3 give 1 + 0.5 × 0.7 = 1.35. A
    /// ball damage of 4 then becomes 5.4 after rounding to one decimal.
    /// </summary>
    private GoalData CalculateGoalData(HeroLaunchData launchData)
    {
        // valor de damage por patada
        float baseDamage = 1;
        float ratioInForwardSpot = gameSettings.MatchSettings.damageMultiplicatorCenterGoal;                       

        Goal goal = match.GetGoal(launchData.team);  
  
        // Aproximacion de la posicion de la patada
        // 1. factor de incremento de daño
        float increases = baseDamage + ratioInForwardSpot * (1 - Mathf.Abs(heroCharacter.ballController.myTransform.position.z) / goal.fieldWidth);
        // 2. Calculo del daño total
        float dmg = Mathf.Round(heroCharacter.ballController.GetDamage() * increases * 10) / 10;
        // The impact point takes the goal's x and the ball's current height and depth.
        Vector3 post = new Vector3(goal.myTransform.position.x, heroCharacter.ballController.myTransform.position.y, heroCharacter.ballController.myTransform.position.z);

        GoalData goalData = new GoalData();
        goalData.goalNumber = launchData.team;
        goalData.playerNumber = heroCharacter.ballController.GetLastPlayer();
        goalData.teamNumber = heroCharacter.ballController.GetLastLaunchTeam();
        goalData.islastLaunchBlock = false;
        goalData.position = post;
        goalData.hp = goal.hp;
        goalData.shield = goal.shield;
        goalData.damage = dmg;
        goalData.damageCoef = increases;
        goalData.isCritic = launchData.isRecoilGoalCritic;
        goalData.isFake = heroCharacter.ballController.ballCondition.skillNatureParameters.fake;
        goalData.preventFinish = false;
        goalData.index = heroCharacter.ballController.ballCondition.skillNatureParameters.index;

        goalData.lifeStealModifier = heroCharacter.ballController.ballCondition.GetLifeStealCoef();

        goalData.CalcStreakAfterGoal(heroCharacter.ballController.GetCurrentStreak(), gameSettings.BallSettings.goalStreakReduction);

        goalData.idBall = launchData.idBall;

        // Uses gameSettings.isOnline here rather than the isOnline field set in Initialize.
        if (gameSettings.isOnline)
            goalData.localClock = PhotonNetwork.timeFloat;

        goalData.localDelay = heroCharacter.ballController.ballControllerParameters.launchApplyFrameDelay;

        return goalData;
    }

    /// <summary>
    /// Runs only while the hero is receding, and is skipped when the match is exactly a Match2 that
    /// is blocking this goal. The normal kick is predicted first, then the critic kick, and the
    /// caller's isCritic value is restored afterwards. The ball's sphere collider is disabled in
    /// every case. GoalData is built only if either prediction hits.
    /// </summary>
    public void CalculateRecoils(HeroLaunchData launchData)
    {
        // Predict if the direction can be Recoil for goal and calculate GoalData
        if (heroMovement.IsReceding())
        {
            if (typeof(Match2) != match.GetType() || !((Match2)match).IsBlockingGoal(launchData.team))
            {
                //Patada Normal
                heroMovement.CalculateBaseAnimationTime(Vector2.zero, launchData);
                // Converts the animation length to fixed frames. Example: 0.5 s at a fixed step of
                // 0.02 gives 25, and the recoil is predicted at frame 24.
                int animationTime = Mathf.RoundToInt(launchData.baseAnimationTime / Time.fixedDeltaTime);

                if (heroMovement.PredictRecoil(launchData.team, animationTime - 1))
                    launchData.isRecoilGoal = true;

                //Patada crítica
                bool wasCritic = launchData.isCritic;
                launchData.isCritic = true;
                heroMovement.CalculateBaseAnimationTime(Vector2.zero, launchData);
                animationTime = Mathf.RoundToInt(launchData.baseAnimationTime / Time.fixedDeltaTime);

                if (heroMovement.PredictRecoil(launchData.team, animationTime - 1))
                    launchData.isRecoilGoalCritic = true;
                launchData.isCritic = wasCritic;
            }
        }

        heroCharacter.ballController.EnableSphereCollider(false);

        if (launchData.isRecoilGoal || launchData.isRecoilGoalCritic)
        {
            launchData.goalData = CalculateGoalData(launchData);
        }
    }

    public void LoadLaunchData(HeroLaunchData launchData)
    {
        // Fix direction
        if (launchData.isPass)
        {
            launchData.direction = CheckPassDirection(launchData.direction);
        }
        else
        {
            // Dispatch uses exact runtime types, so subclasses of these launch data types take the
            // normal branch.
            if (launchData.GetType() != typeof(HeroEffectLaunchData))
            {
                launchData.direction = CheckNormalLaunchDirection(launchData.direction);
            }
            else if (launchData.GetType() == typeof(HeroEffectLaunchData))
            {
                bool isClosedEffect = false; bool isUpForce = false;

                //Le envía la referencia de las variables booleanas para que las inicialice
                launchData.direction = CheckEffectLaunchDirection(launchData.direction, ref isClosedEffect, ref isUpForce);

                ((HeroEffectLaunchData)launchData).isClosedEffect = isClosedEffect;
                ((HeroEffectLaunchData)launchData).isUpForce = isUpForce;
            }

            // Passes skip this block, so their distances are not set here.
            if (launchData.GetType() != typeof(HeroParabolicLaunchData))
            {
                launchData.normalDistance = normalLaunchDistance;
                launchData.criticDistance = criticLaunchDistance;
            }
            else
            {
                launchData.normalDistance = parabolicLaunchDistance;
                launchData.criticDistance = parabolicLaunchDistance;
            }
        }

        // A launch is improved only if it is not a skill and not a pass, and the ball has a combo
        // or the hero is jumping. Bonus values then come from the ball controller; otherwise
        // bonusType is reset to 0.
        if (!launchData.isSkill && (heroCharacter.ballController.HaveCombo() || launchData.isJumping) && !launchData.isPass)
        {
            launchData.isImproved = true;
            heroCharacter.ballController.DetermineBonifications(launchData, heroCharacter.intelectComboIncrement);
        }
        else
        {
            launchData.isImproved = false;
            launchData.bonusType = 0;
        }

        if (launchData.isLaunchHero)
        {
            launchData.position = myTransform.position;
        }

        // Recorded for every launch, including ones that will not be sent.
        launchData.localDelay = SyncClock.Instance.GetDelayTime();

        // Skill modifiers are applied locally only offline.
        if (!isOnline)
        {
            match.skillManagerClient.GetListModifiersSkill(launchData);
        }
    }

    /// <summary>
    /// When isSend is false the data is only loaded and corrected, and no launch starts.
    /// </summary>
    public void PrepareLaunch(HeroLaunchData launchData)
    {
        LoadLaunchData(launchData);

        if (launchData.isSend)
        {
            if (isOnline)
                SendLaunchData(launchData);
            else
            {
                //De también de manera remota, le dice al lanzamiento del hero que confirme el lanzamiento
                heroCharacter.ConfirmLaunch(launchData);
            }
        }

    }

    public void ConfirmLaunch(HeroLaunchData launchData)
    {
        ContinueLaunch(launchData);
    }

    /// <summary>
    /// Only the local player predicts recoils and sends; remote copies ignore this call.
    /// </summary>
    private void SendLaunchData(HeroLaunchData launchData)
    {
        if (heroNetwork.isLocalPlayer)
        {
            CalculateRecoils(launchData);

            heroNetwork.SendLaunch(launchData);
        }
    }

    /// <summary>
    /// The hero's own launch first recomputes its animation time from the default direction. The
    /// ball is then told who launched it and whether it is a pass. The clone is chosen by exact
    /// type among the three launch data classes.
    /// </summary>
    private void ContinueLaunch(HeroLaunchData launchData)
    {
        if (launchData.isLaunchHero)
            heroMovement.CalculateBaseAnimationTime(defaultDirection, launchData);

        heroCharacter.ballController.SetLastLaunchPlayerAndTeam(heroCharacter.GetPlayerNumber(), launchData.team, launchData.isImproved);
        heroCharacter.ballController.ballBaseParameters.isPass = launchData.isPass;

        //Corutina de lanzamiento
        HeroLaunchData cloneLaunchData = null;
        if (launchData.GetType() == typeof(HeroNormalLaunchData))
            cloneLaunchData = ((HeroNormalLaunchData)launchData).CloneSerialized();
        if (launchData.GetType() == typeof(HeroEffectLaunchData))
            cloneLaunchData = ((HeroEffectLaunchData)launchData).CloneSerialized();
        if (launchData.GetType() == typeof(HeroParabolicLaunchData))
            cloneLaunchData = ((HeroParabolicLaunchData)launchData).CloneSerialized();

        // The coroutine handle is kept so BreakLaunch can cancel this launch.
        launchRoutine = StartCoroutine(heroMovement.InitLaunch(cloneLaunchData));// Animation Time Baja al frame Rate del input

        if (onHeroLaunchConfirmed != null)
            onHeroLaunchConfirmed(launchData);

        if (launchData.isLaunchHero)
            heroMovement.SetLaunchDirection(launchData.direction, defaultDirection);

        // Test and metrics hooks are optional and skipped when not provided.
        if (testLauncherController != null)
            testLauncherController.SetComboBonificacion(launchData.speedBonificationCombo, launchData.damageBonificationCombo, heroCharacter.intelectComboIncrement, launchData.bonusType);

        if (metricsController != null)
            metricsController.NewShot(heroCharacter.GetPlayerNumber(), (int)launchData.type, launchData.isImproved);
    }

    /// <summary>
    /// Null data does nothing. The ball is looked up by idBall through Match.Instance, not taken
    /// from heroCharacter. The hero's current vertical velocity is stored in the data first.
    /// Movement is unblocked after the hero's own launch, unless a Root state is active.
    /// </summary>
    public void FinishLaunch(HeroLaunchData launchData, HeroLaunchData.LaunchType type = HeroLaunchData.LaunchType.pass)
    {
        if (launchData != null)
        {
            //Lanza la pelota
            BallController ballController = Match.Instance.manageBall.GetBallController(launchData.idBall);
            launchData.yVelocity = myRigidBody.velocity.y;

            // Must run before Launch, while the ball still holds the previous launch's bonusType.
            AchievementsForCombo(launchData.bonusType, ballController.ballControllerParameters.bonusType);

            ballController.ballCondition.Launch(launchData);

            if (launchData == null || launchData.isLaunchHero)
            {
                heroNetwork.FinishLaunch();

                if (!StateManager.IsActive(StateData.Type.Root))
                {
                    heroMovement.UnblockMove();
                }
            }

            heroCharacter.FinishLaunch();
        }
    }

    public void SetCombination(bool value)
    {
        haveCombination = value;
    }

    public bool HaveCombination()
    {
        return haveCombination;
    }

    /// <summary>
    /// Runs only with an API manager, for the local player, online. Any non-zero bonus extends the
    /// combo streak, and zero resets it. The streak achievement fires when the streak reaches
    /// exactly 25.
    /// </summary>
    private void AchievementsForCombo(int newBonusType, int lastBonusType)
    {
        if (externalAPISManager == null)
            return;

        if (!heroNetwork.isLocalPlayer || !isOnline)
            return;

        if (newBonusType != 0)
            achievementsComboCounter++;
        else
            achievementsComboCounter = 0;

        if (achievementsComboCounter == 25)
        {
            externalAPISManager.UnlockAchievement(ExternalAPISManager.Achievement.COMBOS_SEGUIDOS);
        }

        // Bonus type 3 counts as a triple. Any triple unlocks the first-triple achievement, and
        // ten in a row unlock the streak one. Answering a ball whose previous bonus was also a
        // triple unlocks the response achievement; any other bonus resets the triple streak.
        if (newBonusType != 3)
            achievementsTripleComboCounter = 0;
        else
        {
            achievementsTripleComboCounter++;

            externalAPISManager.UnlockAchievement(ExternalAPISManager.Achievement.PRIMER_COMBO_TRIPLE);

            if (achievementsTripleComboCounter == 10)
            {
                externalAPISManager.UnlockAchievement(ExternalAPISManager.Achievement.COMBOS_TRIPLES_SEGUIDOS);
            }

            if (lastBonusType == 3)
            {
                externalAPISManager.UnlockAchievement(ExternalAPISManager.Achievement.RESPONDE_COMBO_TRIPLE);
            }
        }
    }
}

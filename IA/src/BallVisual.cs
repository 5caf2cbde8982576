/*
 * Drives the on-screen ball from launch, collision and catch commands and plays its effects. Each
 * launch setter puts the ball into a Normal, Effect or Parabolic state, sets its position and
 * velocity, and then calls AdvanceFrames to simulate delayed frames at once. It also raises the
 * launch or release notifications and starts the trail and sound. FixedUpdate keeps moving the
 * ball in the physics loop by applying the effect curve or gravity, and it caps the speed.
 * Initialize must run first, because Update does nothing before it and the launch setters write
 * into the BallBaseParameters it creates. Pooled signals, trails and impact effects are spawned
 * from ballPool, and the reset paths return them to it.
 */
using System.Collections;
using System.Collections.Generic;
using ObserverPattern;
using PathologicalGames;
using Sirenix.OdinInspector;
using UnityEngine;

public class BallVisual : BallBase
{
    /// <summary>
    /// Signature shared by the four C# events; handlers receive the ball instance that was
    /// launched, reflected or served.
    /// </summary>
    public delegate void BallLaunched(BallVisual ball);

    /// <summary>
    /// Ground projectors that are switched on only by SetParabolicLaunchParameters and switched off
    /// by Initialize and ResetParabolicSignal.
    /// </summary>
    public GameObject[] ballReferenceProjectors;
    public GameObject verticalReference;
    public Transform parabolicSignalPrefab;
    public Transform clearanceSignalPrefab;
    public GameObject ballMesh;
    public SpawnPool ballPool;
    /// <summary>
    /// Cleared by FixedUpdate once the ball's z position falls below the serve threshold for the
    /// current network mode.
    /// </summary>
    public bool serving { get; set; }

    // Map signal
    public Transform parabolicSignal { get; private set; }
    public Transform clearanceSignal { get; private set; }

    /// <summary>
    /// The static events fire for every ball instance, so subscribers hear all balls;
    /// OnBallLaunched is per instance.
    /// </summary>
    public static event BallLaunched OnAnyBallLaunched;
    public static event BallLaunched OnAnyBallReflected;
    public static event BallLaunched OnBallServe;
    public event BallLaunched OnBallLaunched;

    /// <summary>
    /// Static observables shared by all balls; callers subscribe through the static Add/Remove
    /// methods below.
    /// </summary>
    private static Observable<BallVisual> OnBallReception = new Observable<BallVisual>();
    private static Observable<BallVisual> OnBallClearance = new Observable<BallVisual>();
    private static Observable<BallVisual> OnBallRelease = new Observable<BallVisual>();

    public BallController ballController;
    private SoundManager soundManager;
    private ScoreManager scoreManager;

    /// <summary>
    /// While this list is non-empty, ActiveTrail returns without spawning a trail.
    /// </summary>
    public List<IBallEffect> activeEffects { get; private set; }

    /// <summary>
    /// Set by Initialize; Update skips effect updates until then.
    /// </summary>
    private bool init;

    #region Initialization

    /// <summary>
    /// Creates new BallBaseParameters, so any previous state is dropped, sizes the collider from
    /// settings, hides the projectors and shows the mesh again after a DestroyEffect hid it.
    /// </summary>
    public void Initialize(ManageBall manageBall, BallController ball, Match matchController,
        GameSettings gamesettings, SoundManager soundManager, ScoreManager scoreManager)
    {
        ballBaseParameters = new BallBaseParameters();
        ballController = ball;
        match = matchController;
        gameSettings = gamesettings;
        this.soundManager = soundManager;
        this.scoreManager = scoreManager;
        this.manageBall = manageBall;

        serving = false;

        sphereCollider = GetComponent<SphereCollider>();
        sphereCollider.radius = gamesettings.BallSettings.colliderRadius;

        for (int i = 0; i < ballReferenceProjectors.Length; i++)
            ballReferenceProjectors[i].SetActive(false);
        verticalReference.SetActive(false);

        activeEffects = new List<IBallEffect>();
        init = true;
        MeshVisibility(true);
    }

    public static void OnBallReceptionAddObserver(Observer<BallVisual> observer)
    {
        OnBallReception.AddObserver(observer);
    }

    public static void OnBallReceptionRemoveObserver(Observer<BallVisual> observer)
    {
        OnBallReception.RemoveObserver(observer);
    }

    public static void OnBallClearanceAddObserver(Observer<BallVisual> observer)
    {
        OnBallClearance.AddObserver(observer);
    }

    public static void OnBallClearanceRemoveObserver(Observer<BallVisual> observer)
    {
        OnBallClearance.RemoveObserver(observer);
    }

    public static void OnBallReleaseAddObserver(Observer<BallVisual> observer)
    {
        OnBallRelease.AddObserver(observer);
    }

    public static void OnBallReleaseRemoveObserver(Observer<BallVisual> observer)
    {
        OnBallRelease.RemoveObserver(observer);
    }

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Per-rendered-frame tick for custom effects, skipped until Initialize has run.
    /// </summary>
    void Update()
    {
        if (!init)
            return;

        UpdateCustomEffects();
    }

    void FixedUpdate()
    {
        if (ballBaseParameters == null)
            return;

        // && binds tighter than ||, so this reads as (single mode and z < 4.0) or (networked and z
        // < 5.4); e.g. single mode with z = 3.9 clears serving.
        if (serving && (gameSettings.GameNetworkSettings.singleMode && myTransform.position.z < 4.0f
            || !gameSettings.GameNetworkSettings.singleMode && myTransform.position.z < 5.4f))
            serving = false;

        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
            EffectMove();

        // Gravity is integrated into velocity each physics step; with gravity (0,-9.8,0) and a
        // 0.02 s step, y velocity drops by 0.196 per step.
        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
            IncreaseVelocity(ballBaseParameters.gravity * Time.fixedDeltaTime);

        // ClampMagnitude keeps the direction and only shortens the vector; a speed of 30 with
        // maxSpeed 20 becomes 20.
        if (myRigidbody.velocity.magnitude > gameSettings.BallSettings.maxSpeed)
            UpdateVelocity(Vector3.ClampMagnitude(myRigidbody.velocity, gameSettings.BallSettings.maxSpeed));
    }

    /// <summary>
    /// Simulates the given number of fixed steps right away, choosing the loop by the current
    /// state; Hero and any other state, or frames &lt;= 0, leave the ball untouched.
    /// </summary>
    protected override void AdvanceFrames(int frames, bool isLaunch)
    {
        if (frames > 0)
        {
            switch (ballBaseParameters.ballState)
            {
                case ModifierData.BallState.Normal:
                case ModifierData.BallState.Pass:
                    NormalMoveLoop(frames);
                    break;
                case ModifierData.BallState.Parabolic:
                    PredictParabolicVelocityPosition(frames);
                    break;
                case ModifierData.BallState.Effect:
                    PredictEffectVelocityPosition(frames);
                    break;
            }
        }
    }

    /// <summary>
    /// Each step moves the ball by velocity times the fixed delta, then lets the controller check
    /// actions, which may change the state. The loop stops as soon as the state is not Normal, so a
    /// ball entering in Pass state advances only one step.
    /// </summary>
    private void NormalMoveLoop(int tripDelayFrames)
    {
        for (int i = 0; i < tripDelayFrames; i++)
        {
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            ballController.UpdateBallActions();
            if (ballBaseParameters.ballState != ModifierData.BallState.Normal)
                break;
        }
    }

    /// <summary>
    /// Each step applies the effect curve, moves the ball and checks actions. If the state turns
    /// Normal, the remaining frames go to NormalMoveLoop; e.g. with 10 frames and a switch at i =
    /// 3, 6 frames remain. Any other state stops the loop.
    /// </summary>
    private void PredictEffectVelocityPosition(int tripDelayFrames)
    {
        for (int i = 0; i < tripDelayFrames; i++)
        {
            EffectMove();
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            ballController.UpdateBallActions();
            
            if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
            {
                NormalMoveLoop(tripDelayFrames - i - 1);
                break;
            }

            if (ballBaseParameters.ballState != ModifierData.BallState.Effect)
                break;
        }
    }

    /// <summary>
    /// Same scheme as the effect loop, but gravity is added to velocity before each move, in the
    /// same order as FixedUpdate.
    /// </summary>
    private void PredictParabolicVelocityPosition(int tripDelayFrames)
    {
        for (int i = 0; i < tripDelayFrames; i++)
        {
            IncreaseVelocity(ballBaseParameters.gravity * Time.fixedDeltaTime);
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            ballController.UpdateBallActions();
            
            if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
            {
                NormalMoveLoop(tripDelayFrames - i - 1);
                break;
            }

            if (ballBaseParameters.ballState != ModifierData.BallState.Parabolic)
                break;
        }
    }
    #endregion

    /// <summary>
    /// <para>This Method Set the Ball Signals for Planned Regions</para>
    /// </summary>
    /// <param name="ballTransform"></param>
    /// <param name="direction"></param>
    /// <param name="distance"></param>
    /// <param name="isClearance"></param>
    public Vector3 SetParabolicSignal(Transform ballTransform, Vector2 direction, float distance, bool isClearance, Vector3 newGravity = new Vector3(), bool isJumping = false)
    {
        // Places a world-space marker where the ball is predicted to land on the ground plane and
        // returns that point. newGravity is read only when isJumping is true, and then its
        // magnitude is a divisor.
        float time;
        if (isJumping)
        {
            var jumpHeight = 2;
            // The product gives sqrt(2·y/|g|), the fall time from height y; e.g. y = 4.9 and |g| =
            // 9.8 give 1 s, so a horizontal speed of 6 gives distance 6.
            time = Mathf.Sqrt(jumpHeight * ballTransform.position.y / newGravity.magnitude);
            distance = direction.magnitude * time;
        }
            

        // After normalizing, only the direction remains; the travel length comes from distance
        // alone.
        direction = direction.normalized;
        Vector3 auxiliarMapPoint;
        auxiliarMapPoint = new Vector3(ballTransform.position.x + distance * direction.x,
            parabolicSignalPrefab.transform.position.y,
            ballTransform.position.z + distance * direction.y);

        // Mirrors an overshoot back inside the wall; e.g. WallUp.z = 10 and a point at z = 12 give
        // 8. Each wall mirrors at most once.
        if (auxiliarMapPoint.z > match.WallUp.z)
            auxiliarMapPoint.z = match.WallUp.z - (auxiliarMapPoint.z - match.WallUp.z);

        if (auxiliarMapPoint.z < match.WallDown.z)
            auxiliarMapPoint.z = match.WallDown.z - (auxiliarMapPoint.z - match.WallDown.z);

        if (isClearance)
        {
            // Reuses the current marker while it is still active and spawns a new one otherwise;
            // unparenting keeps it fixed in world space.
            if (clearanceSignal == null || !clearanceSignal.gameObject.activeSelf)
                clearanceSignal = ballPool.Spawn(clearanceSignalPrefab);

            clearanceSignal.SetParent(null);
            clearanceSignal.position = auxiliarMapPoint;
        }
        else
        {
            if (parabolicSignal == null || !parabolicSignal.gameObject.activeSelf)
                parabolicSignal = ballPool.Spawn(parabolicSignalPrefab);

            parabolicSignal.SetParent(null);
            parabolicSignal.position = auxiliarMapPoint;
        }

        return auxiliarMapPoint;
    }

    #region Reset and Disable

    /// <summary>
    /// Despawns both markers, parents them back under the pool and clears the references, so the
    /// next SetParabolicSignal spawns fresh ones.
    /// </summary>
    public void ResetParabolicSignal()
    {
        if (parabolicSignal != null)
        {
            ballPool.Despawn(parabolicSignal);
            parabolicSignal.SetParent(ballPool.transform);
            parabolicSignal = null;
        }

        if (clearanceSignal != null)
        {
            ballPool.Despawn(clearanceSignal);
            clearanceSignal.SetParent(ballPool.transform);
            clearanceSignal = null;
        }

        for (int i = 0; i < ballReferenceProjectors.Length; i++)
            ballReferenceProjectors[i].SetActive(false);
        verticalReference.SetActive(false);
    }

    /// <summary>
    /// Turns off effects, the trail and the signals, stops the ball, and by default moves it to a
    /// fixed parking position.
    /// </summary>
    public void ResetBall(bool move = true)
    {
        DisableCustomEffects();
        DisableTrail();
        ResetParabolicSignal();
        UpdateVelocity(Vector3.zero);
        if (move)
            UpdatePosition(new Vector3(0, -5, 20.0f));
    }
    #endregion

    #region Actions

    /// <summary>
    /// Plays the hero impact effect at the ball's current position before attaching the ball to the
    /// hands. Reception observers are notified last, so they see the ball already in the Hero state
    /// with its effects and signals removed.
    /// </summary>
    public void ReceivedBall(Transform hands)
    {
        var impactEffect =
            ballPool.Spawn(gameSettings.BallSettings.ballImpactHero, myTransform.position, Quaternion.Euler(0, 90, 0), null)
                .GetComponent<BallImpactSize>();
        impactEffect.transform.SetParent(null);
        SetImpactEffectSize(impactEffect);

        // trail desabilitado automaticamente quando pega na mão
        DisableTrail();

        PutVisualBallOnHands(hands);
        DisableCustomEffects();
        ResetParabolicSignal();
        OnBallReception.Notify(this);
    }

    /// <summary>
    /// Detaches the ball from any holder, enters Normal state and re-enables physics before setting
    /// motion. A modifiable launch raises the launched events; otherwise the release observers are
    /// notified.
    /// </summary>
    public void SetNormalLaunchParameters(Vector3 position, Vector3 velocity, int advanceVisualFrames, HeroLaunchData launchData)
    {
        bool isLaunch = false;
        myTransform.SetParent(null);
        ballBaseParameters.ballState = ModifierData.BallState.Normal;
        myRigidbody.isKinematic = false;
        UpdatePosition(position);
        UpdateVelocity(velocity);

        if (launchData != null)
        {
            isLaunch = true;
            if (launchData.CanBeModified())
            {
                OnBallLaunched?.Invoke(this);
                OnAnyBallLaunched?.Invoke(this);
            }
            else
            {
                OnBallRelease.Notify(this);
            }

            ActiveTrail(launchData);

            if (launchData.playSound && soundManager != null)
                LaunchSound(launchData);
        }

        // Fast-forwards the visual ball by the given number of frames so it catches up with its
        // delay.
        if (advanceVisualFrames > 0) AdvanceFrames(advanceVisualFrames, isLaunch);
    }

    /// <summary>
    /// Effect launch: stores the curve parameters in ballBaseParameters for EffectMove and the
    /// prediction loop, then follows the same notify, trail and sound sequence as the other
    /// launches.
    /// </summary>
    public void SetEffectLaunchParameters(Vector3 position, bool isClose,
        bool isUpFor, Vector2 direct, float currentAngleMov, float decreasingAng,
        float effectOpenInitialAng, float effectOpenDecreasingAng,
        float effectOpenMinAng, float speedParam,
        float effectClosedInitialAng,
        float effectClosedDecreasingAngl,
        float effectClosedMaxAng,
        Vector3 initialEffectDirec,
        bool persistentEff,
        float effectBonifica,
        int advanceVisualFrames,
        HeroLaunchData launchData)
    {
        bool isLaunch = false;
        myTransform.SetParent(null);
        ballBaseParameters.ballState = ModifierData.BallState.Effect;
        myRigidbody.isKinematic = false;
        UpdatePosition(position);
        // Starting velocity is the initial direction rotated about Y by currentAngleMov degrees;
        // e.g. (0,0,10) rotated by 90 gives (10,0,0).
        UpdateVelocity(Quaternion.Euler(new Vector3(0, currentAngleMov, 0)) * initialEffectDirec);

        ballBaseParameters.isClosedEffect = isClose;
        ballBaseParameters.isUpForce = isUpFor;
        ballBaseParameters.direction = direct;
        ballBaseParameters.currentAngleMove = currentAngleMov;
        ballBaseParameters.decreasingAngle = decreasingAng;
        ballBaseParameters.speed = speedParam;
        ballBaseParameters.initialEffectDirection = initialEffectDirec;
        ballBaseParameters.persistentEffect = persistentEff;

        if (launchData != null)
        {
            if (launchData.CanBeModified())
            {
                isLaunch = true;
                OnBallLaunched?.Invoke(this);
                OnAnyBallLaunched?.Invoke(this);
            }
            else
            {
                OnBallRelease.Notify(this);
            }

            ActiveTrail(launchData);

            if (launchData.playSound && soundManager != null)
                LaunchSound(launchData);
        }

        if (advanceVisualFrames > 0) AdvanceFrames(advanceVisualFrames, isLaunch);
    }

    /// <summary>
    /// Activates the GameObject first, resets the rotation and stores the gravity that FixedUpdate
    /// and the prediction loop apply. The serve event fires before any launch event.
    /// </summary>
    public void SetParabolicLaunchParameters(Vector3 position, Vector3 velocity, Vector3 newGravity,
        bool isPersistentEffect, float parableAng, float speedParam, bool isServe, float damage, int advanceVisualFrames, HeroLaunchData launchData)
    {
        bool isLaunch = false;
        this.gameObject.SetActive(true);
        myTransform.SetParent(null);
        ballBaseParameters.ballState = ModifierData.BallState.Parabolic;
        myRigidbody.isKinematic = false;
        ballBaseParameters.speed = speedParam;
        UpdatePosition(position);
        UpdateVelocity(velocity);
        myTransform.rotation = Quaternion.identity;
        ballBaseParameters.gravity = newGravity;
        ballBaseParameters.persistentEffect = isPersistentEffect;

        // Projectors and the vertical reference are shown only for parabolic flights.
        for (int i = 0; i < ballReferenceProjectors.Length; i++)
            ballReferenceProjectors[i].SetActive(true);
        verticalReference.SetActive(true);

        if (isServe)
        {
            OnBallServe?.Invoke(this);
        }

        if (launchData != null)
        {
            if (launchData.CanBeModified())
            {
                isLaunch = true;
                OnBallLaunched?.Invoke(this);
                OnAnyBallLaunched?.Invoke(this);
            }
            else
            {
                OnBallRelease.Notify(this);
            }

            ActiveTrail(launchData);

            if (launchData.playSound && soundManager != null)
                LaunchSound(launchData);
        }

        if (advanceVisualFrames > 0) AdvanceFrames(advanceVisualFrames, isLaunch);
    }

    /// <summary>
    /// Sends the combo level and a speed intensity with the sound, and picks the clip by launch
    /// type; any other type plays nothing.
    /// </summary>
    void LaunchSound(HeroLaunchData launchData)
    {
        if (launchData.playSound && soundManager != null)
        {
            var parameters = new List<SoundManagerParameter>();
            parameters.Add(new SoundManagerParameter("Combo", launchData.bonusType));
            // Intensity is speed as a fraction of maxSpeed clamped to 0..1; e.g. 15 with maxSpeed
            // 20 gives 0.75.
            var intensity = Mathf.Clamp(myRigidbody.velocity.magnitude / gameSettings.BallSettings.maxSpeed, 0, 1);
            parameters.Add(new SoundManagerParameter("Intensity", intensity));

            switch (launchData.type)
            {
                case HeroLaunchData.LaunchType.normal:
                    soundManager.PlayOneShotSound(SoundManager.SoundType.LaunchNormal, myTransform.position, parameters,
                        string.Empty, string.Empty);
                    break;

                case HeroLaunchData.LaunchType.effect:
                    soundManager.PlayOneShotSound(SoundManager.SoundType.LaunchEffect, myTransform.position, parameters,
                        string.Empty, string.Empty);
                    break;

                case HeroLaunchData.LaunchType.parabolic:
                    soundManager.PlayOneShotSound(SoundManager.SoundType.LaunchParabolic, myTransform.position,
                        parameters,
                        string.Empty, string.Empty);
                    break;
            }
        }
    }

    /// <summary>
    /// Velocity is zeroed while the body is still non-kinematic, then the ball is parented so it
    /// follows the hands. In Hero state FixedUpdate and AdvanceFrames apply no movement.
    /// </summary>
    public void PutVisualBallOnHands(Transform handsTransform)
    {
        UpdateVelocity(Vector3.zero);
        myTransform.SetParent(handsTransform);
        UpdatePosition(handsTransform.position);
        myRigidbody.isKinematic = true;
        ballBaseParameters.ballState = ModifierData.BallState.Hero;
    }

    /// <summary>
    /// Rounds each component with Mathf.Round, which sends .5 to the even integer; e.g. (1.5, 2.5,
    /// -0.4) becomes (2, 2, -0).
    /// </summary>
    Vector3 RoundVector3(Vector3 toRound)
    {
        return new Vector3(Mathf.Round(toRound.x), Mathf.Round(toRound.y), Mathf.Round(toRound.z));
    }

    /// <summary>
    /// Only a non-floor hit raises OnAnyBallReflected. Gravity is stored only for a Parabolic state
    /// and the effect fields only for an Effect state, so values for other states are ignored.
    /// </summary>
    public void Collision(Vector3 newPosition, Vector3 newVelocity, Vector3 newDirection, float newCurrentAngleMove,
        float newDecreasingAngle,
        ModifierData.BallState newBallState, Vector3 newGravity, Vector3 newInitialEffectDirection,
        bool newIsClosedEffect, BallActions.CollisionType collisionType, int advanceVisualFrames)
    {
        if (collisionType == BallActions.CollisionType.Floor)
        {
            FloorImpactEffect();
        }
        else
        {
            OnAnyBallReflected?.Invoke(this);
            WallImpactEffect(collisionType, newVelocity);
        }

        ballBaseParameters.ballState = newBallState;
        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
            ballBaseParameters.gravity = newGravity;

        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            ballBaseParameters.decreasingAngle = newDecreasingAngle;
            ballBaseParameters.isClosedEffect = newIsClosedEffect;
            ballBaseParameters.currentAngleMove = newCurrentAngleMove;
            ballBaseParameters.initialEffectDirection = newInitialEffectDirection;
        }

        UpdatePosition(newPosition);
        // Keeps only the ground-plane part of the direction; e.g. (1, 0, 2) becomes (1, 2).
        ballBaseParameters.direction = new Vector2(newDirection.x, newDirection.z);
        UpdateVelocity(newVelocity);

        if (advanceVisualFrames > 0) AdvanceFrames(advanceVisualFrames, false);
    }

    /// <summary>
    /// Spawns the mark just above the floor under the ball and turns it to face the horizontal
    /// velocity.
    /// </summary>
    void FloorImpactEffect()
    {
        if (soundManager != null)
            soundManager.PlayOneShotSound(SoundManager.SoundType.BallImpactFloor, myTransform.position, string.Empty,
                string.Empty);
        var impactEffect =
            ballPool.Spawn(gameSettings.BallSettings.ballImpactFloor,
                new Vector3(myTransform.position.x, 0.1f, myTransform.position.z),
                Quaternion.identity).GetComponent<BallImpactSize>();
        impactEffect.transform.SetParent(null);
        impactEffect.transform.rotation =
            Quaternion.LookRotation(new Vector3(myRigidbody.velocity.x, 0, myRigidbody.velocity.z));
        SetImpactEffectSize(impactEffect);
    }

    /// <summary>
    /// Only UpZ plays a sound; it turns the effect by 180° when the new velocity points toward +z.
    /// Other walls face 90° when moving toward -x and 270° otherwise; e.g. (-3, 0, 1) gives 90°.
    /// </summary>
    void WallImpactEffect(BallActions.CollisionType collisionType, Vector3 newVelocity)
    {
        var impactEffect = ballPool
            .Spawn(gameSettings.BallSettings.ballImpactWall, myTransform.position, Quaternion.identity)
            .GetComponent<BallImpactSize>();
        
        switch (collisionType)
        {
            case BallActions.CollisionType.UpZ:
                if (soundManager != null)
                    soundManager.PlayOneShotSound(SoundManager.SoundType.BallImpactWall, myTransform.position,
                        string.Empty, string.Empty);
                if (newVelocity.z > 0)
                    impactEffect.transform.eulerAngles = new Vector3(0, 180, 0);
                break;

            default:
                if (newVelocity.x < 0)
                    impactEffect.transform.eulerAngles = new Vector3(0, 90, 0);
                else
                    impactEffect.transform.eulerAngles = new Vector3(0, 270, 0);
                break;
        }

        impactEffect.transform.SetParent(null);
        SetImpactEffectSize(impactEffect);
    }

    /// <summary>
    /// Scales the effect by the controller's current damage and schedules its despawn after 1
    /// second, back under the pool.
    /// </summary>
    private void SetImpactEffectSize(BallImpactSize impactEffect)
    {
        impactEffect.SetSize(ballController.GetDamage(), gameSettings.BallSettings);
        ballPool.Despawn(impactEffect.transform, 1, ballPool.transform);
    }

    /// <summary>
    /// Custom effects are disabled before ActiveTrail, because a non-empty activeEffects list would
    /// make ActiveTrail return without a trail.
    /// </summary>
    public void DoClearance(HeroLaunchData launchData, string characterNameNormal)
    {
        if (soundManager != null)
            soundManager.PlayOneShotSound(SoundManager.SoundType.BallBlock, myTransform.position,
                characterNameNormal, string.Empty);
        DisableCustomEffects();
        ActiveTrail(launchData);
        OnBallClearance.Notify(this);
    }
    #endregion

    #region EnableDisable

    public void MeshVisibility(bool value)
    {
        ballMesh.SetActive(value);
    }

    public void ActiveBall()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// A local ball waits the full launchApplyFrameDelay. A remote one waits only the part not
    /// already covered by tripDelayFrames; e.g. delay 6 and trip 4 wait 2 frames, and trip &gt;=
    /// delay waits none.
    /// </summary>
    public IEnumerator DelayedActiveBall()
    {
        if (!ballController.ballControllerParameters.isRemote)
            yield return SyncClock.Instance.WaitForFrames(ballController.ballControllerParameters.launchApplyFrameDelay);
        else if (ballController.ballControllerParameters.launchApplyFrameDelay >
                 ballController.ballControllerParameters.tripDelayFrames)
            yield return SyncClock.Instance.WaitForFrames(ballController.ballControllerParameters.launchApplyFrameDelay
                                                          - ballController.ballControllerParameters.tripDelayFrames);

        this.gameObject.SetActive(true);
    }

    public void DisableBall(bool useDelay = true)
    {
        if (useDelay)
            StartCoroutine(DelayedDisableBall());
        else
            this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the same frame wait as DelayedActiveBall, then keeps the ball active if the match is in
    /// Serve state at that moment.
    /// </summary>
    private IEnumerator DelayedDisableBall()
    {
        if (!ballController.ballControllerParameters.isRemote)
            yield return SyncClock.Instance.WaitForFrames(ballController.ballControllerParameters.launchApplyFrameDelay);
        else if (ballController.ballControllerParameters.launchApplyFrameDelay >
                 ballController.ballControllerParameters.tripDelayFrames)
            yield return SyncClock.Instance.WaitForFrames(ballController.ballControllerParameters.launchApplyFrameDelay
                                                          - ballController.ballControllerParameters.tripDelayFrames);

        if (match.CurrentGameState != Match.GameState.Serve)
            gameObject.SetActive(false);
    }
    #endregion

    #region Effects

    /// <summary>
    /// The trail currently attached to the ball's flight, or null when there is none.
    /// </summary>
    private BallTrailEffectController trail;

    /// <summary>
    /// Replaces any existing trail with one chosen by bonusType (0–4). When the launch carries its
    /// own effect, no trail is spawned. A combo is scored only for bonusType above 0.
    /// </summary>
    public void ActiveTrail(HeroLaunchData launchData)
    {
        if (activeEffects.Count > 0)
            return;

        DisableTrail();

        // Se não tiver animação, ativa a animação padrão baseada no tipo de combo
        if (!launchData.haveEffect)
        {
            switch (launchData.bonusType)
            {
                case 0:
                    trail = ballPool.Spawn(gameSettings.BallSettings.trailNoCombo.transform)
                        .GetComponent<BallTrailEffectController>();
                    break;

                case 1:
                    trail = ballPool.Spawn(gameSettings.BallSettings.trailCombo1.transform)
                        .GetComponent<BallTrailEffectController>();
                    break;

                case 2:
                    trail = ballPool.Spawn(gameSettings.BallSettings.trailCombo2.transform)
                        .GetComponent<BallTrailEffectController>();
                    break;

                case 3:
                    trail = ballPool.Spawn(gameSettings.BallSettings.trailCombo3.transform)
                        .GetComponent<BallTrailEffectController>();
                    break;

                case 4:
                    trail = ballPool.Spawn(gameSettings.BallSettings.trailCombo4.transform)
                        .GetComponent<BallTrailEffectController>();
                    break;
            }

            trail.transform.localPosition = Vector3.zero;
            trail.transform.rotation = Quaternion.identity;
            trail.EnableEffect(launchData, ballPool);

            if (scoreManager != null && launchData.bonusType > 0)
                scoreManager.Combo(ballController.GetLastPlayer(), launchData.bonusType);
        }
    }

    /// <summary>
    /// Unparents the trail before disabling it and clears the reference, so repeated calls do
    /// nothing.
    /// </summary>
    public void DisableTrail(bool reset = false)
    {
        if (trail != null)
        {
            trail.transform.SetParent(null);
            trail.DisableEffect(reset);
            trail = null;
        }
    }

    /// <summary>
    /// Removes the built-in trail and registers the effect; from then on ActiveTrail does nothing
    /// until DisableCustomEffects empties the list.
    /// </summary>
    public void EnableCustomEffect(IBallEffect effect, PathologicalGames.SpawnPool spawnPool)
    {
        effect.EnableEffect(this, spawnPool);
        // Desabilita animações nativas do trail
        DisableTrail();

        activeEffects.Add(effect);
    }

    private void UpdateCustomEffects()
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            activeEffects[i].UpdateEffect();
        }
    }

    /// <summary>
    /// Disables each effect, then empties the list, which lets ActiveTrail spawn trails again.
    /// </summary>
    public void DisableCustomEffects()
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            activeEffects[i].DisableEffect();
        }

        activeEffects.Clear();
    }
    #endregion

    #region DestroyEffect

    /// <summary>
    /// Set by InitializeDestroyEffect and cleared once it is destroyed or despawned.
    /// </summary>
    private IBallDestroyEffect destroyEffect;

    public void InitializeDestroyEffect(IBallDestroyEffect destroyEffect, SpawnPool heroSpawnPool)
    {
        this.destroyEffect = destroyEffect;
        this.destroyEffect.Create(this, heroSpawnPool, soundManager);
    }

    /// <summary>
    /// Plays the destroy effect at most once, clears the signals, effects and trail, and then
    /// leaves the ball stopped and hidden at the given position.
    /// </summary>
    public void DestroyEffect(Vector3 position)
    {
        if (destroyEffect != null)
        {
            destroyEffect.Destroy();
            destroyEffect = null;
        }

        ResetParabolicSignal();
        DisableCustomEffects();
        DisableTrail();
        myTransform.position = position;
        myRigidbody.velocity = Vector3.zero;
        MeshVisibility(false);
    }

    /// <summary>
    /// Despawns the destroy effect without playing it.
    /// </summary>
    public void RemoveDestroyEffect()
    {
        if (destroyEffect != null)
        {
            destroyEffect.Despawn();
            destroyEffect = null;
        }
    }

    /// <summary>
    /// Hands the fake ball back to manageBall for despawning through its controller.
    /// </summary>
    public void DestroyEffectFinished()
    {
        manageBall.DespawnFakeBall(ballController);
    }
    #endregion

    /// <summary>
    /// Reads the fake flag from the controller's skill parameters.
    /// </summary>
    protected override bool IsFake()
    {
        return ballController.ballCondition.skillNatureParameters.fake;
    }
}

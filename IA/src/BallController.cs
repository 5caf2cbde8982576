/*
 * Runs the simulated ball of a networked match and drives a separate visual ball through a queue
 * of frame-delayed BallActions. Launch sets the position, speed and damage from streak, combo and
 * skill coefficients, loads one of three motion modes (straight, curving effect, parabola) and
 * queues the matching visual action. FixedUpdate counts the queued delays down, sends due actions
 * to ballVisual, retraces the predicted bounce path into impactPoints and applies the motion for
 * the current mode. Late network confirmations (reflect, speed change, launch compensation) are
 * caught up by AdvanceFrames, which steps position and velocity by hand and resolves wall, floor,
 * hero and skill contacts on the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Members that are used here but not declared in this class (myTransform, myRigidbody,
/// sphereCollider, collidersManager, ballBaseParameters, match, manageBall, gameSettings,
/// IncreasePosition, IncreaseVelocity, UpdateVelocity, EffectMove, CheckDirection, CheckFall,
/// CalculateParabolicGravitySpeed, EnableSphereCollider) come from BallBase. This class overrides
/// BallBase's AdvanceFrames and IsFake.
/// </summary>
public class BallController : BallBase
{
    /// <summary>
    /// Inspector tuning values. The code reads fields with these names through
    /// gameSettings.BallSettings. Angle fields are in degrees: the parabola and clearance angles
    /// are converted to radians where they are used, and the effect angles go straight into
    /// Quaternion.Euler.
    /// </summary>
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Initialize copies this onto the SphereCollider. The same radius sizes the CheckSphere
        /// wall and floor probes used while frames are advanced.
        /// </summary>
        public float colliderRadius;

        /// <summary>
        /// Fraction of extra speed per streak level. GetSpeed adds currentStreak times this to its
        /// multiplier, so streak 3 at 0.1 gives +30%. UpdateStreak also sends that product to the
        /// GUI.
        /// </summary>
        [Tooltip("Bonificación de velocidad por cada racha")]
        public float streakSpeedBonificacion;
        /// <summary>
        /// Fraction of extra damage per streak level, read by GetCurrentStreakDamageBonification.
        /// Streak 2 at 0.15 adds 0.3 to the damage multiplier.
        /// </summary>
        [Tooltip("Bonificación de velocidad por cada racha")]
        public float streakDamageBonificacion;

        [Tooltip("Máxima racha permitida")]
        public int maxStreakSpeed;

        public int goalStreakReduction;
        /// <summary>
        /// Reference height for SetImproveDirection. The aim distance is maxHeight * minDistance /
        /// current ball height, so a ball struck below maxHeight aims farther ahead and one struck
        /// above it aims closer.
        /// </summary>
        public float maxHeight;

        /// <summary>
        /// Numerator partner of maxHeight. With maxHeight 4, minDistance 6 and the ball at height
        /// 3, SetImproveDirection aims at a floor point 8 units ahead.
        /// </summary>
        [Tooltip("Mínima distancia de lanzamiendo mejorado (a máxima altura de salto cuando de lejos va a botar la pelota)")]
        public float minDistance;

        /// <summary>
        /// Combo speed and damage fractions. DetermineBonifications picks one pair from these five
        /// pairs according to the blocked, dashed and jumping flags. It adds the intellect
        /// increment to the chosen pair, and GetSpeed and GetDamage then use the pair as additive
        /// multiplier terms.
        /// </summary>
        public float blockSpeedBonification;
        public float blockDamageBonification;

        public float jumpSpeedBonification;
        public float jumpDamageBonification;

        public float dashBlockSpeedBonification;
        public float dashBlockDamageBonification;

        public float blockJumpSpeedBonification;
        public float blockJumpDamageBonification;

        public float dashBlockJumpSpeedBonification;
        public float dashBlockJumpDamageBonification;

        /// <summary>
        /// Horizontal distance handed to SetParabolicSignal for a plain parabolic shot.
        /// improvedParableDistance is used instead when there is a combo, a block or an improved
        /// launch, and after a persistent parabola re-bounces off the floor.
        /// </summary>
        public float parableDistance;
        public float improvedParableDistance;

        /// <summary>
        /// Launch elevations in degrees, converted to radians by LoadParabolicLaunch. Passes use
        /// passParableAngle, improved shots use improvedParableAngle, and other non-clearance shots
        /// use parableAngle. Persistent floor re-bounces also use parableAngle.
        /// </summary>
        public float passParableAngle;
        public float improvedParableAngle;

        /// <summary>
        /// Largest angle in degrees that a clearance heading may keep from the X axis.
        /// GetClearanceDirection moves any heading outside the two cones around +X and -X onto the
        /// nearest cone edge.
        /// </summary>
        public float maxClearanceAngleDirection;
        /// <summary>
        /// Elevation range in degrees for a clearance. GetClearanceRadiantAngle draws a value
        /// uniformly from this range and converts it to radians.
        /// </summary>
        public float minClearanceAngle;
        public float maxClearanceAngle;
        /// <summary>
        /// GetParabolicLaunchData draws the clearance distance and speed uniformly from these
        /// ranges. clearanceDamage is applied unchanged.
        /// </summary>
        public float minClearanceDistance;
        public float maxClearanceDistance;
        public float minClearanceSpeed;
        public float maxClearanceSpeed;
        public float clearanceDamage;

        public float minClearanceTime;

        /// <summary>
        /// Open-curve effect tuning. The initial angle sets currentAngleMove in
        /// CalculateInitialAngle. The decreasing angle is multiplied by the ball speed to give the
        /// turn rate, so faster balls turn more per step. All three values are also forwarded to
        /// the visual ball with each effect action.
        /// </summary>
        public float effectOpenInitialAngle;
        public float effectOpenDecreasingAngle;
        public float effectOpenMinAngle;

        /// <summary>
        /// Closed-curve counterparts of the open-effect values, used the same way when
        /// isClosedEffect is true.
        /// </summary>
        public float effectClosedInitialAngle;
        public float effectClosedDecreasingAngle;
        public float effectClosedMaxAngle;

        /// <summary>
        /// Base yaw in degrees. CalculateInitialAngle adds the effect initial angle to it, or
        /// subtracts the angle from it, whenever the shot's direction.x is not positive.
        /// </summary>
        public int team2Rotation;
        public float parableAngle;
        /// <summary>
        /// After a persistent effect ball hits a wall, WallCollision multiplies this by speed to
        /// get the new decreasingAngle. It is also forwarded with each effect launch action.
        /// </summary>
        public float effectBonification;

        public float goalRecoilOffset;

        /// <summary>
        /// GetSpeed and ModifySpeed clamp the computed speed to this range. FixedUpdate also caps
        /// the rigidbody velocity magnitude at maxSpeed every physics step.
        /// </summary>
        public float maxSpeed = 50f, minSpeed = 5f;

        public GameObject ballPrefab;
        public BallVisual ballVisualPrefab;
        public BallTrailEffectController trailNoCombo, trailCombo1, trailCombo2, trailCombo3, trailCombo4;
        public Transform ballImpactFloor, ballImpactHero, ballImpactWall;

        public float damageForSize3;
        public float damageForSize2;

        [Tooltip("Layers para identificar con que objeto se destruyo")]
        public LayerMask goalLayer, heroLayer, skillLayer, blockGoalLayer;
    }

    /// <summary>
    /// Mutable state of one ball, created fresh by Initialize. speedBase, damageBase, the combo
    /// fractions and criticalFactor are overwritten by every launch. The streak, combo flags and
    /// last-launch fields carry information between launches.
    /// </summary>
    public class BallParameters
    {
        public int currentStreak;

        public float speedBase, currentComboSpeedBonification;
        public float damageBase, currentComboDamageBonification;
        /// <summary>
        /// GetDamage multiplies by (1 + criticalFactor) after all additive bonuses. A factor of 0.5
        /// turns 20 damage into 30.
        /// </summary>
        public float criticalFactor;

        /// <summary>
        /// Set by BlockClearance. It is cleared when the ball touches the floor while descending,
        /// is received, or is reset. While it is set, CheckCollisionWhileTranslate ignores heroes,
        /// ModifySpeed queues no parabolic visual, and a reception can mark the ball as blocked.
        /// </summary>
        public bool clearance;

        /// <summary>
        /// Combo flags read by DetermineBonifications and HaveCombo. ResetCombo clears both,
        /// Activeblock sets blocked, and BlockClearance copies dashed from the clearance data after
        /// its own ResetCombo.
        /// </summary>
        public bool dashed;
        public bool blocked;

        /// <summary>
        /// Player and team of the last launch or reflect. GetLastTeam returns lastLaunchTeam for
        /// passes, and Launch uses lastLaunchPlayer to look up the character name for a clearance
        /// action.
        /// </summary>
        public int lastLaunchPlayer;
        public int lastLaunchTeam;
        public bool lastLaunchBlocked = false;
        public bool lastLaunchImproved;
        /// <summary>
        /// Set by Serve. While true, FixedUpdate keeps checking whether the ball has entered the
        /// lateral field, then clears it and turns the collider back on.
        /// </summary>
        public bool serving;
        public bool lauching;
        public bool init;

        /// <summary>
        /// Last launch type, mapped to 0 to 3 by GetLastShotType.
        /// </summary>
        public ModifierData.BallState lastTypeShot;
        /// <summary>
        /// Speed magnitude recorded when an effect or parabolic launch is loaded. ModifySpeed
        /// divides the effect turn rate by it and multiplies by the new speed, which keeps the
        /// curvature per unit speed.
        /// </summary>
        public float savedSpeed;
        public bool isSkillImproved;

        /// <summary>
        /// Frames between a local launch and its application, from
        /// SyncClock.DelayToFrames(applyDelay). Bounces detected by OnTriggerStay are queued with
        /// this delay. ResetBall, ConfirmReflect and ModifySpeed use it to work out their local
        /// timing.
        /// </summary>
        public int launchApplyFrameDelay;
        /// <summary>
        /// Remote timing values set by SetRemoteValues. When isRemote is true,
        /// otherLaunchApplyDelay minus tripDelayFrames (if positive) is the number of frames the
        /// visual reset or catch is shifted.
        /// </summary>
        public int otherLaunchApplyDelay;
        public int tripDelayFrames;

        public bool isRemote;
        public int bonusType;

        /// <summary>
        /// True after a jumping effect launch, cleared by a floor bounce. ModifySpeed reads the
        /// copy carried in ModifierData to decide whether to rebuild the downward tilt.
        /// </summary>
        public bool isBallUp;

        /// <summary>
        /// Set when a persistent effect ball bounces off a wall and cleared by each Launch. If it
        /// is set, ConfirmReflect keeps the reflected curve closed.
        /// </summary>
        public bool wasWallHit;
    }

    public delegate void BallModified(BallBase ball);

    /// <summary>
    /// Static, so subscribers hear about wall hits of every ball. It is raised at the start of
    /// WallCollision, including hits replayed during AdvanceFrames, before the z velocity is
    /// flipped.
    /// </summary>
    public static event BallModified onBallImpactedWithwall;

    public int idBall { get; set; }
    public BallCondition ballCondition { get; set; }

    public BallNetwork ballNetwork { get; private set; }
    public BallVisual ballVisual { get; private set; }

    public BallController.BallParameters ballControllerParameters;

    /// <summary>
    /// Starts white. SetColorPrediction only chooses blue or red, so the first call always differs
    /// from this value and turns the prediction mesh on.
    /// </summary>
    Color currentPredictionColor = Color.white;
    public GameObject meshPrediction;

    TestLauncherController testLauncherController;
    MetricsController metricsController;
    GUIControlller guiController;
    SoundManager soundManager;

    private float speedMagnitude;
    private float distanceToWallup;
    /// <summary>
    /// Scratch reference reused by UpdateBallActions for the action being dispatched.
    /// </summary>
    BallActions ballActionsAux;

    /// <summary>
    /// Landing marker returned by SetParabolicSignal. ChangeParabolicSpeed measures the horizontal
    /// distance to it so that a speed change still lands there.
    /// </summary>
    public Vector3 parabolicPoint;

    /// <summary>
    /// Pending visual commands. Each entry's delay drops by one per FixedUpdate and the entry is
    /// sent to ballVisual once the delay is at or below zero. Launch, ReceivedVisualBall,
    /// ConfirmReflect and ModifySpeed clear the list first, so unsent actions from the previous
    /// motion are dropped.
    /// </summary>
    public List<BallActions> listBallActions;

    public bool ballReferenceRemove;

    /// <summary>
    /// Must run before FixedUpdate does anything, because FixedUpdate returns early while
    /// ballControllerParameters is null. Initialize creates both parameter objects, sizes the
    /// collider, builds the visual ball through manageBall and initializes BallCondition.
    /// BallNetwork is looked up and initialized only while ballNetwork is still null, so a later
    /// call reuses the existing instance without initializing it again.
    /// </summary>
    public void Initialize(Match match, ManageBall manageBall, GameSettings gameSettings, int idBall, GUIControlller gui = null, SoundManager sound = null, ScoreManager scoreManager = null)
    {
        this.idBall = idBall;
        guiController = gui;
        soundManager = sound;
        ballCondition = GetComponent<BallCondition>();

        ballBaseParameters = new BallBaseParameters();

        ballControllerParameters = new BallParameters();

        ballControllerParameters.serving = false;

        ballControllerParameters.currentStreak = 0;
        ballControllerParameters.bonusType = 0;
        ballControllerParameters.lauching = false;

        sphereCollider = GetComponent<SphereCollider>();
        sphereCollider.radius = gameSettings.BallSettings.colliderRadius;

        ballControllerParameters.launchApplyFrameDelay = 0;
        ballControllerParameters.otherLaunchApplyDelay = 0;
        ballControllerParameters.tripDelayFrames = 0;

        ballControllerParameters.isRemote = false;

        listBallActions = new List<BallActions>();

        this.match = match;
        this.manageBall = manageBall;
        this.gameSettings = gameSettings;

        // Visibility of the prediction mesh follows the network setting here. SetColorPrediction
        // can turn it on again later.
        meshPrediction.SetActive(this.gameSettings.GameNetworkSettings.showPredictionBall);

        ballVisual = manageBall.CreateVisualBall(myTransform);

        gameObject.SetActive(true);

        // Detached so the visual ball keeps its own world position instead of following this
        // transform. Its position is set after ResetBall so that it starts on the physics ball
        // whatever the reset did.
        ballVisual.myTransform.SetParent(null);

        ballVisual.Initialize(manageBall, this, match, this.gameSettings, soundManager, scoreManager);

        ballVisual.gameObject.SetActive(true);
        ballVisual.ResetBall(true);
        ballVisual.myTransform.position = myTransform.position;

        ballCondition.Initialize(manageBall, match, gameSettings, sound);

        ballCondition.ResetBall();

        ballBaseParameters.ballState = ModifierData.BallState.Normal;
        ballBaseParameters.persistentEffect = false;
        ballControllerParameters.init = true;

        if (ballNetwork == null)
        {
            ballNetwork = GetComponent<BallNetwork>();
            if (ballNetwork != null)
            {
                ballNetwork.Initialize(this, this.gameSettings, match, idBall);
            }
        }
        ballControllerParameters.wasWallHit = false;

        ballReferenceRemove = false;
    }

    /// <summary>
    /// Order of work each physics step: end the serve phase, send due visual actions, retrace the
    /// bounce path from the current velocity, then apply motion for the current mode, and finally
    /// cap the speed. Effect balls are steered by EffectMove. Parabolic balls receive their
    /// per-launch gravity vector by hand, scaled by fixedDeltaTime.
    /// </summary>
    void FixedUpdate()
    {
        if (ballControllerParameters == null)
        {
            return;
        }

        if (ballControllerParameters.serving)
        {
            // Serve disables the collider. It stays off until the ball first reaches the lateral
            // field area, so the serve arc cannot collide before then.
            if (match.IsPositionInFieldLateral(myTransform.position))
            {
                ballControllerParameters.serving = false;

                EnableSphereCollider(true);
            }
        }

        UpdateBallActions();

        UpdateWallImpactPoint();

        distanceToWallup = Mathf.Abs(match.WallUp.x - myTransform.position.z);

        speedMagnitude = myRigidbody.velocity.magnitude;

        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            EffectMove();
        }

        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
        {
            IncreaseVelocity(ballBaseParameters.gravity * Time.fixedDeltaTime);
        }


        if (myRigidbody.velocity.magnitude > gameSettings.BallSettings.maxSpeed)
        {
            myRigidbody.velocity = Vector3.ClampMagnitude(myRigidbody.velocity, gameSettings.BallSettings.maxSpeed);
        }
    }

    /// <summary>
    /// A floor contact counts only while the ball is descending, so a ball rising off the floor is
    /// not bounced again on the next stay. A wall contact counts only while the ball moves away
    /// from z = 0 (z &lt; 0 with vz &lt; 0, or z &gt; 0 with vz &gt; 0). After WallCollision flips
    /// vz, further stays on the same wall are ignored. Both kinds of bounce queue their visual
    /// action with launchApplyFrameDelay.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            var velocity = myRigidbody.velocity;

            if (velocity.y < 0)
            {
                // Any descending floor contact ends the clearance state.
                ballControllerParameters.clearance = false;

                FloorCollision(ballControllerParameters.launchApplyFrameDelay);
            }
        }

        if (collision.gameObject.layer == LayerMask.NameToLayer("Wall") || collision.gameObject.layer == LayerMask.NameToLayer("WallGoal"))
        {
            if ((myTransform.position.z < 0 && myRigidbody.velocity.z < 0) || (myTransform.position.z > 0 && myRigidbody.velocity.z > 0))
            {
                WallCollision(ballControllerParameters.launchApplyFrameDelay);
            }
        }
    }

    public void ClearActionList()
    {
        if (listBallActions != null)
        {
            listBallActions.Clear();
        }
    }

    /// <summary>
    /// Due entries are flagged toRemove instead of being removed inside the loop, so the indices
    /// stay valid. RemoveAll then drops them after the pass. Entries still waiting are decremented.
    /// An entry queued with delay 3 is decremented on three passes and sent on the fourth. Entries
    /// with zero or negative delay are sent on the next pass.
    /// </summary>
    public void UpdateBallActions()
    {
        if (listBallActions != null)
        {
            for(var i = 0; i < listBallActions.Count; i++)
            {
                if(listBallActions.Count > 0 && listBallActions[i].delay <= 0 && !listBallActions[i].toRemove)
                {
                    ballActionsAux = listBallActions[i];
                    ballActionsAux.toRemove = true;

                    switch (ballActionsAux.ballActionType)
                    {
                        case BallActions.BallActionsEnum.NormalLaunch:

                            // direction * speed clamped to speed. A direction longer than one unit
                            // cannot raise the speed, and a shorter one keeps its shorter length.
                            ballVisual.SetNormalLaunchParameters(ballActionsAux.position, Vector3.ClampMagnitude(ballActionsAux.direction * ballActionsAux.speed, ballActionsAux.speed), ballActionsAux.advanceVisualFrames, ballActionsAux.launchData);

                            break;
                        case BallActions.BallActionsEnum.EffectLaunch:

                            ballVisual.SetEffectLaunchParameters(ballActionsAux.position, ballActionsAux.isClosedEffect, ballActionsAux.isUpForce, ballActionsAux.direction, ballActionsAux.currentAngleMove, ballActionsAux.decreasingAngle, ballActionsAux.effectOpenInitialAngle, ballActionsAux.effectOpenDecreasingAngle, ballActionsAux.effectOpenMinAngle, ballActionsAux.speed, ballActionsAux.effectClosedInitialAngle, ballActionsAux.effectClosedDecreasingAngle, ballActionsAux.effectClosedMaxAngle, ballActionsAux.initialEffectDirection, ballActionsAux.persistentEffect, ballActionsAux.effectBonification, ballActionsAux.advanceVisualFrames, ballActionsAux.launchData);

                            break;
                        case BallActions.BallActionsEnum.ParabolicLaunch:

                            ballVisual.SetParabolicLaunchParameters(ballActionsAux.position, ballActionsAux.velocity, ballActionsAux.gravity, ballActionsAux.persistentEffect, ballActionsAux.parableAngle, ballActionsAux.speed, ballActionsAux.isServe, ballActionsAux.damage, ballActionsAux.advanceVisualFrames, ballActionsAux.launchData);

                            break;
                        case BallActions.BallActionsEnum.Collision:

                            ballVisual.Collision(ballActionsAux.position, ballActionsAux.velocity, ballActionsAux.direction, ballActionsAux.currentAngleMove, ballActionsAux.decreasingAngle, ballActionsAux.ballstate, ballActionsAux.gravity, ballActionsAux.initialEffectDirection, ballActionsAux.isClosedEffect, ballActionsAux.collisionType, ballActionsAux.advanceVisualFrames);

                            break;
                        case BallActions.BallActionsEnum.ReceivedBall:
                            ballVisual.ReceivedBall(ballActionsAux.hands);
                            break;
                        case BallActions.BallActionsEnum.ResetBall:
                            ballVisual.ResetBall(true);
                            break;
                        case BallActions.BallActionsEnum.DoClearance:
                            ballVisual.DoClearance(ballActionsAux.launchData, ballActionsAux.characterNameNormal);
                            break;
                        case BallActions.BallActionsEnum.Destroy:
                            ballVisual.DestroyEffect(ballActionsAux.position);
                            break;
                    }
                }
                else if (listBallActions[i].delay > 0)
                {
                    listBallActions[i].delay--;
                }
            }
        }

        // Entries flagged during this pass are dropped here, after every index has been visited.
        if (listBallActions.Count > 0)
        {
            listBallActions.RemoveAll(action => action.toRemove);
        }
    }

    /// <summary>
    /// Player numbers are 1-based indexes into GetAllPlayers. Zero and the negative markers (-1
    /// after Serve, -2 after BlockClearance) return null.
    /// </summary>
    public HeroCharacter GetLastHeroCharacter()
    {
        if (ballCondition.skillNatureParameters.player - 1 < 0)
        {
            return null;
        }
        return match.GetAllPlayers()[ballCondition.skillNatureParameters.player - 1];
    }

    /// <summary>
    /// First hit of the most recent bounce trace. If the trace hit nothing, the ball's own position
    /// is returned.
    /// </summary>
    public Vector3 GetNextImpactPoint()
    {
        if (impactPoints.Count == 0)
        {
            return myTransform.position;
        }

        return impactPoints[0].point;
    }

    /// <summary>
    /// Rebuilt by UpdateWallImpactPoint in every FixedUpdate. It is null until that method has run
    /// once.
    /// </summary>
    public List<RaycastHit> impactPoints
    {
        get;
        private set;

    }

    /// <summary>
    /// These values are only read when isRemote is true, by ReceivedVisualBall, ResetBall,
    /// ConfirmReflect and ModifySpeed.
    /// </summary>
    public void SetRemoteValues(int otherLaunchApplyDelayParam, int tripTimeDelayParam, bool isRemoteParam)
    {
        ballControllerParameters.otherLaunchApplyDelay = otherLaunchApplyDelayParam;
        ballControllerParameters.tripDelayFrames = tripTimeDelayParam;
        ballControllerParameters.isRemote = isRemoteParam;
    }

    public void SetPersistentEffect(bool value)
    {
        ballBaseParameters.persistentEffect = value;
    }

    /// <summary>
    /// Stored on the skill parameters that BallCondition shares. Negative values act as markers:
    /// Serve stores -1 and BlockClearance stores -2. Both fail the "&gt;= 0" check in ReceivedBall.
    /// </summary>
    public void SetLastPlayer(int player)
    {
        ballCondition.skillNatureParameters.player = player;
    }

    public int GetLastPlayer()
    {
        return ballCondition.skillNatureParameters.player;
    }

    public void SetLastLaunchPlayerAndTeam(int playerNumber, int team, bool improved)
    {
        ballControllerParameters.lastLaunchPlayer = playerNumber;
        ballControllerParameters.lastLaunchTeam = team;
        ballControllerParameters.lastLaunchImproved = improved;
    }

    /// <summary>
    /// Unlike the three-argument overload, this one leaves lastLaunchImproved unchanged.
    /// </summary>
    public void SetLastLaunchPlayerAndTeam(int playerNumber, int team)
    {
        ballControllerParameters.lastLaunchPlayer = playerNumber;
        ballControllerParameters.lastLaunchTeam = team;
    }

    public void SetTestLauncher(TestLauncherController tester)
    {
        testLauncherController = tester;
    }

    /// <summary>
    /// Overload that stores the metrics controller. UpdateStreak and DetermineBonifications report
    /// to it.
    /// </summary>
    public void SetTestLauncher(MetricsController controller)
    {
        metricsController = controller;
    }

    public int GetLastLaunchPlayer()
    {
        return ballControllerParameters.lastLaunchPlayer;
    }

    public int GetLastLaunchTeam()
    {
        return ballControllerParameters.lastLaunchTeam;
    }

    public bool GetlastLaunchBlocked()
    {
        return ballControllerParameters.lastLaunchBlocked;
    }

    public bool GetLastLaunchImproved()
    {
        return ballControllerParameters.lastLaunchImproved;
    }

    public Vector3 GetVelocity()
    {
        return myRigidbody.velocity;
    }

    public void SetLaunching(bool value)
    {
        ballControllerParameters.lauching = value;
    }

    public bool GetLaunching()
    {
        return ballControllerParameters.lauching;
    }

    /// <summary>
    /// Builds a random clearance launch from the current position. The heading comes from
    /// GetClearanceDirection, the speed, distance and elevation are drawn within the Settings
    /// ranges, and the damage is fixed. The streak is carried over without being increased.
    /// rareLaunch is set, so Launch uses confirmationCompensation instead of the animation-time
    /// compensation.
    /// </summary>
    public HeroParabolicLaunchData GetParabolicLaunchData(int team)
    {
        HeroParabolicLaunchData clearanceData = new HeroParabolicLaunchData();

        clearanceData.clearancePosition = myTransform.position;
        clearanceData.direction = GetClearanceDirection();

        clearanceData.damage = gameSettings.BallSettings.clearanceDamage;
        clearanceData.speed = UnityEngine.Random.Range(gameSettings.BallSettings.minClearanceSpeed, gameSettings.BallSettings.maxClearanceSpeed);
        clearanceData.distance = UnityEngine.Random.Range(gameSettings.BallSettings.minClearanceDistance, gameSettings.BallSettings.maxClearanceDistance);
        clearanceData.isClearance = true;

        clearanceData.currentStreak = GetCurrentStreak();
        clearanceData.increaseStreak = false;

        clearanceData.team = team;

        clearanceData.angle = GetClearanceRadiantAngle();

        clearanceData.localDelay = SyncClock.Instance.GetDelayTime();
        clearanceData.applyDelay = SyncClock.Instance.GetDelayTime();
        clearanceData.clearancePosition = myTransform.position;
        clearanceData.rareLaunch = true;

        clearanceData.position = myTransform.position;

        clearanceData.isLaunchHero = false;

        return clearanceData;
    }

    /// <summary>
    /// The integer overload of Random.Range returns a whole degree from 0 to 359. With
    /// maxClearanceAngleDirection 30: a draw of 70 lies in (30, 150) and is nearer 30 (40 against
    /// 80), so it becomes 30. A draw of 250 lies in (210, 330) and becomes 210. Draws within 30
    /// degrees of 0 or 180 are kept. The cosine goes into x and the sine into y.
    /// </summary>
    Vector2 GetClearanceDirection()
    {
        float degree = UnityEngine.Random.Range(0, 360);
        if (degree > gameSettings.BallSettings.maxClearanceAngleDirection && degree < 180f - gameSettings.BallSettings.maxClearanceAngleDirection)
        {

            if (degree - gameSettings.BallSettings.maxClearanceAngleDirection < 180f - gameSettings.BallSettings.maxClearanceAngleDirection - degree)
            {
                degree = gameSettings.BallSettings.maxClearanceAngleDirection;
            }
            else
            {
                degree = 180f - gameSettings.BallSettings.maxClearanceAngleDirection;
            }
        }
        else if (degree > 180f + gameSettings.BallSettings.maxClearanceAngleDirection && degree < 360f - gameSettings.BallSettings.maxClearanceAngleDirection)
        {
            if (degree - 180f - gameSettings.BallSettings.maxClearanceAngleDirection < 360f - gameSettings.BallSettings.maxClearanceAngleDirection - degree)
            {
                degree = 180f + gameSettings.BallSettings.maxClearanceAngleDirection;
            }
            else
            {
                degree = 360f - gameSettings.BallSettings.maxClearanceAngleDirection;
            }
        }

        var radian = degree * Mathf.PI / 180;

        var direction = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));

        return direction.normalized;
    }

    public void SetCurrentStreak(int value)
    {
        ballControllerParameters.currentStreak = value;
    }

    public int GetCurrentStreak()
    {
        return ballControllerParameters.currentStreak;
    }

    public Vector3 GetDirection()
    {
        return ballBaseParameters.direction;
    }

    /// <summary>
    /// Uniform float draw between the two configured limits, returned in radians.
    /// </summary>
    float GetClearanceRadiantAngle()
    {
        var angle = UnityEngine.Random.Range(gameSettings.BallSettings.minClearanceAngle, gameSettings.BallSettings.maxClearanceAngle);
        return angle * Mathf.PI / 180;
    }

    /// <summary>
    /// Returns a horizontal heading, or a heading that dips downward. Parabolic calls, and balls
    /// less than 0.5 above launchHeight, get the original direction with zero y. Otherwise the
    /// result points from the ball to a floor point ahead. Example: ball height 3, maxHeight 4,
    /// minDistance 6, direction (1, 0) gives a target 8 ahead and a result of about (0.936, -0.351,
    /// 0).
    /// </summary>
    Vector3 SetImproveDirection(Vector2 originalDirection, float launchHeight, bool isParabolic = false)
    {
        var height = myTransform.position.y;
        var desinedDistance = gameSettings.BallSettings.minDistance;
        if (!isParabolic)
        {
            if (height < (launchHeight + 0.5f))
            {
                return new Vector3(originalDirection.x, 0, originalDirection.y);
            }
            desinedDistance = (gameSettings.BallSettings.maxHeight * gameSettings.BallSettings.minDistance) / height;
        }
        else
        {
            return new Vector3(originalDirection.x, 0, originalDirection.y);
        }
        return (new Vector3(myTransform.position.x + desinedDistance * originalDirection.x, 0, myTransform.position.z + originalDirection.y * desinedDistance) - myTransform.position).normalized;
    }
    public ModifierData.BallState GetState()
    {
        return ballBaseParameters.ballState;
    }

    /// <summary>
    /// Maps the last shot to 0 for pass, 1 for normal, 2 for effect and 3 for parabolic. It returns
    /// -1 when the parameters are missing or the stored state is any other value. GetLastTeam
    /// treats 0 as a pass.
    /// </summary>
    public int GetLastShotType()
    {
        if (ballControllerParameters != null)
        {
            switch (ballControllerParameters.lastTypeShot)
            {
                case ModifierData.BallState.Pass:
                    {
                        return 0;
                    }
                case ModifierData.BallState.Normal:
                    {
                        return 1;
                    }
                case ModifierData.BallState.Effect:
                    {
                        return 2;
                    }
                case ModifierData.BallState.Parabolic:
                    {
                        return 3;
                    }
            }
        }

        return -1;
    }

    public void SetLastTypeShot(HeroLaunchData.LaunchType type)
    {
        switch (type)
        {
            case HeroLaunchData.LaunchType.pass:
                {
                    ballControllerParameters.lastTypeShot = ModifierData.BallState.Pass;
                    break;
                }
            case HeroLaunchData.LaunchType.normal:
                {
                    ballControllerParameters.lastTypeShot = ModifierData.BallState.Normal;
                    break;
                }
            case HeroLaunchData.LaunchType.effect:
                {
                    ballControllerParameters.lastTypeShot = ModifierData.BallState.Effect;
                    break;
                }
            case HeroLaunchData.LaunchType.parabolic:
                {
                    ballControllerParameters.lastTypeShot = ModifierData.BallState.Parabolic;
                    break;
                }
        }
    }

    /// <summary>
    /// Streak 4 with a per-streak value of 0.05 gives 0.2, which GetDamage adds to its multiplier.
    /// </summary>
    public float GetCurrentStreakDamageBonification()
    {
        return ballControllerParameters.currentStreak * gameSettings.BallSettings.streakDamageBonificacion;
    }

    /// <summary>
    /// speedBase * (1 + streak * streakSpeedBonificacion + combo fraction + skill speed
    /// coefficient), clamped to [minSpeed, maxSpeed]. Example: base 20, streak 2 at 0.1, combo
    /// 0.25, skill 0 gives 20 * 1.45 = 29. A negative skill coefficient can only bring the result
    /// down to minSpeed.
    /// </summary>
    public float GetSpeed()
    {
        var calculatedSpeed = ballControllerParameters.speedBase * (1f + ballControllerParameters.currentStreak * gameSettings.BallSettings.streakSpeedBonificacion + ballControllerParameters.currentComboSpeedBonification + ballCondition.GetSpeedCoef());

        var finalSpeed = Mathf.Clamp(calculatedSpeed, gameSettings.BallSettings.minSpeed, gameSettings.BallSettings.maxSpeed);

        return finalSpeed;
    }

    /// <summary>
    /// Not clamped. The additive bonuses form one multiplier and the critical factor applies on
    /// top. Example: base 10, streak bonus 0.2, combo 0.3, skill 0, critical 0.5 gives 10 * 1.5 *
    /// 1.5 = 22.5.
    /// </summary>
    public float GetDamage()
    {
        return ballControllerParameters.damageBase * (1f + GetCurrentStreakDamageBonification() + ballControllerParameters.currentComboDamageBonification + ballCondition.GetDamageModifierCoef()) * (1f + ballControllerParameters.criticalFactor);
    }

    public void SetLastTeam(int team)
    {
        ballCondition.skillNatureParameters.team = team;
    }

    /// <summary>
    /// Returns 0 when the condition or its skill parameters are missing. For passes it returns the
    /// last launching team instead of the team stored on the skill parameters.
    /// </summary>
    public int GetLastTeam()
    {
        if (ballCondition == null || ballCondition.skillNatureParameters == null)
        {
            return 0;
        }

        if (GetLastShotType() == 0)
        {
            return GetLastLaunchTeam();
        }

        return ballCondition.skillNatureParameters.team;
    }

    /// <summary>
    /// Passes leave the streak untouched. The combo, base and critical values are overwritten on
    /// every launch, so a bonus from one launch never carries into the next.
    /// </summary>
    void SetLaunchSpeedDamageValues(HeroLaunchData launchData)
    {
        if (!launchData.isPass)
        {
            UpdateStreak(launchData.currentStreak, launchData.increaseStreak);
        }

        ballControllerParameters.speedBase = launchData.speed;
        ballControllerParameters.currentComboSpeedBonification = launchData.speedBonificationCombo;
        ballControllerParameters.damageBase = launchData.damage;
        ballControllerParameters.currentComboDamageBonification = launchData.damageBonificationCombo;
        ballControllerParameters.criticalFactor = launchData.criticalFactor;
    }

    /// <summary>
    /// Needs ballBaseParameters.speed to be set already; Launch sets it through GetSpeed before
    /// calling this. The turn rate scales with speed. The start velocity is (speed, 0, 0) rotated
    /// about Y by currentAngleMove. For jumping shots it is tilted downward by the dip angle from
    /// SetImproveDirection: speed 20 with a 20.6 degree dip gives about (18.7, -7.0, 0) before the
    /// rotation.
    /// </summary>
    public void LoadEffectLaunch(HeroEffectLaunchData launchData)
    {
        ballBaseParameters.ballState = ModifierData.BallState.Effect;

        ballBaseParameters.isClosedEffect = launchData.isClosedEffect;
        ballBaseParameters.isUpForce = launchData.isUpForce;

        ballControllerParameters.isBallUp = launchData.isJumping;

        // An improved effect ball becomes persistent: on a wall hit WallCollision keeps it curving
        // instead of reverting it to Normal.
        if (launchData.isImproved)
        {
            ballBaseParameters.persistentEffect = true;
        }

        if (ballBaseParameters.isClosedEffect)
        {
            ballBaseParameters.decreasingAngle = gameSettings.BallSettings.effectClosedDecreasingAngle * ballBaseParameters.speed;
        }
        else
        {
            ballBaseParameters.decreasingAngle = gameSettings.BallSettings.effectOpenDecreasingAngle * ballBaseParameters.speed;
        }

        ballBaseParameters.initialEffectDirection = new Vector3(ballBaseParameters.speed, 0, 0);

        CalculateInitialAngle(ballBaseParameters.isClosedEffect);

        if (launchData.isJumping)
        {
            var dir = SetImproveDirection(ballBaseParameters.direction, launchData.correctLaunchHeight);
            var angle = Vector3.Angle(ballBaseParameters.direction, dir);
            var x = ballBaseParameters.speed * Mathf.Cos((angle * Mathf.Deg2Rad));
            var y = ballBaseParameters.speed * Mathf.Sin((angle * Mathf.Deg2Rad));
            ballBaseParameters.initialEffectDirection = new Vector3(x, -y, 0);
        }

        myRigidbody.velocity = Quaternion.Euler(new Vector3(0, ballBaseParameters.currentAngleMove, 0)) * ballBaseParameters.initialEffectDirection;
        ballControllerParameters.savedSpeed = ballBaseParameters.initialEffectDirection.magnitude;
    }

    /// <summary>
    /// Chooses the elevation in radians. A clearance uses the random angle carried in the data. A
    /// jumping non-pass shot keeps the angle at 0, aims newVelocity along the horizontal heading
    /// and becomes persistent. Improved shots, passes and the rest use their configured angles.
    /// CalculateParabolicGravitySpeed receives both vectors by ref; the resulting gravity becomes
    /// the ball's gravity and the resulting velocity is applied last.
    /// </summary>
    public void LoadParabolicLaunch(HeroParabolicLaunchData launchData, ref Vector3 newVelocity, ref Vector3 newGravity)
    {
        ballBaseParameters.ballState = ModifierData.BallState.Parabolic;

        var parabolicAngle = 0f;
        Vector3 dir;

        if (launchData.isClearance)
        {
            parabolicAngle = launchData.angle;
        }
        else if (launchData.isJumping && !launchData.isPass)
        {
            dir = SetImproveDirection(ballBaseParameters.direction, launchData.correctLaunchHeight, true);
            newVelocity = Vector3.ClampMagnitude(dir * ballBaseParameters.speed, ballBaseParameters.speed);
            ballBaseParameters.persistentEffect = true;
        }
        else if (launchData.isImproved)
        {
            parabolicAngle = gameSettings.BallSettings.improvedParableAngle * Mathf.PI / 180f;
            if (!ballBaseParameters.persistentEffect)
            {
                ballBaseParameters.persistentEffect = true;
            }
        }
        else if (launchData.isPass)
        {
            parabolicAngle = gameSettings.BallSettings.passParableAngle * Mathf.PI / 180f;
        }
        else
        {
            parabolicAngle = gameSettings.BallSettings.parableAngle * Mathf.PI / 180f;
        }

        CalculateParabolicGravitySpeed(myTransform, launchData.isServe, launchData.isClearance, launchData.isImproved, launchData.isJumping, launchData.distance, parabolicAngle, ref newGravity, ref newVelocity, ballBaseParameters.direction, ballBaseParameters.speed);

        if (launchData.isClearance)
        {
            // Zeroes the rigidbody and resets the condition. The new velocity is still held in
            // newVelocity and is applied at the end, so this reset does not cancel the throw.
            ClearanceRestartBall();
        }

        ballBaseParameters.gravity = newGravity;

        // Serves keep the collider off. FixedUpdate turns it on once the ball enters the lateral
        // field.
        if (!launchData.isServe)
        {
            EnableSphereCollider(true);
        }

        if (launchData.isServe || launchData.isClearance)
        {
            parabolicPoint = ballVisual.SetParabolicSignal(myTransform, new Vector2(newVelocity.x, newVelocity.z), launchData.distance, launchData.isClearance);
        }
        else if (HaveCombo() || launchData.isBlock || launchData.isImproved)
        {
            parabolicPoint = ballVisual.SetParabolicSignal(myTransform, new Vector2(newVelocity.x, newVelocity.z), gameSettings.BallSettings.improvedParableDistance, launchData.isClearance, newGravity, launchData.isJumping);
        }
        else
        {
            parabolicPoint = ballVisual.SetParabolicSignal(myTransform, new Vector2(newVelocity.x, newVelocity.z), gameSettings.BallSettings.parableDistance, launchData.isClearance, newGravity, launchData.isJumping);
        }

        myRigidbody.velocity = newVelocity;
        ballControllerParameters.savedSpeed = myRigidbody.velocity.magnitude;
    }

    /// <summary>
    /// Uses the critic distance while BallCondition reports a critical hit. Launches not thrown by
    /// a hero keep their raw position.
    /// </summary>
    private Vector3 CorrectLaunchPosition(HeroLaunchData launchData)
    {
        var launchCorrection = launchData.normalDistance;

        if (ballCondition.IsCritic())
        {
            launchCorrection = launchData.criticDistance;
        }

        if (launchData.isLaunchHero)
        {
            return CorrectLaunchPosition(launchData.position, launchData.direction, launchData.isJumping, launchCorrection, launchData.correctLaunchHeight, launchData.applyDelay, launchData.yVelocity);
        }

        return launchData.position;
    }

    /// <summary>
    /// Coroutine. It resolves the start position, applies the speed and damage values, and only
    /// then calls GetSpeed, because GetSpeed reads speedBase. It releases the ball from the hands
    /// that ReceivedBall attached it to, loads the motion mode, queues one visual launch action and
    /// fast-forwards by any compensation. If applyDelay is positive it waits launchApplyFrameDelay
    /// frames before reporting to the test launcher. The launch type is chosen by comparing exact
    /// runtime types.
    /// </summary>
    public IEnumerator Launch(HeroLaunchData launchData)
    {
        if (gameSettings.GameNetworkSettings.showPredictionBall)
        {
            SetColorPrediction(launchData);
        }

        SetLastTeam(launchData.team);

        ballBaseParameters.direction = launchData.direction;

        ballControllerParameters.wasWallHit = false;

        Vector3 correctPosition = Vector3.zero;
        Vector3 newVelocity = Vector3.zero;
        Vector3 newGravity = Vector3.zero;

        // Start position for parabolic launches: a clearance starts at its recorded clearance
        // position, a serve stays where Serve placed the ball, and other launches use the
        // hero-corrected position when thrown by a hero. All other launch types go through
        // CorrectLaunchPosition.
        if (launchData.GetType() == typeof(HeroParabolicLaunchData))
        {
            if (((HeroParabolicLaunchData)launchData).isClearance)
            {
                correctPosition = ((HeroParabolicLaunchData)launchData).clearancePosition;
            }
            else if (!((HeroParabolicLaunchData)launchData).isServe)
            {
                if (launchData.isLaunchHero)
                {
                    correctPosition = CorrectLaunchPosition(launchData);
                }
                else
                {
                    correctPosition = launchData.position;
                }
            }
            else
            {
                correctPosition = myTransform.position;
            }
        }
        else
        {
            correctPosition = CorrectLaunchPosition(launchData);
        }

        myTransform.position = correctPosition;

        SetLaunchSpeedDamageValues(launchData);

        ballBaseParameters.speed = GetSpeed();

        myTransform.SetParent(null);

        // Undoes ReceivedBall: the ball is unparented, physics-driven again and back on the Ball
        // layer instead of OnlyGoal.
        myRigidbody.isKinematic = false;

        SetLaunching(false);

        EnableSphereCollider(true);

        gameObject.layer = LayerMask.NameToLayer("Ball");

        Vector3 finalDirection = Vector3.zero;

        if (launchData.GetType() == typeof(HeroNormalLaunchData))
        {
            LoadNormalLaunch((HeroNormalLaunchData)launchData, ref finalDirection);
        }
        else if (launchData.GetType() == typeof(HeroEffectLaunchData))
        {
            LoadEffectLaunch((HeroEffectLaunchData)launchData);
        }
        else if (launchData.GetType() == typeof(HeroParabolicLaunchData))
        {
            LoadParabolicLaunch((HeroParabolicLaunchData)launchData, ref newVelocity, ref newGravity);
        }

        // Frame count after which the launch applies. The visual action's delay, wall and floor
        // bounces, and later reflect and speed timing are all measured from it.
        ballControllerParameters.launchApplyFrameDelay = SyncClock.DelayToFrames(launchData.applyDelay);

        var advanceFrameCompensation = 0;

        // A hero animation shorter than the configured minimum is compensated by advancing the
        // physics ball by the absolute frame count of the shortfall. Rare launches skip this and
        // use a positive confirmationCompensation instead.
        if (launchData.baseAnimationTime < gameSettings.HeroSettings.minBaseAnimationTime && !launchData.rareLaunch)
        {
            advanceFrameCompensation = Mathf.Abs(SyncClock.DelayToFrames(launchData.baseAnimationTime - gameSettings.HeroSettings.minBaseAnimationTime));
        }

        if (launchData.rareLaunch)
        {
            if (launchData.confirmationCompensation > 0)
            {
                advanceFrameCompensation = launchData.confirmationCompensation;
            }
        }

        var visualDelay = 0;

        if (launchData.GetType() == typeof(HeroParabolicLaunchData))
        {
            visualDelay = ballControllerParameters.launchApplyFrameDelay - advanceFrameCompensation;
        }

        // Drops any unsent visual action from the previous motion so the new launch is the only
        // one queued.
        listBallActions.Clear();

        BallActions ballActions = null;

        if (launchData.GetType() == typeof(HeroNormalLaunchData))
        {
            ballActions = new BallActions(correctPosition, finalDirection, ballBaseParameters.speed, ballControllerParameters.launchApplyFrameDelay - advanceFrameCompensation, launchData);
        }
        else if (launchData.GetType() == typeof(HeroEffectLaunchData))
        {
            ballActions = new BallActions(correctPosition, ballBaseParameters.isClosedEffect, ballBaseParameters.isUpForce, ballBaseParameters.direction, ballBaseParameters.currentAngleMove, ballBaseParameters.decreasingAngle, gameSettings.BallSettings.effectOpenInitialAngle, gameSettings.BallSettings.effectOpenDecreasingAngle, gameSettings.BallSettings.effectOpenMinAngle,
                                     ballBaseParameters.speed, gameSettings.BallSettings.effectClosedInitialAngle, gameSettings.BallSettings.effectClosedDecreasingAngle, gameSettings.BallSettings.effectClosedMaxAngle,
                                     ballBaseParameters.initialEffectDirection, ballBaseParameters.persistentEffect, gameSettings.BallSettings.effectBonification, ballControllerParameters.launchApplyFrameDelay - advanceFrameCompensation, launchData);
        }
        else if (launchData.GetType() == typeof(HeroParabolicLaunchData))
        {
            if (((HeroParabolicLaunchData)launchData).isClearance)
            {
                // The clearance action is queued before the parabolic action with the same delay,
                // so both are sent in the same pass with the clearance first.
                listBallActions.Add(new BallActions(launchData, match.GetHeroCharacter(ballControllerParameters.lastLaunchPlayer).GetCharacterName(), visualDelay));
            }

            ballActions = new BallActions(correctPosition, newVelocity, newGravity, ballBaseParameters.persistentEffect, gameSettings.BallSettings.parableAngle, ballBaseParameters.speed, ((HeroParabolicLaunchData)launchData).isServe, launchData.damage, visualDelay, launchData);
        }
        else
        {
            Debug.LogError("Ball Controller: Se intenta lanzar con la estructura base en lugar de uno de los 3 lanzamientos");
        }

        listBallActions.Add(ballActions);

        // The physics ball moves ahead by the compensation frames now, while the visual action's
        // delay was already reduced by the same amount.
        if (advanceFrameCompensation > 0)
        {
            AdvanceFrames(advanceFrameCompensation, true);
        }

        if (launchData.applyDelay > 0.0f)
        {
            yield return SyncClock.Instance.WaitForFrames(ballControllerParameters.launchApplyFrameDelay);
        }

        if (testLauncherController != null)
        {
            // Dividing by (1 + criticalFactor) gives the damage before the critical multiplier.
            testLauncherController.SetCriticDamage(GetDamage() / (1f + launchData.criticalFactor), launchData.criticalFactor);
            testLauncherController.SetSkillSpeedBonification(ballCondition.GetSpeedCoef());
            testLauncherController.SetSkillDamageBonification(ballCondition.GetDamageModifierCoef());
            testLauncherController.SetFinal(myRigidbody.velocity.magnitude, GetDamage());
        }
    }

    /// <summary>
    /// Constant-acceleration kinematics using the ball's gravity y only. Position 1, vy 5, gravity
    /// -10 and t 0.5 give y = 1 + 2.5 - 1.25 = 2.25.
    /// </summary>
    public Vector3 PredictParabolicPosition(Vector3 Pos, Vector3 Vel, float time)
    {
        return new Vector3
        {
            x = Pos.x + Vel.x * time,
            y = Pos.y + Vel.y * time + ballBaseParameters.gravity.y / 2f * time * time,
            z = Pos.z + Vel.z * time
        };
    }

    public Vector3 PredictParabolicVelocity(Vector3 Vel, float time)
    {
        return new Vector3
        {
            x = Vel.x,
            y = Vel.y + time * ballBaseParameters.gravity.y,
            z = Vel.z
        };
    }

    /// <summary>
    /// Sets the starting yaw for a curve. A shot with positive direction.x starts at -initial with
    /// upward force and +initial without it. Otherwise the angle is team2Rotation plus or minus
    /// initial. With team2Rotation 180 and an initial angle of 30, the non-positive direction gives
    /// 210 with upward force and 150 without.
    /// </summary>
    public void CalculateInitialAngle(bool isClosed)
    {
        if (isClosed)
        {
            if (ballBaseParameters.isUpForce)
            {
                if (ballBaseParameters.direction.x > 0)
                {
                    ballBaseParameters.currentAngleMove = -gameSettings.BallSettings.effectClosedInitialAngle;
                }
                else
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.team2Rotation + gameSettings.BallSettings.effectClosedInitialAngle;
                }
            }
            else
            {
                if (ballBaseParameters.direction.x > 0)
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.effectClosedInitialAngle;
                }
                else
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.team2Rotation - gameSettings.BallSettings.effectClosedInitialAngle;
                }
            }
        }
        else
        {

            if (ballBaseParameters.isUpForce)
            {
                if (ballBaseParameters.direction.x > 0)
                {
                    ballBaseParameters.currentAngleMove = -gameSettings.BallSettings.effectOpenInitialAngle;
                }
                else
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.team2Rotation + gameSettings.BallSettings.effectOpenInitialAngle;
                }
            }
            else
            {
                if (ballBaseParameters.direction.x > 0)
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.effectOpenInitialAngle;
                }
                else
                {
                    ballBaseParameters.currentAngleMove = gameSettings.BallSettings.team2Rotation - gameSettings.BallSettings.effectOpenInitialAngle;
                }
            }
        }
    }

    /// <summary>
    /// No trace hits gives 0 and one hit gives the straight horizontal time to it. With more hits
    /// it adds the squared flattened lengths of the ball-to-first-hit segment and each hit-to-hit
    /// segment, takes the square root and divides by the current horizontal speed. Zero horizontal
    /// speed makes the float division return infinity or NaN.
    /// </summary>
    public float TimeToReachGoal()
    {
        if (impactPoints.Count == 0)
        {
            return 0;
        }
        else if (impactPoints.Count == 1)
        {
            var point = impactPoints[0].point;
            return TimeToReachPoint(point);
        }

        var timeToReach = (new Vector2(myRigidbody.position.x, myRigidbody.position.z) - new Vector2(impactPoints[0].point.x, impactPoints[0].point.z)).sqrMagnitude;

        for (int i = 0; i < impactPoints.Count - 1; i++)
        {
            var point1 = impactPoints[i].point;
            point1.y = 0;
            var point2 = impactPoints[i + 1].point;
            point2.y = 0;
            timeToReach += (point1 - point2).sqrMagnitude;
        }

        timeToReach = Mathf.Sqrt(timeToReach);

        var time = TimeToCoverDistance(timeToReach);

        return time;
    }

    /// <summary>
    /// The single-hit case measures full 3D distance including height. The multi-hit case flattens
    /// every point to y = 0 and combines the segments as the root of their summed squares.
    /// </summary>
    public float DistanceToReachGoal()
    {
        float distance;

        if (impactPoints.Count == 0)
        {
            return 0;
        }
        else if (impactPoints.Count == 1)
        {
            var point = impactPoints[0].point;
            return (transform.position - point).magnitude;
        }

        var point1 = impactPoints[0].point;
        point1.y = 0;

        var distanceSquare = (new Vector3(transform.position.x, 0, transform.position.z) - point1).sqrMagnitude;

        for (int i = 0; i < impactPoints.Count - 1; i++)
        {
            point1 = impactPoints[i].point;
            point1.y = 0;
            var point2 = impactPoints[i + 1].point;
            point2.y = 0;
            distanceSquare += (point1 - point2).sqrMagnitude;
        }

        distance = Mathf.Sqrt(distanceSquare);

        return distance;
    }

    public float TimeToCoverDistance(float distance)
    {
        float speed = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.z).magnitude;

        return distance / speed;
    }

    /// <summary>
    /// Taking the square root of the squared distance over the squared speed gives distance over
    /// horizontal speed. 6 units away at a horizontal speed of 12 gives 0.5.
    /// </summary>
    public float TimeToReachPoint(Vector3 point)
    {
        float distance = (new Vector2(myRigidbody.position.x, myRigidbody.position.z) - new Vector2(point.x, point.z)).sqrMagnitude;
        float speed = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.z).sqrMagnitude;

        float timeToImpact = distance / speed;

        return Mathf.Sqrt(timeToImpact);
    }

    /// <summary>
    /// The streak value is always stored. Metrics, the GUI (with the streak times the per-streak
    /// speed fraction) and the referee are told only when the launch marks the streak as increased.
    /// </summary>
    void UpdateStreak(int currentStreakParam, bool isStreakIncreased)
    {
        ballControllerParameters.currentStreak = currentStreakParam;

        if (isStreakIncreased)
        {
            if (metricsController != null)
            {
                metricsController.AddStreak(ballControllerParameters.currentStreak);
            }

            if (guiController != null)
            {
                guiController.SetStreak(ballControllerParameters.currentStreak, ballControllerParameters.currentStreak * gameSettings.BallSettings.streakSpeedBonificacion);
            }

            if (match != null)
            {
                match.refereeController.UpdateStreak();
            }
        }
    }

    /// <summary>
    /// Five flag combinations earn a bonus. Block alone gives tier 1, jump alone gives tier 1,
    /// block+dash or block+jump gives tier 2, and block+dash+jump gives tier 3. No flags, or a dash
    /// without a block, earns nothing, and both combo fractions are zeroed. The intellect increment
    /// is added to both fractions only when some tier matched. The results are written into
    /// launchData for SetLaunchSpeedDamageValues to read later.
    /// </summary>
    public void DetermineBonifications(HeroLaunchData launchData, float intelectComboIncrement)
    {
        var speedBonificationCombo = 0f;
        var damageBonificationCombo = 0f;
        var indexMetrics = 0;
        launchData.bonusType = 0;
        if (ballControllerParameters.blocked && !ballControllerParameters.dashed && !launchData.isJumping)
        {
            launchData.bonusType = 1;
            indexMetrics = 1;
            speedBonificationCombo = gameSettings.BallSettings.blockSpeedBonification;
            damageBonificationCombo = gameSettings.BallSettings.blockDamageBonification;
        }
        else if (!ballControllerParameters.blocked && !ballControllerParameters.dashed && launchData.isJumping)
        {
            launchData.bonusType = 1;
            indexMetrics = 2;
            speedBonificationCombo = gameSettings.BallSettings.jumpSpeedBonification;
            damageBonificationCombo = gameSettings.BallSettings.jumpDamageBonification;
        }
        else if (ballControllerParameters.blocked && ballControllerParameters.dashed && !launchData.isJumping)
        {
            launchData.bonusType = 2;
            indexMetrics = 3;
            speedBonificationCombo = gameSettings.BallSettings.dashBlockSpeedBonification;
            damageBonificationCombo = gameSettings.BallSettings.dashBlockDamageBonification;
        }
        else if (ballControllerParameters.blocked && !ballControllerParameters.dashed && launchData.isJumping)
        {
            launchData.bonusType = 2;
            indexMetrics = 4;
            speedBonificationCombo = gameSettings.BallSettings.blockJumpSpeedBonification;
            damageBonificationCombo = gameSettings.BallSettings.blockJumpDamageBonification;
        }
        else if (ballControllerParameters.blocked && ballControllerParameters.dashed && launchData.isJumping)
        {
            launchData.bonusType = 3;
            indexMetrics = 5;
            speedBonificationCombo = gameSettings.BallSettings.dashBlockJumpSpeedBonification;
            damageBonificationCombo = gameSettings.BallSettings.dashBlockJumpDamageBonification;
        }

        if (launchData.bonusType != 0)
        {
            launchData.speedBonificationCombo = speedBonificationCombo + intelectComboIncrement;
            launchData.damageBonificationCombo = damageBonificationCombo + intelectComboIncrement;
        }
        else
        {
            launchData.speedBonificationCombo = 0f;
            launchData.damageBonificationCombo = 0f;
        }

        if (metricsController != null)
        {
            metricsController.NewCombo(GetLastPlayer(), indexMetrics);
        }
    }

    /// <summary>
    /// Pushes the launch point along the aim by launchCorrection. Its height becomes
    /// heightCorrection plus the ball's current y, plus |yVelocity| * delayTime for jumps. Example:
    /// position (0, 0, 0), direction (1, 0), correction 0.5, heightCorrection 1, ball y 0.4,
    /// jumping with yVelocity -3 and delay 0.1 gives (0.5, 1.7, 0).
    /// </summary>
    public Vector3 CorrectLaunchPosition(Vector3 position, Vector2 direction, bool isJumping, float launchCorrection, float heightCorrection, float delayTime, float yVelocity)
    {
        var tmpPosition = position + new Vector3(direction.x, 0, direction.y) * launchCorrection;

        heightCorrection += myTransform.position.y;

        if (isJumping)
        {
            heightCorrection += Mathf.Abs(yVelocity) * delayTime;
        }

        tmpPosition = new Vector3(tmpPosition.x, heightCorrection, tmpPosition.z);

        return tmpPosition;
    }

	/// <summary>
	/// Rebuilds a parabola at newSpeed so it still lands at parabolicPoint. The new speed is split
	/// by the current elevation, the flight time is the horizontal distance over the horizontal
	/// speed, and gravity is solved so the height reaches 0 at that time: g = 2(h + vy t) / t^2.
	/// Example: h 2, vy 4, t 1 gives g 12, and 2 + 4 - 6 = 0. The sign of vy follows whether the
	/// rigidbody is falling.
	/// </summary>
	Vector3 ChangeParabolicSpeed(float newSpeed, ModifierData ballModifierData = null)
	{
		var position = Vector3.zero;
        var velocity = Vector3.zero;
        if(ballModifierData == null)
        {
            position = myTransform.position;
            velocity = myRigidbody.velocity;
        }
        else
        {
            position = ballModifierData.position;
            velocity = ballModifierData.velocity;
        }

		var distance = Vector3.Distance(new Vector3(parabolicPoint.x, 0, parabolicPoint.z), new Vector3(position.x, 0, position.z));
		var initialHeight = position.y;
		// Measures height from the bottom of the ball, using half the transform's y scale.
		initialHeight = initialHeight - myTransform.localScale.y / 2;
		var prevDirection = new Vector2(velocity.x, velocity.z);

		var angle = Vector3.Angle(new Vector3(prevDirection.x, 0, prevDirection.y), velocity.normalized);
		var radian = angle * Mathf.Deg2Rad;

		var speedX = newSpeed * Mathf.Cos(radian);
		var speedY = newSpeed * Mathf.Sin(radian);

        if(myRigidbody.velocity.y < 0)
        {
            speedY *= -1;
        }

		var time = distance / speedX;

		// If the ball would reach the floor before the marker without any gravity, h is raised to
		// -vy * t. This makes the solved gravity zero instead of pulling upward.
		if (initialHeight < (-speedY * time))
		{
			initialHeight = -speedY * time;
		}

		var gravityY = ((-initialHeight) - speedY * time) / ((-0.5f) * (time * time));

        ballBaseParameters.gravity = new Vector3(0, -gravityY, 0);


        // Vector3.Angle is unsigned, so the heading's angle from the x axis comes out between 0
        // and 90 degrees. The component signs are restored afterwards. Heading (-3, 4) with a
        // horizontal speed of 10 gives x = -6 and z = 8.
        var angleXZ = Vector3.Angle(prevDirection, new Vector3(prevDirection.x, 0)) * Mathf.Deg2Rad;
		var speedXX = speedX * Mathf.Cos(angleXZ);

		if (prevDirection.x < 0)
		{
			speedXX *= -1;
		}

		var speedZZ = speedX * Mathf.Sin(angleXZ);

		if (prevDirection.y < 0)
		{
			speedZZ *= -1;
		}

		var v = new Vector3(speedXX, speedY, speedZZ);

		return v;
	}

    /// <summary>
    /// Estimates where a chaser leaving source at sourceSpeed meets the ball. The closing speed is
    /// sourceSpeed minus the ball's velocity along the source-to-ball line. If the ball is not
    /// being gained on, one second is assumed. Example: 10 apart, chaser at 8, ball receding at 3
    /// gives closing speed 5 and time 2, so the result is the ball's position plus twice its
    /// velocity.
    /// </summary>
    public Vector3 GetIntersectionPoint(Vector3 source, float sourceSpeed)
    {
        if (sourceSpeed == 0.0f)
        {
            return transform.position;
        }

        Vector3 distance = myTransform.position - source;
        float magDistance = distance.magnitude;
        Vector3 directionVector = distance / magDistance;
        Vector3 diff = directionVector * sourceSpeed - myRigidbody.velocity;
        float diffMag = Vector3.Dot(diff, directionVector);
        float estimated = 0.0f;
        if (diffMag <= 0.0f)
        {
            estimated = 1.0f;
        }
        else
        {
            estimated = magDistance / diffMag;
        }
        return myTransform.position + myRigidbody.velocity * estimated;
    }

    /// <summary>
    /// Unsigned angle in degrees, 0 to 180, between the horizontal velocity and the given vector.
    /// </summary>
    public float GetDirectionAngle(Vector2 vector)
    {
        Vector2 ballDirection = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.z);

        return Vector2.Angle(ballDirection, vector);
    }

    /// <summary>
    /// Traces the ball's future bounce path along its horizontal velocity, from a fixed height of
    /// 1.5 whatever the ball's height, for up to 99 units per segment and at most 10 hits. The
    /// trace stops at a hero of another team or at a Goal. A reflecting skill flips x. Any other
    /// hit, including a same-team hero or a non-reflecting skill's surface, is treated differently:
    /// non-skill hits flip z, like a wall. A miss leaves hit.collider null and ends the loop.
    /// </summary>
    void UpdateWallImpactPoint()
    {
        if (impactPoints == null)
        {
            impactPoints = new List<RaycastHit>();
        }
        else
        {
            impactPoints.Clear();
        }

        Vector3 direction = new Vector3(myRigidbody.velocity.x, 0, myRigidbody.velocity.z);
        RaycastHit hit;

        var position = transform.position;
        position.y = 1.5f;

        Ray ray = new Ray(position, direction);
        LayerMask layerMask = 664576;
        Physics.Raycast(ray, out hit, 99, layerMask);

        for (int i=0; i < 10 && hit.collider != null; i++)
        {
            impactPoints.Add(hit);

            HeroCharacter heroCharacter = hit.collider.gameObject.GetComponent<HeroCharacter>();

            // A hero of another team ends the path. That hero stays as the last entry, which
            // IsBallGoingToImpactPlayer reads.
            if (heroCharacter != null && heroCharacter.GetTeam() != ballCondition.skillNatureParameters.team)
            {
                return;
            }

            if (hit.collider.gameObject.GetComponent<Goal>())
            {
                return;
            }
            else
            {
                var skillNature = hit.collider.gameObject.GetComponent<SkillsNature>();
                if (skillNature != null)
                {
                    if (skillNature.skillNatureParameters.reflect)
                    {
                        direction.x = direction.x * -1;
                    }
                }
                else
                {
                    direction.z = direction.z * -1;
                }

                ray = new Ray(hit.point, direction);
                Physics.Raycast(ray, out hit, 99, layerMask);
            }
        }
    }

    /// <summary>
    /// True only when the last traced hit is the Goal whose goalNumber equals team.
    /// </summary>
    public bool IsBallGoingToImpactGoal(int team)
    {
        if (impactPoints == null || impactPoints.Count == 0)
        {
            return false;
        }

        RaycastHit raycast = impactPoints[impactPoints.Count - 1];

        Goal raycastGoal = raycast.collider.gameObject.GetComponent<Goal>();

        if (raycastGoal != null && raycastGoal.goalNumber == team)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the last traced hit belongs to a HeroCharacter of either team.
    /// </summary>
    public bool IsBallGoingToImpactPlayer()
    {
        if (impactPoints == null || impactPoints.Count == 0)
        {
            return false;
        }

        RaycastHit raycast = impactPoints[impactPoints.Count - 1];

        HeroCharacter raycastCharacter = raycast.collider.gameObject.GetComponent<HeroCharacter>();

        if (raycastCharacter != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses a threshold of 2 on x velocity. Team 1 gets true below 2 and team 2 above 2. At vx = 1
    /// team 1 is true and team 2 false; at exactly 2 both are false. Any other team value returns
    /// false.
    /// </summary>
    public bool IsComing(int team)
    {
        if (team == 1)
        {
            if (myRigidbody.velocity.x < 2)
            {
                return true;
            }
        }

        if (team == 2)
        {
            if (myRigidbody.velocity.x > 2)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsNeutral()
    {
        return ballCondition.skillNatureParameters.team == 0;
    }

    public bool IsParabolic()
    {
        return ballBaseParameters.ballState == ModifierData.BallState.Parabolic;
    }

    public bool IsClearance()
    {
        return ballControllerParameters.clearance;
    }

    public bool IsFalling()
    {
        return myRigidbody.velocity.y < 0f;
    }

	/// <summary>
	/// Leaves a one-unit margin. For team 1 the position must be more than 1 below the player's x;
	/// for team 2 more than 1 above it. Any other team value returns false.
	/// </summary>
	public static bool IsBehindPlayer(Vector2 playerPosition, int team, Vector3 position)
	{
		var error = 1f;

		if (team == 1 && position.x + error  < playerPosition.x)
		{
			return true;
		}
		else if (team == 2 && position.x - error > playerPosition.x)
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Replays missed physics steps at once. collidersManager is seeded with the colliders already
    /// overlapped, so they are not entered a second time. When the launch delay is longer than the
    /// replay, the difference is added to each step's visual delay: with launchApplyFrameDelay 6
    /// and 4 frames, a wall hit on step 1 is queued with delay 3. States not listed, such as Hero,
    /// are not moved.
    /// </summary>
    protected override void AdvanceFrames(int frames, bool isLaunch)
    {
        if (frames <= 0)
            return;

        collidersManager = new List<Collider>();

        CheckBeforeMove();

        var visualDelay = 0;

        if(ballControllerParameters.launchApplyFrameDelay > frames)
        {
            visualDelay = Mathf.Abs(ballControllerParameters.launchApplyFrameDelay - frames);
        }

        switch (ballBaseParameters.ballState)
        {
            case ModifierData.BallState.Pass:
            case ModifierData.BallState.Normal:
                NormalMoveLoop(frames, visualDelay, isLaunch);
                break;
            case ModifierData.BallState.Parabolic:
                PredictParabolicVelocityPosition(frames, visualDelay, isLaunch);
                break;
            case ModifierData.BallState.Effect:
                PredictEffectVelocityPosition(frames, visualDelay, isLaunch);
                break;
        }
    }

    /// <summary>
    /// Records every overlapping collider whose layer is not set to ignore the ball in the physics
    /// collision matrix, without duplicates.
    /// </summary>
    public void CheckBeforeMove()
    {
        Collider[] collisionWhileTranslate = PredictionTool.PredictCollisionsObject(myTransform, sphereCollider);

        for (var i = 0; i < collisionWhileTranslate.Length; i++)
        {
            if (!Physics.GetIgnoreLayerCollision(sphereCollider.gameObject.layer, collisionWhileTranslate[i].gameObject.layer) && !collidersManager.Contains(collisionWhileTranslate[i]))
            {
                collidersManager.Add(collisionWhileTranslate[i]);
            }
        }
    }

    /// <summary>
    /// Step 0 never makes the plain move, and the extra move after the loop for launches restores
    /// the count: 4 launch frames with no contact give moves at steps 1, 2 and 3 plus the final
    /// one. A contact moves once and queues its bounce. steppedByCollision then skips that step's
    /// plain move, and a contact on step 0 also uses up step 1. The loop stops early once a hero or
    /// skill interaction fires.
    /// </summary>
    private void NormalMoveLoop(int tripDelayFrames, int visualDelay, bool isLaunch)
    {
        bool steppedByCollision = false;

        for (var i = 0; i < tripDelayFrames; i++)
        {
            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Wall")) && CheckDirection())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                WallCollision(i + visualDelay);

                if (i == 0)
                {
                    i++;
                }
            }

            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Floor")) && CheckFall())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                FloorCollision(i + visualDelay);

                if (i == 0)
                {
                    i++;
                }
            }

            if (!steppedByCollision && i != 0)
            {
                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            }
            else
            {
                steppedByCollision = false;
            }

            if (CheckCollisionWhileTranslate())
            {
                return;
            }
        }

        if(isLaunch)
        {
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Same stepping as NormalMoveLoop, with EffectMove applied each step. If a bounce turns the
    /// ball Normal, the remaining tripDelayFrames - i steps are handed to NormalMoveLoop without
    /// the launch move. A wall hit at step 2 of 6 hands over 4 steps.
    /// </summary>
    private void PredictEffectVelocityPosition(int tripDelayFrames, int visualDelay, bool isLaunch)
    {
        bool steppedByCollision = false;

        for (var i = 0; i < tripDelayFrames; i++)
        {
            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Wall")) && CheckDirection())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                WallCollision(i + visualDelay);

                if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
                {
                    NormalMoveLoop(tripDelayFrames - i, visualDelay, false);
                    return;
                }

                if (i == 0)
                {
                    i++;
                }
            }

            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Floor")) && CheckFall())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                FloorCollision(i + visualDelay);

                if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
                {
                    NormalMoveLoop(tripDelayFrames - i, visualDelay, false);
                    return;
                }

                if (i == 0)
                {
                    i++;
                }
            }

            if (!steppedByCollision && i != 0)
            {
                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            }
            else
            {
                steppedByCollision = false;
            }

            EffectMove();

            if (CheckCollisionWhileTranslate())
            {
                return;
            }
        }

        if (isLaunch)
        {
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Same stepping, with gravity * fixedDeltaTime added to velocity after each move. A floor
    /// bounce that ends a non-persistent parabola turns the ball Normal and hands the remaining
    /// steps to NormalMoveLoop.
    /// </summary>
    private void PredictParabolicVelocityPosition(int tripDelayFrames, int visualDelay, bool isLaunch)
    {
        bool steppedByCollision = false;

        for (var i = 0; i < tripDelayFrames; i++)
        {
            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Wall")) && CheckDirection())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                WallCollision(i + visualDelay);

                if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
                {
                    NormalMoveLoop(tripDelayFrames - i, visualDelay, false);

                    return;
                }

                if (i == 0)
                {
                    i++;
                }
            }

            if (Physics.CheckSphere(myTransform.position, sphereCollider.radius, 1 << LayerMask.NameToLayer("Floor")) && CheckFall())
            {
                steppedByCollision = true;

                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);

                FloorCollision(i + visualDelay);

                if (ballBaseParameters.ballState == ModifierData.BallState.Normal)
                {
                    NormalMoveLoop(tripDelayFrames - i, visualDelay, false);

                    return;
                }

                if (i == 0)
                {
                    i++;
                }
            }

            if (!steppedByCollision && i != 0)
            {
                IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
            }
            else
            {
                steppedByCollision = false;
            }

            IncreaseVelocity(ballBaseParameters.gravity * Time.fixedDeltaTime);

            if (CheckCollisionWhileTranslate())
            {
                return;
            }
        }

        if (isLaunch)
        {
            IncreasePosition(myRigidbody.velocity * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Checks the overlaps after each replayed step. A hero that is not launching catches the ball
    /// unless it is in clearance. The skill of a team other than GetLastTeam is entered once while
    /// it overlaps. A prediction collider belonging to such a skill feeds BallCondition on every
    /// step but enters its skill only once. Tracked colliders that no longer overlap get
    /// OnTriggerExit on their own SkillsNature or their parent's and are dropped. It returns true
    /// when a hero or a new skill entry fired.
    /// </summary>
    bool CheckCollisionWhileTranslate()
    {
        var result = false;

        var collisionWhileTranslate = new List<Collider>(PredictionTool.PredictCollisionsObject(myTransform, sphereCollider));

        for (var i = 0; i < collisionWhileTranslate.Count; i++)
        {
            var collider = collisionWhileTranslate[i];
            var heroCharacter = collider.gameObject.GetComponent<HeroCharacter>();
            var skillNature = collider.gameObject.GetComponent<SkillsNature>();
            var colliderPrediction = collider.gameObject.GetComponent<ColliderPrediction>();

            if (heroCharacter != null && !heroCharacter.IsLauching() && !IsClearance())
            {
                heroCharacter.CustomOnTriggerStay(sphereCollider);
                result = true;
            }
            else if (skillNature != null && skillNature.skillNatureParameters.team != GetLastTeam())
            {
                if (!collidersManager.Contains(collider))
                {
                    skillNature.OnTriggerEnter(sphereCollider);
                    collidersManager.Add(collider);
                    result = true;
                }
            }
            else if (colliderPrediction != null && colliderPrediction.mySkill.skillNatureParameters.team != GetLastTeam())
            {
                GetComponent<BallCondition>().OnTriggerEnter(collider);

                if (!collidersManager.Contains(collider))
                {
                    collider.transform.GetComponent<ColliderPrediction>().mySkill.OnTriggerEnter(sphereCollider);
                    collidersManager.Add(collider);
                    result = true;
                }
            }
        }

        for (var j = 0; j < collidersManager.Count; j++)
        {
            if (!collisionWhileTranslate.Contains(collidersManager[j]))
            {
                if (collidersManager[j].gameObject.GetComponent<SkillsNature>() != null)
                {
                    collidersManager[j].gameObject.GetComponent<SkillsNature>().OnTriggerExit(sphereCollider);
                }
                else if (collidersManager[j].transform.parent != null && collidersManager[j].transform.parent.GetComponent<SkillsNature>() != null)
                {
                    collidersManager[j].transform.parent.GetComponent<SkillsNature>().OnTriggerExit(sphereCollider);
                }

                collidersManager.Remove(collidersManager[j]);
            }
        }

        return result;
    }

    /// <summary>
    /// Mirrors the z velocity. A persistent effect ball keeps curving: it gets a fixed yaw chosen
    /// from the sign of z and of direction.x, a turn rate of effectBonification * speed and a
    /// closed curve, and wasWallHit is set. A non-persistent effect ball becomes Normal, which
    /// makes the replay loops switch to straight motion. A wall visual action is queued with the
    /// given delay.
    /// </summary>
    public void WallCollision(int delay)
    {
        if (onBallImpactedWithwall != null)
        {
            onBallImpactedWithwall(this);
        }

        UpdateVelocity(new Vector3(myRigidbody.velocity.x, myRigidbody.velocity.y, myRigidbody.velocity.z * -1));

        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            if (ballBaseParameters.persistentEffect)
            {
                if (myTransform.position.z < 0)
                {
                    if (ballBaseParameters.direction.x > 0)
                    {
                        ballBaseParameters.currentAngleMove = -50f;
                    }
                    else
                    {
                        ballBaseParameters.currentAngleMove = 230f;
                    }
                }
                else if (myTransform.position.z > 0)
                {
                    if (ballBaseParameters.direction.x > 0)
                    {
                        ballBaseParameters.currentAngleMove = 50f;
                    }
                    else
                    {
                        ballBaseParameters.currentAngleMove = -230f;
                    }
                }

                ballBaseParameters.decreasingAngle = gameSettings.BallSettings.effectBonification * ballBaseParameters.speed;
                ballBaseParameters.isClosedEffect = true;

                ballControllerParameters.wasWallHit = true;
            }
            else
            {
                ballBaseParameters.ballState = ModifierData.BallState.Normal;
            }
        }

        BallActions ballActions = new BallActions(myTransform.position, myRigidbody.velocity, new Vector3(ballBaseParameters.direction.x, 0, ballBaseParameters.direction.y), ballBaseParameters.currentAngleMove, ballBaseParameters.decreasingAngle, ballBaseParameters.ballState, ballBaseParameters.gravity,
                                                  ballBaseParameters.initialEffectDirection, ballBaseParameters.isClosedEffect, BallActions.CollisionType.Wall, delay);

        listBallActions.Add(ballActions);
    }

    /// <summary>
    /// Ignored while a hero holds the ball. Flattening keeps the speed: (3, -4, 0) becomes (5, 0,
    /// 0). A persistent parabola is relaunched along its horizontal heading at parableAngle with a
    /// new signal. Otherwise a parabola resets the combo and becomes Normal. An effect ball stays
    /// an effect with its dip removed, and other states become Normal. A floor visual action is
    /// queued either way.
    /// </summary>
    public void FloorCollision(int delay)
    {
        if (ballBaseParameters.ballState == ModifierData.BallState.Hero)
        {
            return;
        }

        myTransform.position = new Vector3(myTransform.position.x, 0.4f, myTransform.position.z);

        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
        {
            var newVelocity = myRigidbody.velocity;

            ballVisual.ResetParabolicSignal();

            if (ballBaseParameters.persistentEffect)
            {
                var defaultParabolicAngle = gameSettings.BallSettings.parableAngle * Mathf.PI / 180f;

                ballBaseParameters.direction = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.z).normalized;

                CalculateParabolicGravitySpeed(myTransform, false, false, true, false, 0f, defaultParabolicAngle, ref ballBaseParameters.gravity, ref newVelocity, ballBaseParameters.direction, ballBaseParameters.speed);

                myRigidbody.velocity = newVelocity;

                parabolicPoint = ballVisual.SetParabolicSignal(myTransform, new Vector2(newVelocity.x, newVelocity.z), gameSettings.BallSettings.improvedParableDistance, false);
            }
            else
            {
                ResetCombo();

                myRigidbody.velocity = new Vector3(newVelocity.x, 0, newVelocity.z).normalized * newVelocity.magnitude;

                ballBaseParameters.ballState = ModifierData.BallState.Normal;
            }
        }
        else if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            var newVelocity = myRigidbody.velocity;

            myRigidbody.velocity = new Vector3(newVelocity.x, 0, newVelocity.z).normalized * newVelocity.magnitude;
            ballBaseParameters.initialEffectDirection = new Vector3(ballBaseParameters.speed, 0, 0);

            ballControllerParameters.isBallUp = false;
        }
        else
        {
            var newVelocity = myRigidbody.velocity;

            myRigidbody.velocity = new Vector3(newVelocity.x, 0, newVelocity.z).normalized * newVelocity.magnitude;

            ballBaseParameters.ballState = ModifierData.BallState.Normal;
        }

        BallActions ballActions = new BallActions(myTransform.position, myRigidbody.velocity, ballBaseParameters.direction, ballBaseParameters.currentAngleMove, ballBaseParameters.decreasingAngle, ballBaseParameters.ballState, ballBaseParameters.gravity,
                                                  ballBaseParameters.initialEffectDirection, ballBaseParameters.isClosedEffect, BallActions.CollisionType.Floor, delay);

        listBallActions.Add(ballActions);
    }

    /// <summary>
    /// Catching from a different, non-negative last player breaks the combo. Otherwise, a ball
    /// arriving from a clearance (last player -2 fails the "&gt;= 0" check) is marked blocked for
    /// the next launch's bonus. The ball is parented to the hands, made kinematic, moved to the
    /// OnlyGoal layer and set to the Hero state, which FloorCollision ignores. Launch undoes each
    /// of these.
    /// </summary>
    public void ReceivedBall(HeroReceptionData heroReceptionData, Transform parentTransform)
    {
        if (heroReceptionData.playerNumber != GetLastPlayer() && GetLastPlayer() >= 0)
        {
            ResetCombo();
        }
        else if (IsClearance())
        {
            ballControllerParameters.blocked = true;
        }

        gameObject.layer = LayerMask.NameToLayer("OnlyGoal");

        myRigidbody.velocity = Vector3.zero;
        myTransform.position = heroReceptionData.ballPosition;
        myTransform.SetParent(parentTransform);

        ballControllerParameters.clearance = false;

        SetLastPlayer(heroReceptionData.playerNumber);
        SetLastTeam(heroReceptionData.team);

        myRigidbody.useGravity = false;
        myRigidbody.isKinematic = true;

        ballBaseParameters.ballState = ModifierData.BallState.Hero;

        ballCondition.ResetBall();

        ballBaseParameters.persistentEffect = false;
    }

    /// <summary>
    /// The frame value handed to the catch action comes from the local confirmation delay, or for
    /// remote balls from otherLaunchApplyDelay minus tripDelayFrames when that is positive: 8 and 5
    /// give 3. The queue is cleared first, so unsent launch visuals cannot play after the catch.
    /// </summary>
    public void ReceivedVisualBall(Transform hands, int confirmationDelay = 0)
    {
        if (!ballVisual.isActiveAndEnabled)
        {
            ballVisual.gameObject.SetActive(true);
        }

        var advanceFrames = 0;

        if (!ballControllerParameters.isRemote)
        {
            if (confirmationDelay > 0)
            {
                advanceFrames = confirmationDelay;
            }
        }
        else
        {
            if (ballControllerParameters.otherLaunchApplyDelay > ballControllerParameters.tripDelayFrames)
            {
                advanceFrames = ballControllerParameters.otherLaunchApplyDelay - ballControllerParameters.tripDelayFrames;
            }
        }

        listBallActions.Clear();

        BallActions ballActions = new BallActions(hands, advanceFrames);

        listBallActions.Add(ballActions);
    }

    /// <summary>
    /// Fills ballData with a reflected snapshot for the network. It does not change the local
    /// rigidbody velocity. An effect ball flips direction.x and swaps the curve type: it takes the
    /// opposite turn rate and recomputes currentAngleMove for the swapped type, then rebuilds the
    /// velocity from initialEffectDirection at that yaw. Other states mirror the x velocity. The
    /// collider stays off until ConfirmReflect or CancelReflect.
    /// </summary>
    public void Reflect(ModifierData ballData, bool notify = true)
    {
        ballData.position = myTransform.position;

        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
        {
            ballData.gravity = ballBaseParameters.gravity;
        }

        ballData.velocity = myRigidbody.velocity;

        ballData.ballState = ballBaseParameters.ballState;

        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            ballBaseParameters.direction.x *= -1;

            if (ballBaseParameters.isClosedEffect)
            {
                ballData.decreasingAngle = gameSettings.BallSettings.effectOpenDecreasingAngle * ballBaseParameters.speed;
            }
            else
            {
                ballData.decreasingAngle = gameSettings.BallSettings.effectClosedDecreasingAngle * ballBaseParameters.speed;
            }

            CalculateInitialAngle(!ballBaseParameters.isClosedEffect);

            ballData.currentAngleMove = ballBaseParameters.currentAngleMove;

            ballData.velocity = Quaternion.Euler(new Vector3(0, ballData.currentAngleMove, 0)) * ballBaseParameters.initialEffectDirection;
        }
        else
        {
            var velocity = myRigidbody.velocity;

            velocity.x = velocity.x * -1;

            ballData.velocity = velocity;
        }

        ballData.direction = new Vector3(ballBaseParameters.direction.x, 0, ballBaseParameters.direction.y);

        EnableSphereCollider(false);

        if (notify)
        {
            ballData.launchApplyFrameDelay = ballControllerParameters.launchApplyFrameDelay;

            ballNetwork.SendReflect(ballData);
        }
    }

    /// <summary>
    /// Applies a confirmed reflect: owner, position, velocity, heading and state. If speed
    /// modifiers came with it, ModifySpeed handles the visual and the replay. Otherwise the timing
    /// is computed here. Local: advance = launch delay minus confirmation, and delay = confirmation
    /// if positive. Remote example: local 6, other 4, confirmation 3 gives advance 1 and delay 3 +
    /// 2 = 5. Other 8 gives advance 5 and delay 3 - 2 = 1.
    /// </summary>
    public void ConfirmReflect(ModifierData ballData)
    {
        match.ResetCurrentCountPass(ballData.teamOwner);

        SetLastLaunchPlayerAndTeam(ballData.playerOwner, ballData.teamOwner);
        SetLastPlayer(ballData.playerOwner);
        SetLastTeam(ballData.teamOwner);

        EnableSphereCollider(true);

        var delay = 0;
        var advanceFrames = 0;

        myTransform.position = ballData.position;
        myRigidbody.velocity = ballData.velocity;
        ballBaseParameters.direction = new Vector2(ballData.direction.x, ballData.direction.z);
        ballBaseParameters.ballState = ballData.ballState;

        if (ballBaseParameters.ballState == ModifierData.BallState.Parabolic)
        {
            ballBaseParameters.gravity = ballData.gravity;
        }


        if (ballBaseParameters.ballState == ModifierData.BallState.Effect)
        {
            ballBaseParameters.decreasingAngle = ballData.decreasingAngle;
            // Follows the curve-type swap that Reflect made. A ball that hit a wall with a
            // persistent effect stays closed.
            ballBaseParameters.isClosedEffect = !ballBaseParameters.isClosedEffect || ballControllerParameters.wasWallHit;
            ballBaseParameters.currentAngleMove = ballData.currentAngleMove;
        }

        if (ballData.listSpeedCoefModification != null && ballData.listSpeedCoefModification.Count != 0)
        {
            ModifySpeed(ballData);
        }
        else
        {
            if (ballData.isLocal)
            {
                advanceFrames = ballControllerParameters.launchApplyFrameDelay - ballData.confirmationDelayFrames;

                if (ballData.confirmationDelayFrames > 0)
                {
                    delay = ballData.confirmationDelayFrames;
                }
            }
            else
            {
                advanceFrames = ballControllerParameters.otherLaunchApplyDelay - ballData.confirmationDelayFrames;

                if (ballControllerParameters.launchApplyFrameDelay == ballControllerParameters.otherLaunchApplyDelay)
                {
                    delay = ballData.confirmationDelayFrames;
                }
                else if (ballControllerParameters.launchApplyFrameDelay > ballControllerParameters.otherLaunchApplyDelay)
                {
                    delay = ballData.confirmationDelayFrames + ballControllerParameters.launchApplyFrameDelay - ballControllerParameters.otherLaunchApplyDelay;
                }
                else
                {
                    delay = ballData.confirmationDelayFrames - (ballControllerParameters.otherLaunchApplyDelay - ballControllerParameters.launchApplyFrameDelay);
                }
            }

            listBallActions.Clear();

            BallActions ballActions = new BallActions(ballData.position, ballData.velocity, ballData.direction, ballData.currentAngleMove, ballData.decreasingAngle, ballData.ballState, ballData.gravity, ballBaseParameters.initialEffectDirection, ballBaseParameters.isClosedEffect,
                                                      BallActions.CollisionType.Reflect, advanceFrames);
            listBallActions.Add(ballActions);

            AdvanceFrames(delay, false);
        }

        // Damage modifiers apply in both branches, including when ModifySpeed handled the speed.
        ballCondition.SetDamageModifier(ballData.listDamageCoefModification);

        if (testLauncherController != null)
        {
            testLauncherController.NewType(6, ballData.direction);
            testLauncherController.SetSkillSpeedBonification(ballCondition.GetSpeedCoef());
            testLauncherController.SetSkillDamageBonification(ballCondition.GetDamageModifierCoef());
            testLauncherController.SetFinal(GetSpeed(), GetDamage());
        }
    }

    /// <summary>
    /// Turns the collider back on after Reflect disabled it, without applying any reflected state.
    /// </summary>
    public void CancelReflect()
    {
        EnableSphereCollider(true);
    }

    /// <summary>
    /// Clears the parabolic landing signal.
    /// </summary>
    public void FelledImpact(int playerNumber)
    {
        ballVisual.ResetParabolicSignal();
    }

    /// <summary>
    /// Sets the state to Normal and clears the combo, clearance and persistence. The visual reset
    /// is queued behind the local launch delay, or behind the positive remote difference between
    /// otherLaunchApplyDelay and tripDelayFrames. When needDelay is false the visual resets at
    /// once. The streak is kept and reported to the GUI if non-zero. The ball is stopped,
    /// unparented and parked at a fixed position.
    /// </summary>
    public void ResetBall(bool needDelay = true)
    {
        ballControllerParameters.isSkillImproved = false;

        ballBaseParameters.ballState = ModifierData.BallState.Normal;

        if (needDelay)
        {
            var delay = 0;

            if (!ballControllerParameters.isRemote)
            {
                delay = ballControllerParameters.launchApplyFrameDelay;
            }
            else
            {
                if (ballControllerParameters.otherLaunchApplyDelay > ballControllerParameters.tripDelayFrames)
                {
                    delay = ballControllerParameters.otherLaunchApplyDelay - ballControllerParameters.tripDelayFrames;
                }
            }

            BallActions ballActions = new BallActions(delay);

            listBallActions.Add(ballActions);
        }
        else
        {
            ballVisual.ResetBall(true);
        }

        ResetCombo();

        ballControllerParameters.clearance = false;

        if (guiController != null)
        {
            if (ballControllerParameters.currentStreak != 0)
            {
                guiController.SetGoalShieldStreak(ballControllerParameters.currentStreak);
            }
        }

        ballBaseParameters.persistentEffect = false;
        myTransform.SetParent(null);
        myRigidbody.velocity = Vector3.zero;
        myTransform.position = new Vector3(0, -5, 20);
        ballCondition.ResetBall();
    }

	/// <summary>
	/// Builds a serve parabola. The heading from the angle is (sin, -cos), so 0 degrees gives (0,
	/// -1) and 30 degrees gives (0.5, -0.866). For goal 1 the x is mirrored and the launching team
	/// is 2; otherwise it is team 1. Online non-master clients apply the remote delay. Both
	/// colliders are off until FixedUpdate sees the ball enter the lateral field.
	/// </summary>
	public void Serve(ServeData serveData)
    {
		var isMaster = gameSettings.GameNetworkSettings.IsMasterClient();

        // -1 marks a launch by no player. GetLastHeroCharacter returns null for it and
        // ReceivedBall's ">= 0" check fails on it.
        SetLastLaunchPlayerAndTeam(-1,0,false);

        EnableSphereCollider(false);
        ballVisual.EnableSphereCollider(false);

        ballControllerParameters.serving = true;
        ballVisual.serving = true;
        ballBaseParameters.persistentEffect = false;

        myTransform.rotation = Quaternion.identity;
        myRigidbody.velocity = Vector3.zero;
        myTransform.position = serveData.initialPosition;

        var radian = serveData.angle * Mathf.PI / 180;

        var direction = new Vector2(Mathf.Sin(radian), Mathf.Cos(radian)).normalized;

        direction.y *= -1;

        if (serveData.goal == 1)
        {
            direction.x *= -1;
        }

        ballCondition.ResetBall();

        HeroParabolicLaunchData launchData = new HeroParabolicLaunchData();

        launchData.team = serveData.goal == 1 ? 2 : 1;
        launchData.direction = direction;
        launchData.speed = serveData.initialSpeed;
        launchData.damage = serveData.initialDamage;
        launchData.isServe = true;
        launchData.distance = serveData.distance;
        launchData.localDelay = serveData.localDelay;
        launchData.applyDelay = serveData.localDelay;
        launchData.currentStreak = ballControllerParameters.currentStreak;

		if(gameSettings.GameNetworkSettings.onlineMode && !isMaster)
		{
			launchData.remoteDelay = serveData.remoteDelay;
			launchData.applyDelay = serveData.remoteDelay;

		} 

        SetLastTypeShot(HeroLaunchData.LaunchType.parabolic);

        ballBaseParameters.persistentEffect = false;

        SetLastPlayer(-1);

        ResetCombo();

        ballCondition.ResetBall();

        ballVisual.ActiveTrail(launchData);

        if (testLauncherController != null)
        {
            testLauncherController.NewLaunch(4, launchData.direction, false, false);
            testLauncherController.SetBaseSpeedDamage(launchData.speed, launchData.damage);
        }

        StartCoroutine(Launch(launchData.CloneSerialized()));
    }

    /// <summary>
    /// Marks the ball for removal. If it is the next-to-last ball, the manager is asked to resolve
    /// with an empty SkillData. The ball is frozen and its collider turned off. A goal hit by a
    /// ball flagged as scorer damages the goal: offline only while its hp is above 0, online
    /// through MatchNetwork.RemoteGoal. Other goal hits and all other destroy types go through
    /// FinalDestroy.
    /// </summary>
    public void ConfirmDestroy(ModifierData modifierData)
    {
        match.manageBall.MarkToRemoveBall(modifierData.idBall);

        if (modifierData.isNextToLastBall)
        {
            match.manageBall.ResolveBall(new SkillData());
        }

        myTransform.position = modifierData.position;

        EnableSphereCollider(false);

        myRigidbody.velocity = Vector3.zero;

        if (modifierData.destroyType == ModifierData.DestroyType.Goal)
        {
            var ballSpeedBonificationAndSkill = match.manageBall.GetBallController(modifierData.goalData.idBall);

            if (ballSpeedBonificationAndSkill.ballCondition.skillNatureParameters.scorer)
            {
                if (!gameSettings.GameNetworkSettings.onlineMode)
                {

                    if (match.GetGoal(modifierData.goalData.goalNumber).hp > 0)
                    {
                        match.GetGoal(modifierData.goalData.goalNumber).LocalBallImpact(modifierData.goalData, ballSpeedBonificationAndSkill);
                    }
                }
                else
                {
                    StartCoroutine(MatchNetwork.Instance.RemoteGoal(modifierData.goalData.CloneSerialized(), ballSpeedBonificationAndSkill));
                }
            }
            else
            {
                FinalDestroy(modifierData.goalData.position, modifierData.delayCompensation);
            }
        }
        else
        {
            FinalDestroy(modifierData.position, modifierData.delayCompensation);
        }
    }

    /// <summary>
    /// Converts the compensation to frames, drops every queued action due at or after that frame
    /// and queues the destroy effect at that frame. With delay 3, actions at 3 or later are
    /// discarded while those at 0 to 2 still play.
    /// </summary>
    public void FinalDestroy(Vector3 position, float delayCompensation)
    {
        match.manageBall.RemoveMarkBalls();

        var delay = SyncClock.DelayToFrames(delayCompensation);

        listBallActions.RemoveAll(action => action.delay >= delay);

        BallActions ballActions = new BallActions(BallActions.BallActionsEnum.Destroy, position, delay);

        listBallActions.Add(ballActions);

    }

    /// <summary>
    /// Blue for local launches, red for others. It changes sharedMaterial, which in Unity alters
    /// the material asset for every renderer that uses it. It only writes when the colour changes.
    /// </summary>
    public void SetColorPrediction(HeroLaunchData launchData)
    {
        Color newColor = (launchData.isLocal) ? Color.blue : Color.red;

        if (newColor != currentPredictionColor)
        {
            meshPrediction.SetActive(true);
            meshPrediction.GetComponent<MeshRenderer>().sharedMaterial.color = newColor;
            currentPredictionColor = newColor;
        }
    }

    public void Activeblock()
    {
        ballControllerParameters.blocked = true;
    }

    void ResetCombo()
    {
        ballControllerParameters.blocked = false;
        ballControllerParameters.dashed = false;
    }

    /// <summary>
    /// LoadParabolicLaunch reads this to choose the improved signal distance.
    /// </summary>
    public bool HaveCombo()
    {
        return ballControllerParameters.blocked || ballControllerParameters.dashed;
    }

    /// <summary>
    /// Coroutine. It records the clearing player, stops the ball, turns the collider off until
    /// Launch turns it on, and stores -2 as the last player so ReceivedBall treats the next catch
    /// as coming from a clearance. ResetCombo runs before dashed is copied, so a dash survives the
    /// reset. A negative confirmationCompensation waits that many frames before launching; Launch
    /// itself uses positive values as an advance.
    /// </summary>
    public IEnumerator BlockClearance(ClearanceData clearanceData)
    {
        SetLastLaunchPlayerAndTeam(clearanceData.playerNumber, clearanceData.team, clearanceData.parabolicLaunchData.isImproved);

        ballVisual.ResetParabolicSignal();

        ClearanceRestartBall();

        EnableSphereCollider(false);
        SetLastTeam(clearanceData.team);
        SetLastPlayer(-2);

        ResetCombo();

        ballControllerParameters.clearance = true;

        ballBaseParameters.persistentEffect = false;

        ballControllerParameters.dashed = clearanceData.isDashing;

        if (testLauncherController != null)
        {
            testLauncherController.NewLaunch(5, clearanceData.parabolicLaunchData.direction, false, false);
            testLauncherController.SetBaseSpeedDamage(clearanceData.parabolicLaunchData.speed, clearanceData.parabolicLaunchData.damage);
        }

        if (clearanceData.parabolicLaunchData.confirmationCompensation < 0)
        {
            yield return SyncClock.Instance.WaitForFrames(System.Math.Abs(clearanceData.parabolicLaunchData.confirmationCompensation));
        }
       
        StartCoroutine(Launch(clearanceData.parabolicLaunchData.CloneSerialized()));
    }

    public void ClearanceRestartBall()
    {
        myRigidbody.velocity = Vector3.zero;
        ballCondition.ResetBall();
    }

    /// <summary>
    /// Applies the speed coefficients, recomputes the speed and uses the same local and remote
    /// timing as ConfirmReflect. Normal and effect velocities are multiplied by 1000, then clamped,
    /// which sets the magnitude to the new speed along the current heading: a velocity of 12
    /// becomes 18 at speed 18. Parabolas keep their landing point through ChangeParabolicSpeed. Any
    /// other state leaves the velocity at zero, which stops the ball.
    /// </summary>
    public void ModifySpeed(ModifierData ballModifierData)
    {
        ballCondition.SetSpeedModifier(ballModifierData.listSpeedCoefModification);

        ballBaseParameters.speed = GetSpeed();
        ballBaseParameters.speed = Mathf.Min(Mathf.Max(gameSettings.BallSettings.minSpeed, ballBaseParameters.speed), gameSettings.BallSettings.maxSpeed);

        myTransform.position = ballModifierData.position;

        var advanceFrames = 0;
        var delay = 0;
        Vector3 velocity = Vector3.zero;

        if (ballModifierData.isLocal)
        {
            advanceFrames = ballControllerParameters.launchApplyFrameDelay - ballModifierData.confirmationDelayFrames;

            if (ballModifierData.confirmationDelayFrames > 0)
            {
                delay = ballModifierData.confirmationDelayFrames;
            }
        }
        else
        {
            advanceFrames = ballControllerParameters.otherLaunchApplyDelay - ballModifierData.confirmationDelayFrames;

            if (ballControllerParameters.launchApplyFrameDelay == ballControllerParameters.otherLaunchApplyDelay)
            {
                delay = ballModifierData.confirmationDelayFrames;
            }
            else if (ballControllerParameters.launchApplyFrameDelay > ballControllerParameters.otherLaunchApplyDelay)
            {
                delay = ballModifierData.confirmationDelayFrames + ballControllerParameters.launchApplyFrameDelay - ballControllerParameters.otherLaunchApplyDelay;
            }
            else
            {
                delay = ballModifierData.confirmationDelayFrames - (ballControllerParameters.otherLaunchApplyDelay - ballControllerParameters.launchApplyFrameDelay);
            }
        }

        switch(ballBaseParameters.ballState)
        {
            case ModifierData.BallState.Normal:
            case ModifierData.BallState.Effect:
                velocity = Vector3.ClampMagnitude(myRigidbody.velocity * 1000, ballBaseParameters.speed);
                break;
            case ModifierData.BallState.Parabolic:
                velocity = ChangeParabolicSpeed(ballBaseParameters.speed, ballModifierData);
                break;
        }

        myRigidbody.velocity = velocity;

        listBallActions.Clear();

        switch (ballBaseParameters.ballState)
        {
            case ModifierData.BallState.Normal:

                // Visual actions are queued only while the visual ball is active.
                if (ballVisual.isActiveAndEnabled)
                {
                    BallActions ballActions = new BallActions(ballModifierData.position, velocity.normalized, ballBaseParameters.speed, advanceFrames);

                    listBallActions.Add(ballActions);
                }

                break;

            case ModifierData.BallState.Effect:

                if (ballVisual.isActiveAndEnabled)
                {
                    if (ballModifierData.isBallUp)
                    {
                        var dir = SetImproveDirection(ballModifierData.direction, 0);
                        var angle = Vector3.Angle(ballModifierData.direction, dir);
                        var x = ballBaseParameters.speed * Mathf.Cos((angle * Mathf.Deg2Rad));
                        var y = ballBaseParameters.speed * Mathf.Sin((angle * Mathf.Deg2Rad));
                        ballBaseParameters.initialEffectDirection = new Vector3(x, -y, 0);
                    }
                    else
                    {
                        ballBaseParameters.initialEffectDirection = new Vector3(ballBaseParameters.speed, 0, 0);
                    }

                    // Keeps the curvature per unit speed. A turn rate of 6 recorded at a
                    // savedSpeed of 20 becomes 9 at speed 30.
                    var decreasingAngle = ballModifierData.decreasingAngle / ballControllerParameters.savedSpeed * ballBaseParameters.speed;
                    ballBaseParameters.decreasingAngle = decreasingAngle;
                    ballBaseParameters.currentAngleMove = ballModifierData.currentAngleMove;
                    var isClosedEffect = ballBaseParameters.isClosedEffect;

                    BallActions ballActions = new BallActions(ballModifierData.position, isClosedEffect, ballBaseParameters.isUpForce, ballBaseParameters.direction, ballModifierData.currentAngleMove, decreasingAngle, gameSettings.BallSettings.effectOpenInitialAngle, gameSettings.BallSettings.effectOpenDecreasingAngle, gameSettings.BallSettings.effectOpenMinAngle,
                                                              ballBaseParameters.speed, gameSettings.BallSettings.effectClosedInitialAngle, gameSettings.BallSettings.effectClosedDecreasingAngle, gameSettings.BallSettings.effectClosedMaxAngle,
                                                              ballBaseParameters.initialEffectDirection, ballBaseParameters.persistentEffect, gameSettings.BallSettings.effectBonification, advanceFrames);

                    listBallActions.Add(ballActions);
                }

                break;
            case ModifierData.BallState.Parabolic:

                // No parabolic visual is queued during a clearance, but the physics replay below
                // still runs.
                if (!IsClearance())
                {
                    if (ballVisual.isActiveAndEnabled)
                    {
                        BallActions ballActions = new BallActions(ballModifierData.position, velocity, ballBaseParameters.gravity, ballBaseParameters.persistentEffect, gameSettings.BallSettings.parableAngle, ballBaseParameters.speed, false, GetDamage(), advanceFrames);

                        listBallActions.Add(ballActions);
                    }
                }

                break;
        }

        AdvanceFrames(delay, false);

        if (testLauncherController != null)
        {
            testLauncherController.NewType(7, ballModifierData.direction);
            testLauncherController.SetSkillSpeedBonification(ballCondition.GetSpeedCoef());
            testLauncherController.SetFinal(GetSpeed(), GetDamage());
        }
    }

    /// <summary>
    /// The new heading is scaled by 100 with the old y velocity kept, then clamped back to the old
    /// speed. So the total speed is kept and the horizontal heading changes: (10, 0, 0) with
    /// direction (0, 1) becomes (0, 0, 10).
    /// </summary>
    public void ChangeDirection(Vector2 dir)
    {
        ballBaseParameters.direction = dir;
        myRigidbody.velocity = Vector3.ClampMagnitude(new Vector3(dir.x * 100, myRigidbody.velocity.y, dir.y * 100), myRigidbody.velocity.magnitude);
    }

    public void ActiveVisualBall()
    {
        ballVisual.ActiveBall();
    }

    public void DisableVisualBall(bool useDelay = true)
    {
        ballVisual.DisableBall(useDelay);
    }

    void OnEnabled()
    {
        if (listBallActions != null && listBallActions.Count > 0)
        {
            Debug.LogError("Quedaron acciones en la cola, algo mal ocurrio en el disable anterior");

            ClearActionList();
        }
    }

    /// <summary>
    /// Editor drawing of the last trace: a red line from the ball to the first hit, and a green bar
    /// at each hit with lines between them. While the prediction mesh is on, it also draws a line
    /// in the prediction colour from the physics ball to the visual ball.
    /// </summary>
    void OnDrawGizmos()
    {
        if (impactPoints != null && impactPoints.Count> 0)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(myTransform.position, impactPoints[0].point);

            Gizmos.color = Color.green;
            for (int i=0; i< impactPoints.Count; i++)
            {
                Vector3 point = impactPoints[i].point;

                Gizmos.DrawCube(point, new Vector3(0.5f, 10, 0.5f));
                if (i< impactPoints.Count-1)
                {
                    Gizmos.DrawLine(impactPoints[i].point, impactPoints[i+1].point);
                }
            }
        }

        if (meshPrediction.gameObject.activeSelf && ballVisual != null)
        {
            Gizmos.color = currentPredictionColor;
            Gizmos.DrawLine(myTransform.position, ballVisual.myTransform.position);
        }
    }

    /// <summary>
    /// Gives BallBase the fake flag stored on the condition's skill parameters.
    /// </summary>
    protected override bool IsFake()
    {
        return ballCondition.skillNatureParameters.fake;
    }
}

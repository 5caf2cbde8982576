/*
 * Drives one hero's movement on the field: walking, dashing, jumping, blocking, recoil after a hit
 * and turning toward the input, plus the timing of launch animations. Initialize must run first:
 * it caches components and settings and marks the hero as local or remote, and remote heroes skip
 * rotation, hands-collider resizing and friction setup. Each physics step the caller passes input
 * to NewMovement, which updates the target angle and routes to NormalMove or Dashing, while
 * FixedUpdate turns the transform toward that angle. Wall collisions set per-side block flags that
 * CheckDirection and ValidDirection use to strip or refuse motion into walls. A launch runs as
 * InitLaunch, then FinishLaunch, and BreakLaunch can stop the launching hero's finish.
 */
using System.Collections;
using UnityEngine;

public class HeroMovement : MonoBehaviour
{
    private HeroCondition heroCondition;
    HeroCharacter heroCharacter;
    HeroNetwork heroNetwork;
    HeroVisual heroVisual;
    /// <summary>
    /// Cached Transform, filled on first read through myTransform, so SetDefaultRotation can use it
    /// while Initialize is still running.
    /// </summary>
    private Transform MyTransform;
    private Transform myTransform
    {
        get
        {
            if (MyTransform == null)
            {
                MyTransform = transform;
            }
            return MyTransform;
        }
    }
    /// <summary>
    /// Distance left in the current dash; Dash sets it from settings and Dashing lowers it by speed
    /// times the fixed step until it reaches zero.
    /// </summary>
    float dashDistance;

    public Rigidbody myRigidbody { get; set; }
    public float lastMovSpeed { get; private set; }
    public Vector3 dashDirection { get; set; }
    /// <summary>
    /// Set by BlockMove and cleared by UnblockMove or UnBlockWalls; while true, local heroes are
    /// not free and NewMovement does not move them.
    /// </summary>
    bool blockMove;
    /// <summary>
    /// Per-side wall flags are set in OnCollisionEnter and cleared in OnCollisionExit; they cancel
    /// motion toward that side.
    /// </summary>
    bool blockUp;
    bool blockDown;
    public bool blockRight;
    public bool blockLeft;
    private float speed;
    bool dashing;
    bool jumping;
    bool blocking;
    /// <summary>
    /// True while the Recoil coroutine is running; RecoilCancel clears it to end the recoil loop.
    /// </summary>
    public bool receding;
    float recoilSpeed;
    /// <summary>
    /// Normalized horizontal recoil direction; PredictRecoil applies its friction deceleration
    /// along this vector.
    /// </summary>
    public Vector3 recoilDirection;
    float blockDuration;
    CapsuleCollider handsCollider;
    Vector2 lastDirection;
    /// <summary>
    /// Velocity recorded every physics step while receding, so hitting the top or bottom wall can
    /// restore its x and y with z set to zero.
    /// </summary>
    public Vector3 lastReceding;

    /// <summary>
    /// Friction, gravity magnitude and mass are read only for the local hero and feed the
    /// deceleration model in PredictRecoil.
    /// </summary>
    float dynamicCoef;
    float gravity;
    float mass;

    /// <summary>
    /// Factors applied to the hands collider during a dash or jump; a zero in settings is replaced
    /// by 1 so the collider never collapses.
    /// </summary>
    float heightHandsColliderMultiplier;
    float radiusHandsColliderMultiplier;
    float initialHeightHandsCollider;
    float initialRadiusHandsCollider;
    /// <summary>
    /// Time.time of the last successful Dash, used by IsDashingForCombo.
    /// </summary>
    float lastDashTime;
    /// <summary>
    /// Must run before any movement call. For a remote hero init stays false, so ResetHandsCollider
    /// never changes its collider and the friction values are never read.
    /// </summary>
    public void Initialize(GameSettings gameSettings, Match matchRef, ScoreManager scoreManager, bool isLocalPlayer, HeroVisual heroVis, HeroNetwork heroNet)
    {
        this.gameSettings = gameSettings;
        this.scoreManager = scoreManager;
        this.match = matchRef;

        blockUp = false;
        blockDown = false;
        blockRight = false;
        blockLeft = false;
        blockMove = false;

        dashing = false;
        jumping = false;
        receding = false;
        blocking = false;

        heroCharacter = GetComponent<HeroCharacter>();
        // Placed after heroCharacter is fetched because the default rotation depends on the team.
        SetDefaultRotation();
        heroCondition = GetComponent<HeroCondition>();
        myRigidbody = GetComponent<Rigidbody>();
        handsCollider = GetComponent<CapsuleCollider>();

        lastDashTime = 0;
        finalSpeedRotation = this.gameSettings.HeroSettings.speedRotationCoef;

        heroVisual = heroVis;
        heroNetwork = heroNet;

        if (isLocalPlayer)
        {
            initialHeightHandsCollider = this.handsCollider.height;
            initialRadiusHandsCollider = this.handsCollider.radius;

            heightHandsColliderMultiplier = this.gameSettings.HeroSettings.heightHandsColliderMultiplier;
            if (heightHandsColliderMultiplier == 0)
            {
                heightHandsColliderMultiplier = 1;
            }

            radiusHandsColliderMultiplier = this.gameSettings.HeroSettings.radiusHandsColliderMultiplier;
            if (radiusHandsColliderMultiplier == 0)
            {
                radiusHandsColliderMultiplier = 1;
            }
            // init is set before ResetHandsCollider so that call applies the sizes just stored.
            init = true;
            ResetHandsCollider();
            isRemote = false;
            // Physics.gravity.y is negative, so negating it gives a positive magnitude, e.g. -9.81
            // becomes 9.81.
            gravity = Physics.gravity.y * (-1);
            mass = myRigidbody.mass;
            dynamicCoef = handsCollider.material.dynamicFriction;
        }
        else
        {
            isRemote = true;
        }
        normalLaunchAnimationDuration = this.gameSettings.HeroSettings.normalLaunchAnimationDuration;
        criticLaunchAnimationDuration = this.gameSettings.HeroSettings.criticLaunchAnimationDuration;
        blockDuration = this.gameSettings.HeroSettings.blockDuration;
    }

    public void SetHeroCharacter(HeroCharacter heroChar)
    {
        this.heroCharacter = heroChar;
    }

    /// <summary>
    /// Records the recoil velocity each physics step; only local heroes are turned here.
    /// </summary>
    void FixedUpdate()
    {
        if (IsReceding())
        {
            lastReceding = myRigidbody.velocity;
        }
        if (isRemote == false)
        {
            Rotate();
        }
    }

    /// <summary>
    /// Turns finalSpeedRotation degrees per second in rotationDirection while more than 25 degrees
    /// from targetAngle, then snaps exactly onto it. E.g. yaw 90 with target 270 gives a delta of
    /// 180, so it steps; within 25 degrees it sets 270.
    /// </summary>
    private void Rotate()
    {
        Vector3 newRotation = myTransform.eulerAngles;
        if (Mathf.Abs(Mathf.DeltaAngle(myTransform.eulerAngles.y, targetAngle)) > 25)
        {
            newRotation.y += finalSpeedRotation * Time.fixedDeltaTime * rotationDirection;
            myTransform.eulerAngles = newRotation;
        }
        else
        {
            newRotation.y = targetAngle;
            myTransform.eulerAngles = newRotation;
        }
    }

    /// <summary>
    /// Moves the transform directly rather than through the rigidbody, by direction times speed
    /// times the fixed step, after CheckDirection has removed any axis pushing into a wall.
    /// </summary>
    public void NormalMove(Vector3 direction, float _speed)
    {
        speed = _speed;
        lastMovSpeed = speed;
        Vector3 move = CheckDirection(direction);
        myTransform.localPosition += move * Time.fixedDeltaTime * _speed;
    }

    /// <summary>
    /// One fixed step of a dash along dashDirection. It ends when the distance is used up or the
    /// direction runs into a blocked side. E.g. dashDistance 3 at speed 15 with a 0.02 s step
    /// removes 0.3 per step, so it takes ten steps.
    /// </summary>
    public void Dashing()
    {
        if (dashDistance <= 0)
        {
            FinishDash();
            return;
        }

        else if (ValidDirection(new Vector2(dashDirection.x, dashDirection.z)))
        {
            if (speed <= 0)
            {
                FinishDash();
            }
            dashDistance -= Time.fixedDeltaTime * speed;
            myTransform.localPosition += dashDirection * Time.fixedDeltaTime * speed;
        }
        else
        {
            FinishDash();
        }
    }

    /// <summary>
    /// Local heroes shrink the hands collider back unless a block still holds it; remote heroes
    /// without the ball restart network prediction.
    /// </summary>
    public void FinishDash()
    {
        dashing = false;

        if (blocking == false && isRemote == false)
        {
            ResetHandsCollider();
        }

        if (isRemote == true && heroCharacter.HaveBall(true) == false)
        {
            heroNetwork.RestartPrediction();
        }
    }

    /// <summary>
    /// Starts a dash only when IsFree and returns false otherwise. The distance always comes from
    /// settings, whatever the speed.
    /// </summary>
    public bool Dash(float _speed, Vector3 direction)
    {
        if (IsFree())
        {
            lastDashTime = Time.time;
            speed = _speed;
            dashing = true;
            if (blocking == false && isRemote == false)
            {
                MultiplyHandsCollider();
            }

            if (direction == Vector3.zero)
            {
                // With no input the dash goes toward the team's forward side: right for team 1,
                // left otherwise.
                direction = heroCharacter.GetTeam() == 1 ? Vector3.right : Vector3.left;
            }

            if(isRemote == false)
            {
                // Local input is a 2D stick vector in x and y, so y is moved onto the z axis;
                // remote callers already pass a world vector.
                dashDirection = new Vector3(direction.x, 0, direction.y);
            }
            else
            {
                dashDirection = direction;
            }
            dashDistance = gameSettings.HeroSettings.dashDistance;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Multiplies the current sizes, so repeated calls compound until ResetHandsCollider restores
    /// the initial ones.
    /// </summary>
    private void MultiplyHandsCollider()
    {
        handsCollider.height *= heightHandsColliderMultiplier;
        handsCollider.radius *= radiusHandsColliderMultiplier;
    }

    public void ResetHandsCollider()
    {
        if (init)
        {
            handsCollider.height = initialHeightHandsCollider;
            handsCollider.radius = initialRadiusHandsCollider;
        }
    }

    public bool IsBlocking()
    {
        return blocking;
    }

    public bool IsJumping()
    {
        return jumping;
    }

    public bool IsReceding()
    {
        return receding;
    }

    public bool IsDashing()
    {
        return dashing;
    }

    /// <summary>
    /// True during a dash and for half a second after it started, e.g. a dash begun at 10.0 still
    /// counts at 10.5 even if it ended earlier.
    /// </summary>
    public bool IsDashingForCombo()
    {
        return dashing || (Time.time - lastDashTime <= .5f);
    }

    public bool IsMoveBlocked()
    {
        return blockMove;
    }

    /// <summary>
    /// Remote heroes jump whenever asked; local ones only when free. jumping stays true until a
    /// Floor collision in OnCollisionEnter clears it.
    /// </summary>
    public bool Jump()
    {
        if (isRemote == true || IsFree())
        {
            if (heroNetwork == null)
            {
                MultiplyHandsCollider();
            }

            myRigidbody.AddForce(new Vector3(0, gameSettings.HeroSettings.jumpForce, 0));
            jumping = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Marks the hero as jumping without any force, so it counts as busy until it touches the
    /// floor.
    /// </summary>
    public void BlinkJump()
    {
        jumping = true;
    }

    /// <summary>
    /// Local heroes are also held by blockMove, Stun and Felled; remote heroes only by dashing or
    /// jumping.
    /// </summary>
    public bool IsFree()
    {
        if (isRemote == false)
        {
            return dashing == false && jumping == false && blockMove == false &&
        heroCondition.StateManager.IsActive(StateData.Type.Stun) == false &&
        heroCondition.StateManager.IsActive(StateData.Type.Felled) == false;
        }
        else
        {
            return dashing == false && jumping == false;
        }
    }

    /// <summary>
    /// Any contact restores the local hands collider. Walls are found by layer, then their side by
    /// object name.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (isRemote == false)
        {
            ResetHandsCollider();
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("Wall") || collision.gameObject.layer == LayerMask.NameToLayer("WallGoal"))
        {
            FinishDash();
            switch (collision.gameObject.name)
            {
                case "WallUp":
                    // During recoil, hitting the top or bottom wall keeps the recorded x and y
                    // velocity but drops z, so the hero slides along the wall.
                    if (IsReceding())
                    {
                        this.myRigidbody.velocity = new Vector3(lastReceding.x, lastReceding.y, 0);
                    }
                    blockUp = true;
                    break;
                case "WallDown":
                    if (IsReceding())
                    {
                        this.myRigidbody.velocity = new Vector3(lastReceding.x, lastReceding.y, 0);
                    }
                    blockDown = true;
                    break;
                case "WallRight":
                    blockRight = true;
                    break;
                case "WallLeft":
                    blockLeft = true;
                    break;
            }
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("MidWall"))
        {
            FinishDash();
            // The middle wall's side is picked from the hero's x position: a hero at positive x is
            // blocked on its left.
            if (myTransform.position.x > 0)
            {
                blockLeft = true;
            }
            else
            {
                blockRight = true;
            }
        }
        else if (jumping)
        {
            if (collision.gameObject.layer == LayerMask.NameToLayer("Floor"))
            {
                jumping = false;
            }
        }
    }

    /// <summary>
    /// Mirrors OnCollisionEnter, clearing the same side flags when contact ends.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Wall") || collision.gameObject.layer == LayerMask.NameToLayer("WallGoal"))
        {
            switch (collision.gameObject.name)
            {
                case "WallUp":
                    blockUp = false;
                    break;
                case "WallDown":
                    blockDown = false;
                    break;
                case "WallRight":
                    blockRight = false;
                    break;
                case "WallLeft":
                    blockLeft = false;
                    break;
            }
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("MidWall"))
        {
            if (myTransform.position.x > 0)
            {
                blockLeft = false;
            }
            else
            {
                blockRight = false;
            }
        }
    }

    /// <summary>
    /// Team 1 faces 90 degrees and other teams face 270; targetAngle is set too so Rotate does not
    /// turn the hero away again.
    /// </summary>
    public void SetDefaultRotation()
    {
        if (heroCharacter.GetTeam() == 1)
        {
            myTransform.eulerAngles = new Vector3(0, 90, 0);
            targetAngle = 90;
        }
        else
        {
            myTransform.eulerAngles = new Vector3(0, 270, 0);
            targetAngle = 270;
        }
    }

    /// <summary>
    /// Zeroes z when pushing into the top or bottom wall and x when pushing into a side wall. The x
    /// checks rebuild from the already-filtered z, so (1,0,1) with blockUp and blockRight becomes
    /// (1,0,0) and then (0,0,0).
    /// </summary>
    Vector3 CheckDirection(Vector3 moveDirection)
    {
        Vector3 newDirection = moveDirection;
        if (blockUp && moveDirection.z > 0)
        {
            newDirection = new Vector3(newDirection.x, 0, 0);
        }
        if (blockDown && moveDirection.z < 0)
        {
            newDirection = new Vector3(newDirection.x, 0, 0);
        }
        if (blockRight && moveDirection.x > 0)
        {
            newDirection = new Vector3(0, 0, newDirection.z);
        }
        if (blockLeft && moveDirection.x < 0)
        {
            newDirection = new Vector3(0, 0, newDirection.z);
        }
        return newDirection;
    }

    /// <summary>
    /// Yaw in degrees measured clockwise from +y: Vector2.Angle only gives 0 to 180, so negative x
    /// is mirrored. E.g. (1,0) gives 90, (-1,0) gives 270 and (0,-1) gives 180, matching the team
    /// default facings.
    /// </summary>
    public float GetTargetAngle(Vector2 direction)
    {
        float power = Vector2.Angle(new Vector2(0, 1), direction);
        if (direction.x < 0)
        {
            power = 360f - power;
        }
        return power;
    }

    /// <summary>
    /// Coroutine; a zero direction does nothing. Speed is magnitude times recoil, taken before y is
    /// cleared, and is zero under Root. E.g. direction (3,0,4) and recoil 2 give speed 10, and
    /// (30,0,40) is clamped to length 10.
    /// </summary>
    public IEnumerator Recoil(Vector3 direction, float recoil)
    {
        if (direction != Vector3.zero)
        {
            receding = true;

            recoilSpeed = direction.magnitude * recoil;
            if (heroCondition.StateManager.IsActive(StateData.Type.Root))
            {
                recoilSpeed = 0;
            }

            direction.y = 0;
            myRigidbody.velocity = Vector3.ClampMagnitude(direction * recoilSpeed, recoilSpeed);
            recoilDirection = direction.normalized;
            // Waits one physics step per pass until squared speed falls to recoilStopCoef or
            // RecoilCancel clears receding.
            while (receding && myRigidbody.velocity.sqrMagnitude > gameSettings.HeroSettings.recoilStopCoef)
            {
                if (blockLeft && direction.x < 0)
                {
                    if (blockRight && direction.x > 0)
                    {
                        myRigidbody.velocity = Vector3.zero;
                    }
                }
                yield return new WaitForFixedUpdate();
            }
            // A ball holder stops the ball at its x when offline or when it is the local player
            // and sends that over the network; on other online clients prediction restarts
            // instead.
            if (heroCharacter.HaveBall(true) == true)
            {
                if (gameSettings.GameNetworkSettings.onlineMode == false || heroNetwork.isLocalPlayer)
                {
                    var playerNumber = heroCharacter.GetPlayerNumber();
                    var team = heroCharacter.GetTeam();
                    if (scoreManager != null)
                    {
                        scoreManager.StopBall(playerNumber, team, myTransform.position.x);
                        heroNetwork.SendStopBall(scoreManager.GetBallSpeed(), scoreManager.GetBallDamage(), playerNumber, team, myTransform.position.x);
                    }
                }
                else if (heroNetwork.isLocalPlayer == false)
                {
                    heroNetwork.RestartPrediction();
                }
            }
            receding = false;
            // receding is already false here, so the visual recoil effect starts with false.
            heroVisual.EffectRecoilCoroutine = StartCoroutine(heroVisual.EffectRecoil(receding));
        }
    }

    /// <summary>
    /// Only clears the flag; the Recoil loop exits at its next check.
    /// </summary>
    public void RecoilCancel()
    {
        receding = false;
    }
    /// <summary>
    /// Simulates up to timeFrame physics steps of recoil with constant deceleration gravity times
    /// friction times mass along recoilDirection. It stops early once speed is 1 or less, then
    /// tests whether the predicted x passes that team's goal, widened by the offset and collider
    /// radius. E.g. 9.81, 0.5 and 2 give 9.81, which removes about 0.196 of velocity per 0.02 s
    /// step.
    /// </summary>
    public bool PredictRecoil(int team, int timeFrame)
    {
        Vector3 predictPos = myTransform.position;
        Vector3 predictVelocity = myRigidbody.velocity;
        //dont clamp the velocity, it's used for the predition to set if the hero is near the goal or not based on the time
        var gval = gravity * dynamicCoef * mass;
        var g = recoilDirection * gval;
        var gt = g * Time.fixedDeltaTime;

        for (var i = 0; i < timeFrame; ++i)
        {
            if (predictVelocity.magnitude > 1)
            {
                predictVelocity -= gt;
                predictPos += predictVelocity * Time.fixedDeltaTime;
            }
            else
            {
                break;
            }
        }

        // Team 1 checks against goal1 from the negative-x side; any other team checks against
        // goal2 from the positive side.
        if (team == 1)
        {
            return predictPos.x + gameSettings.BallSettings.goalRecoilOffset < (match.goal1.myTransform.position.x + (gameSettings.BallSettings.colliderRadius));
        }
        return predictPos.x - gameSettings.BallSettings.goalRecoilOffset > (match.goal2.myTransform.position.x - (gameSettings.BallSettings.colliderRadius));
    }

    /// <summary>
    /// Fetches HeroCharacter if it is missing; returns 90 for team 1, otherwise 270, including when
    /// no HeroCharacter exists.
    /// </summary>
    private float SetDefaultTargetAngle()
    {
        if (heroCharacter == null)
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        if (heroCharacter != null && heroCharacter.GetTeam() == 1)
        {
            return 90;
        }
        return 270;
    }

    public float GetCurrentSpeed()
    {
        return speed;
    }

    /// <summary>
    /// Per-step entry point for input. It acts when the hero is free, jumping or dashing, so heroes
    /// can steer in the air, and returns the x/z move vector, or zero when busy.
    /// </summary>
    public Vector3 NewMovement(ref Vector2 direction, int team, float _speed)
    {
        if (IsFree() || IsJumping() || dashing)
        {
            float targetAngle_ = 0f;

            if (direction.x == 0 && direction.y == 0)
            {
                targetAngle_ = SetDefaultTargetAngle();
            }
            else
            {
                targetAngle_ = GetTargetAngle(direction);
            }

            // While blocking the facing is frozen. A new target picks the turn direction from the
            // sign of the shortest DeltaAngle.
            if (blocking == false)
            {
                if (targetAngle_ != targetAngle)
                {
                    targetAngle = targetAngle_;
                    var newRotation = myTransform.eulerAngles;
                    if (Mathf.DeltaAngle(newRotation.y, targetAngle) > 0)
                        rotationDirection = 1;
                    else
                        rotationDirection = -1;
                }
            }

            var moveDirection = new Vector3(direction.x, 0, direction.y);

            // Movement also waits out blockMove and Stun; it walks unless dashing or blocking, and
            // a running dash continues through Dashing.
            if (blockMove == false && heroCondition.StateManager.IsActive(StateData.Type.Stun) == false)
            {
                if (dashing == false && blocking == false)
                {
                    NormalMove(moveDirection, _speed);
                }
                else if (dashing == true)
                {
                    Dashing();
                }
            }
            return moveDirection;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Freezes the hero and ends any dash. Remote heroes pause prediction, horizontal velocity can
    /// be zeroed while y is kept so falling continues, and the facing can reset to the team
    /// default.
    /// </summary>
    public void BlockMove(bool setDefault = true, bool stopVelocity = true)
    {
        blockMove = true;
        FinishDash();
        speed = 0;
        if (isRemote)
        {
            heroNetwork.SetPredictionActive(false);
        }
        if (stopVelocity)
        {
            myRigidbody.velocity = new Vector3(0, myRigidbody.velocity.y, 0);
        }
        if (setDefault == true)
        {
            SetDefaultRotation();
        }

        if (isTest == false && heroVisual != null)
        {
            heroVisual.anim.SetFloat("Speed", speed);
        }
    }

    /// <summary>
    /// Sets blocking, applies the block push and starts the timer that ends the block after
    /// blockDuration.
    /// </summary>
    public void Block(Vector2 blockDirection, float finalSpeedMovement)
    {
        blocking = true;
        BlockMoveBlockPosition(blockDirection, finalSpeedMovement);
        StartCoroutine(FinishBlock());
    }

    /// <summary>
    /// Counts blockDuration down in fixed steps, continuing while zero or more remains, so it waits
    /// at least the full duration. It then restores the collider, resumes remote prediction when
    /// not dashing, unblocks, and lets local heroes move position again.
    /// </summary>
    IEnumerator FinishBlock()
    {
        var timeBlock = blockDuration;
        var waitForFixedUpdate = new WaitForFixedUpdate();
        while (timeBlock >= 0)
        {
            yield return waitForFixedUpdate;
            timeBlock -= Time.fixedDeltaTime;
        }
        ResetHandsCollider();

        if (heroNetwork.isLocalPlayer == false && IsDashing() == false)
        {
            heroNetwork.RestartPrediction();
        }
        UnblockMove();
        if (isRemote == false)
        {
            heroCharacter.UnBlockPosition();
        }
    }

    /// <summary>
    /// The push and speed reset only apply when not dashing; the facing always returns to the team
    /// default.
    /// </summary>
    public void BlockMoveBlockPosition(Vector2 direction, float speedMovement)
    {
        if (dashing == false)
        {
            BlockInertia(direction, speedMovement);
            speed = 0;
        }

        SetDefaultRotation();
    }
    /// <summary>
    /// Sets velocity to direction times speed clamped to that speed, unless it points into a left
    /// or right wall. E.g. (0.6,0.8) at speed 5 gives (3,0,4), length 5.
    /// </summary>
    private void BlockInertia(Vector2 direction, float speedMovement)
    {
        var moveDirection = new Vector3(direction.x, 0, direction.y);
        if (blockLeft == false || moveDirection.x >= 0) //there is no wall on left, or the hero is moving away from it
        {
            if (blockRight == false || moveDirection.x <= 0)//there is no wall on right, or the hero is moving away from it
            {
                myRigidbody.velocity = Vector3.ClampMagnitude(moveDirection * speedMovement, speedMovement);
            }
        }
    }

    /// <summary>
    /// Remote heroes resume network prediction once released.
    /// </summary>
    public void UnblockMove()
    {
        blockMove = false;
        blocking = false;
        if (isRemote)
        {
            heroNetwork.RestartPrediction();
        }
    }

    /// <summary>
    /// Clears every wall flag and blockMove at once, without waiting for OnCollisionExit.
    /// </summary>
    public void UnBlockWalls()
    {
        blockUp = false;
        blockDown = false;
        blockRight = false;
        blockLeft = false;
        blockMove = false;
    }

    /// <summary>
    /// Takes x and world z as a 2D vector. A zero vector is refused when the hero is pressed
    /// against the middle wall on its own side, that is at positive x with blockLeft or at negative
    /// x with blockRight; otherwise any component into a blocked side is refused.
    /// </summary>
    bool ValidDirection(Vector2 direction)
    {
        if (direction.x == 0 && direction.y == 0)
        {
            if (myTransform.position.x > 0 && blockLeft)
            {
                return false;
            }
            else if (myTransform.position.x < 0 && blockRight)
            {
                return false;
            }
        }
        if (blockUp && direction.y > 0)
        {
            return false;
        }
        if (blockDown && direction.y < 0)
        {
            return false;
        }
        if (blockRight && direction.x > 0)
        {
            return false;
        }
        if (blockLeft && direction.x < 0)
        {
            return false;
        }
        return true;
    }

    float normalLaunchAnimationDuration;
    float criticLaunchAnimationDuration;

    bool init = false;

    /// <summary>
    /// Stays false until Initialize sets it for remote heroes.
    /// </summary>
    bool isRemote = false;
    /// <summary>
    /// Set by BreakLaunch and reset by InitLaunch; FinishLaunch skips the launching hero while it
    /// is set.
    /// </summary>
    bool breakingLaunch;

    public void BreakLaunch()
    {
        breakingLaunch = true;
    }

    /// <summary>
    /// Animated launches use the normal duration, or the critic one for critical normal and effect
    /// launches, divided by 1 plus the streak bonus, e.g. 0.6 with a 0.2 bonus gives 0.5.
    /// Non-animated launches keep their own duration.
    /// </summary>
    public void CalculateBaseAnimationTime(Vector2 defaultDirection, HeroLaunchData launchData)
    {
        launchData.defaultDirection = defaultDirection;
        if (launchData.withAnimation)
        {
            var bonification = 1 + launchData.GetCurrentStreakSpeedBonification(gameSettings.BallSettings.streakSpeedBonificacion);

            var baseAnim = normalLaunchAnimationDuration;
            if (launchData.type == HeroLaunchData.LaunchType.normal || launchData.type == HeroLaunchData.LaunchType.effect)
            {
                if (launchData.isCritic == true)
                {
                    baseAnim = criticLaunchAnimationDuration;
                }
            }

            launchData.baseAnimationTime = baseAnim / bonification;
        }
        else
        {
            launchData.baseAnimationTime = launchData.animationDuration;
        }
    }

    public IEnumerator InitLaunch(HeroLaunchData launchData)
    {
        breakingLaunch = false;
        if (launchData.withAnimation == false && launchData.isLaunchHero)
        {
            heroVisual.OnInitLaunchNoAnimation();
        }
        if (heroNetwork.isLocalPlayer)
        {
            // For the local player this reduces to base minus tripTime, e.g. 0.5 with trip 0.1
            // leaves 0.4.
            launchData.baseAnimationTime = launchData.baseAnimationTime - launchData.localDelay - (launchData.tripTime - launchData.localDelay);
            launchData.applyDelay = launchData.localDelay;
        }
        else
        {
            launchData.baseAnimationTime = launchData.baseAnimationTime - launchData.remoteDelay - (launchData.tripTime - launchData.localDelay);
            launchData.applyDelay = launchData.remoteDelay;
        }
        // The wait never drops below minBaseAnimationTime, converted to frames by SyncClock.
        if (launchData.baseAnimationTime > gameSettings.HeroSettings.minBaseAnimationTime)
        {
            yield return SyncClock.Instance.WaitForFrames(SyncClock.DelayToFrames(launchData.baseAnimationTime));
        }
        else
        {
            yield return SyncClock.Instance.WaitForFrames(SyncClock.DelayToFrames(gameSettings.HeroSettings.minBaseAnimationTime));
        }

        _currentFinishLaunch = StartCoroutine(FinishLaunch(launchData));
    }

    /// <summary>
    /// Handle of the FinishLaunch coroutine started by InitLaunch.
    /// </summary>
    public Coroutine _currentFinishLaunch;
    /// <summary>
    /// Non-launching heroes always finish; the launching hero is skipped after BreakLaunch. A
    /// launching hero still receding stops the ball under the same rule as Recoil, then the
    /// character is released after lockedTime real seconds.
    /// </summary>
    public IEnumerator FinishLaunch(HeroLaunchData launchData, float lockedTime = 0.2f)
    {
        if (breakingLaunch == false || launchData.isLaunchHero == false)
        {
            if (launchData.isLaunchHero)
            {
                heroVisual.FinishLaunchEffect();
            }
            heroCondition.FinishLaunch(launchData, launchData.type);

            if (heroCharacter != null && launchData.isLaunchHero)
            {
                heroCharacter.FinishLaunchLocked();
            }

            if (launchData.isLaunchHero && IsReceding() == true)
            {
                if (gameSettings.GameNetworkSettings.onlineMode == false || heroNetwork.isLocalPlayer)
                {
                    var playerNumber = heroCharacter.GetPlayerNumber();
                    var team = heroCharacter.GetTeam();
                    if (scoreManager != null)
                    {
                        scoreManager.StopBall(playerNumber, team, myTransform.position.x);
                        heroNetwork.SendStopBall(scoreManager.GetBallSpeed(), scoreManager.GetBallDamage(), playerNumber, team, myTransform.position.x);
                    }
                }
            }
            yield return SyncClock.Instance.WaitForRealSeconds(lockedTime);

            if (heroCharacter != null)
            {
                heroCharacter.FinishLaunch(launchData.type);
            }
        }
    }

    /// <summary>
    /// The unsigned angle to the default direction is negated when x and y share a sign, e.g. (1,1)
    /// against (1,0) gives 45, then -45.
    /// </summary>
    public void SetLaunchDirection(Vector2 direction, Vector2 defaultDirection)
    {
        var angulo = Vector2.Angle(direction, defaultDirection);

        if ((direction.y < 0 && direction.x < 0) || (direction.y > 0 && direction.x > 0))
        {
            angulo *= -1f;
        }
        heroVisual.SetLaunchDirection(angulo);
    }

    /// <summary>
    /// Yaw in degrees that Rotate turns toward; set by SetDefaultRotation and NewMovement.
    /// </summary>
    private float targetAngle = 0;
    /// <summary>
    /// +1 or -1 chosen by NewMovement; 0 until the first target change.
    /// </summary>
    int rotationDirection = 0;
    /// <summary>
    /// Turn rate in degrees per second, taken from settings.
    /// </summary>
    float finalSpeedRotation;

    /// <summary>
    /// When true, BlockMove skips the animator Speed update.
    /// </summary>
    bool isTest = false;

    GameSettings gameSettings;
    ScoreManager scoreManager;
    Match match;
}

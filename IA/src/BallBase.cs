using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common part of the ball (BallController) and of its visual copy (BallVisual): the shared flight
/// state, the cached components and the movement steps both of them run each physics frame.
/// </summary>
public abstract class BallBase : MonoBehaviour
{
    /// <summary>
    /// Flight state shared by the ball and its visual copy. Fields rather than properties, because
    /// BallController passes gravity by reference.
    /// </summary>
    public class BallBaseParameters
    {
        public ModifierData.BallState ballState;
        public bool isPass;

        public Vector2 direction;
        public float speed;

        /// <summary>
        /// Only the Parabolic state adds it to the velocity each physics frame.
        /// </summary>
        public Vector3 gravity;
        public bool persistentEffect;

        /// <summary>
        /// Curved shots: the velocity is initialEffectDirection turned about the vertical axis by
        /// currentAngleMove degrees, and the angle turns by decreasingAngle degrees a second.
        /// </summary>
        public bool isClosedEffect;
        public bool isUpForce;
        public float currentAngleMove;
        public float decreasingAngle;
        public Vector3 initialEffectDirection;
    }

    public BallBaseParameters ballBaseParameters;

    [HideInInspector] public SphereCollider sphereCollider;
    [HideInInspector] public Match match;
    [HideInInspector] public ManageBall manageBall;
    [HideInInspector] public GameSettings gameSettings;

    protected List<Collider> collidersManager;

    private Transform MyTransform;
    private Rigidbody MyRigidbody;

    /// <summary>
    /// Looked up once and cached, so it can be used before Initialize runs.
    /// </summary>
    public Transform myTransform
    {
        get
        {
            if (MyTransform == null)
                MyTransform = transform;
            return MyTransform;
        }
    }

    public Rigidbody myRigidbody
    {
        get
        {
            if (MyRigidbody == null)
                MyRigidbody = GetComponent<Rigidbody>();
            return MyRigidbody;
        }
    }

    /// <summary>
    /// Steps the ball the given number of physics frames at once, to catch up with a delay.
    /// </summary>
    protected abstract void AdvanceFrames(int frames, bool isLaunch);

    protected abstract bool IsFake();

    public void EnableSphereCollider(bool value)
    {
        sphereCollider.enabled = value;
    }

    public float GetDecreasingAngle()
    {
        return ballBaseParameters.decreasingAngle;
    }

    protected void UpdatePosition(Vector3 position)
    {
        myTransform.position = position;
    }

    protected void IncreasePosition(Vector3 increment)
    {
        myTransform.position += increment;
    }

    protected void UpdateVelocity(Vector3 velocity)
    {
        myRigidbody.velocity = velocity;
    }

    protected void IncreaseVelocity(Vector3 increment)
    {
        myRigidbody.velocity += increment;
    }

    /// <summary>
    /// A floor contact only counts while the ball falls, so a rising ball is not bounced again.
    /// </summary>
    protected bool CheckFall()
    {
        return myRigidbody.velocity.y < 0f;
    }

    /// <summary>
    /// A wall contact only counts while the ball moves away from z = 0 on its own side; once the z
    /// velocity has flipped the same contact no longer matches.
    /// </summary>
    protected bool CheckDirection()
    {
        return (myTransform.position.z < 0f && myRigidbody.velocity.z < 0f) || (myTransform.position.z > 0f && myRigidbody.velocity.z > 0f);
    }

    /// <summary>
    /// One physics frame of a curved shot. The deviation is measured from the shot's heading (0
    /// degrees towards +x, team2Rotation towards -x), positive when it points to -z. A shot that
    /// started upwards turns its deviation up, any other one turns it down, by decreasingAngle a
    /// second. A closed curve turns across the heading up to effectClosedMaxAngle on the other
    /// side; an open one only straightens to effectOpenMinAngle on its own side. Example: closed,
    /// downwards, deviation 30, rate 40 and a 0.02 step give 29.2. A deviation already past the
    /// limit is left where it is.
    /// </summary>
    protected void EffectMove()
    {
        BallController.Settings settings = gameSettings.BallSettings;
        bool towardsPositiveX = ballBaseParameters.direction.x > 0;
        float heading = towardsPositiveX ? 0f : settings.team2Rotation;

        float deviation = towardsPositiveX
            ? Mathf.DeltaAngle(heading, ballBaseParameters.currentAngleMove)
            : Mathf.DeltaAngle(ballBaseParameters.currentAngleMove, heading);

        float step = ballBaseParameters.decreasingAngle * Time.fixedDeltaTime;

        if (ballBaseParameters.isUpForce)
        {
            float limit = ballBaseParameters.isClosedEffect ? settings.effectClosedMaxAngle : -settings.effectOpenMinAngle;
            if (deviation < limit)
                deviation = Mathf.Min(deviation + step, limit);
        }
        else
        {
            float limit = ballBaseParameters.isClosedEffect ? -settings.effectClosedMaxAngle : settings.effectOpenMinAngle;
            if (deviation > limit)
                deviation = Mathf.Max(deviation - step, limit);
        }

        ballBaseParameters.currentAngleMove = towardsPositiveX ? heading + deviation : heading - deviation;

        UpdateVelocity(Quaternion.Euler(new Vector3(0, ballBaseParameters.currentAngleMove, 0)) * ballBaseParameters.initialEffectDirection);
    }

    /// <summary>
    /// Works out the arc that lands at the given distance. Serves and clearances bring their own
    /// distance; any other arc uses the improved or the normal parable distance from the settings.
    /// The speed is split by the elevation angle (radians) into a flat part along direction and a
    /// vertical part, and the gravity is the one that brings the ball from its height (measured to
    /// its bottom, half its scale below the centre) down to the floor after distance / flat speed.
    /// Example: height 1, speed 10, angle 0 and distance 10 give one second and gravity (0, -2, 0).
    /// </summary>
    protected void CalculateParabolicGravitySpeed(Transform ballTransform, bool isServe, bool isClearance, bool isImproved, bool isJumping, float distance, float parabolicAngle, ref Vector3 gravity, ref Vector3 velocity, Vector2 direction, float speed)
    {
        if (!isServe && !isClearance)
        {
            distance = isImproved ? gameSettings.BallSettings.improvedParableDistance : gameSettings.BallSettings.parableDistance;
        }

        Vector3 flatDirection = new Vector3(direction.x, 0, direction.y).normalized;

        float flatSpeed = speed * Mathf.Cos(parabolicAngle);
        float verticalSpeed = speed * Mathf.Sin(parabolicAngle);

        float height = ballTransform.position.y - ballTransform.localScale.y / 2;
        float time = distance / flatSpeed;

        // Solves 0 = h + vy*t - g*t²/2 for g.
        float gravityY = 2f * (height + verticalSpeed * time) / (time * time);

        gravity = new Vector3(0, -gravityY, 0);
        velocity = flatDirection * flatSpeed + Vector3.up * verticalSpeed;
    }

    /// <summary>
    /// Sets up a straight shot (or a pass) along the launch direction at the stored speed. A
    /// jumping shot more than 0.5 above the launch height aims down at a floor point closer in, at
    /// maxHeight * minDistance / height ahead. finalDirection returns the direction used.
    /// </summary>
    protected void LoadNormalLaunch(HeroNormalLaunchData launchData, ref Vector3 finalDirection)
    {
        ballBaseParameters.ballState = launchData.isPass ? ModifierData.BallState.Pass : ModifierData.BallState.Normal;

        Vector2 direction = ballBaseParameters.direction;
        finalDirection = new Vector3(direction.x, 0, direction.y);

        float height = myTransform.position.y;
        if (launchData.isJumping && height >= launchData.correctLaunchHeight + 0.5f)
        {
            float distance = gameSettings.BallSettings.maxHeight * gameSettings.BallSettings.minDistance / height;
            Vector3 floorPoint = new Vector3(myTransform.position.x + distance * direction.x, 0, myTransform.position.z + distance * direction.y);
            finalDirection = (floorPoint - myTransform.position).normalized;
        }

        UpdateVelocity(Vector3.ClampMagnitude(finalDirection * ballBaseParameters.speed, ballBaseParameters.speed));
    }
}

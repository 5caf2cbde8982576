/*
 * Holds one queued ball action. Each constructor stamps its kind in ballActionType and fills only
 * the fields that kind uses, leaving the others at their defaults. It then passes the frame count
 * to SetDelay, which splits it into a wait or a catch-up. Whoever plays the action should read
 * only the fields that its kind's constructor set: a Collision action, for example, carries no
 * speed, damage or launchData.
 */
using UnityEngine;

/// <summary>
/// One action queued by the ball for its visual copy (a launch, a bounce, a catch, a reset, a
/// clearance or the destroy effect), played once its delay in physics frames has run out. Each
/// constructor takes the frames to wait: a negative value means the visual copy is already behind,
/// so the action plays at once and the visual ball is advanced by that many frames instead.
/// </summary>
public class BallActions
{
    /// <summary>
    /// The last constructor takes a kind of its own choosing, so these values are not tied
    /// one-to-one to the typed constructors.
    /// </summary>
    public enum BallActionsEnum
    {
        NormalLaunch,
        EffectLaunch,
        ParabolicLaunch,
        Collision,
        ReceivedBall,
        ResetBall,
        DoClearance,
        Destroy
    }

    /// <summary>
    /// Only the Collision constructor records this, in collisionType.
    /// </summary>
    public enum CollisionType
    {
        Floor,
        Wall,
        UpZ,
        Reflect
    }

    public BallActionsEnum ballActionType;
    /// <summary>
    /// After SetDelay, at most one of delay and advanceVisualFrames is above zero, and a frame
    /// count of 0 leaves both at zero.
    /// </summary>
    public int delay;
    public int advanceVisualFrames;
    public bool toRemove;

    /// <summary>
    /// The three launch constructors and the clearance constructor take this; in the launch
    /// constructors it is optional and stays null when not passed.
    /// </summary>
    public HeroLaunchData launchData;
    public Vector3 position;
    public Vector3 direction;
    public Vector3 velocity;
    public float speed;
    /// <summary>
    /// Only the ParabolicLaunch constructor sets damage.
    /// </summary>
    public float damage;

    /// <summary>
    /// These curve fields are set together by the EffectLaunch constructor. The Collision
    /// constructor sets only isClosedEffect, currentAngleMove, decreasingAngle and
    /// initialEffectDirection from this group.
    /// </summary>
    public bool isClosedEffect;
    public bool isUpForce;
    public float currentAngleMove;
    public float decreasingAngle;
    public float effectOpenInitialAngle;
    public float effectOpenDecreasingAngle;
    public float effectOpenMinAngle;
    public float effectClosedInitialAngle;
    public float effectClosedDecreasingAngle;
    public float effectClosedMaxAngle;
    public Vector3 initialEffectDirection;
    public bool persistentEffect;
    public float effectBonification;

    /// <summary>
    /// The ParabolicLaunch and Collision constructors set gravity; every other kind leaves it zero.
    /// </summary>
    public Vector3 gravity;
    public float parableAngle;
    public bool isServe;

    /// <summary>
    /// Only the Collision constructor fills this, from its ballState argument.
    /// </summary>
    public ModifierData.BallState ballstate;
    public CollisionType collisionType;

    public Transform hands;
    public string characterNameNormal;

    /// <summary>
    /// Fills only position, direction, speed and the optional launch data.
    /// </summary>
    public BallActions(Vector3 position, Vector3 direction, float speed, int delay, HeroLaunchData launchData = null)
    {
        ballActionType = BallActionsEnum.NormalLaunch;
        this.position = position;
        this.direction = direction;
        this.speed = speed;
        this.launchData = launchData;
        SetDelay(delay);
    }

    public BallActions(Vector3 position, bool isClosedEffect, bool isUpForce, Vector2 direction, float currentAngleMove, float decreasingAngle,
        float effectOpenInitialAngle, float effectOpenDecreasingAngle, float effectOpenMinAngle, float speed,
        float effectClosedInitialAngle, float effectClosedDecreasingAngle, float effectClosedMaxAngle,
        Vector3 initialEffectDirection, bool persistentEffect, float effectBonification, int delay, HeroLaunchData launchData = null)
    {
        ballActionType = BallActionsEnum.EffectLaunch;
        this.position = position;
        this.isClosedEffect = isClosedEffect;
        this.isUpForce = isUpForce;
        this.direction = direction;
        this.currentAngleMove = currentAngleMove;
        this.decreasingAngle = decreasingAngle;
        this.effectOpenInitialAngle = effectOpenInitialAngle;
        this.effectOpenDecreasingAngle = effectOpenDecreasingAngle;
        this.effectOpenMinAngle = effectOpenMinAngle;
        this.speed = speed;
        this.effectClosedInitialAngle = effectClosedInitialAngle;
        this.effectClosedDecreasingAngle = effectClosedDecreasingAngle;
        this.effectClosedMaxAngle = effectClosedMaxAngle;
        this.initialEffectDirection = initialEffectDirection;
        this.persistentEffect = persistentEffect;
        this.effectBonification = effectBonification;
        this.launchData = launchData;
        SetDelay(delay);
    }

    /// <summary>
    /// This is the only kind that carries the isServe flag and the elevation in parableAngle.
    /// </summary>
    public BallActions(Vector3 position, Vector3 velocity, Vector3 gravity, bool persistentEffect, float parableAngle, float speed, bool isServe, float damage, int delay, HeroLaunchData launchData = null)
    {
        ballActionType = BallActionsEnum.ParabolicLaunch;
        this.position = position;
        this.velocity = velocity;
        this.gravity = gravity;
        this.persistentEffect = persistentEffect;
        this.parableAngle = parableAngle;
        this.speed = speed;
        this.isServe = isServe;
        this.damage = damage;
        this.launchData = launchData;
        SetDelay(delay);
    }

    /// <summary>
    /// Snapshots the whole flight state at a contact, so the visual copy can take over the ball's
    /// velocity, curve and gravity as they were.
    /// </summary>
    public BallActions(Vector3 position, Vector3 velocity, Vector3 direction, float currentAngleMove, float decreasingAngle, ModifierData.BallState ballState, Vector3 gravity,
        Vector3 initialEffectDirection, bool isClosedEffect, CollisionType collisionType, int delay)
    {
        ballActionType = BallActionsEnum.Collision;
        this.position = position;
        this.velocity = velocity;
        this.direction = direction;
        this.currentAngleMove = currentAngleMove;
        this.decreasingAngle = decreasingAngle;
        ballstate = ballState;
        this.gravity = gravity;
        this.initialEffectDirection = initialEffectDirection;
        this.isClosedEffect = isClosedEffect;
        this.collisionType = collisionType;
        SetDelay(delay);
    }

    /// <summary>
    /// Stores only the receiving hands' transform; position stays at its default.
    /// </summary>
    public BallActions(Transform hands, int delay)
    {
        ballActionType = BallActionsEnum.ReceivedBall;
        this.hands = hands;
        SetDelay(delay);
    }

    /// <summary>
    /// Carries nothing but its timing.
    /// </summary>
    public BallActions(int delay)
    {
        ballActionType = BallActionsEnum.ResetBall;
        SetDelay(delay);
    }

    /// <summary>
    /// Unlike the launches, this stores no position: just the launch data and characterNameNormal.
    /// </summary>
    public BallActions(HeroLaunchData launchData, string characterNameNormal, int delay)
    {
        ballActionType = BallActionsEnum.DoClearance;
        this.launchData = launchData;
        this.characterNameNormal = characterNameNormal;
        SetDelay(delay);
    }

    /// <summary>
    /// Only position is filled, so it suits kinds that need nothing more, whichever value is
    /// passed.
    /// </summary>
    public BallActions(BallActionsEnum ballActionType, Vector3 position, int delay)
    {
        this.ballActionType = ballActionType;
        this.position = position;
        SetDelay(delay);
    }

    /// <summary>
    /// Example: 3 waits three frames; -3 plays now and advances the visual ball three frames.
    /// </summary>
    private void SetDelay(int frames)
    {
        // Zero counts as no delay: the action plays in the next check and nothing is advanced.
        if (frames >= 0)
        {
            delay = frames;
            advanceVisualFrames = 0;
        }
        else
        {
            delay = 0;
            advanceVisualFrames = -frames;
        }
    }
}

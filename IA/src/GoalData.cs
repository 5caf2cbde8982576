/*
 * Wraps a MessageData.GoalData so game code can read and set goal outcome, damage, life steal,
 * streak and position with Unity types. The inherited Data wrapper shares the same message object,
 * and GetInternal passes the base wrapper's object to the message before returning it.
 * CalcStreakAfterGoal derives and stores a clamped streak. Equals compares a fixed subset of goal
 * fields, and CloneSerialized produces a deep copy by serialization.
 */
using UnityEngine;

public class GoalData : Data {
    /// <summary>
    /// Conversions to and from MessageData.GoalData.AfterGoalAction are plain enum casts by
    /// underlying value, so both enums must keep the same member order.
    /// </summary>
    public enum AfterGoalAction
    {
        None,
        Serve,
        NextRound,
        EndGame
    }
    private MessageData.GoalData internalData;
    /// <summary>
    /// Position is allocated up front because the position setter writes components into the
    /// existing object rather than replacing it.
    /// </summary>
    public GoalData() {
        this.internalData = new MessageData.GoalData();
        this.internalData.position = new MessageData.Vector3();
    }
    public GoalData(MessageData.GoalData internalClass) {
        this.internalData = new MessageData.GoalData();
        this.internalData.position = new MessageData.Vector3();
        // The base wrapper is pointed at the incoming message first, then this wrapper replaces
        // its own object with it, which discards the position allocated just above.
        this.SetInternal(internalClass);
        // From here on, position reads and writes rely on internalClass.position being non-null.
        this.internalData = internalClass;
    }

    /// <summary>
    /// Cast by underlying value; an out-of-range integer in the message passes through as an
    /// unnamed enum value.
    /// </summary>
    public GoalData.AfterGoalAction afterGoalAction {
        get {
            return (GoalData.AfterGoalAction)internalData.afterGoalAction;
        }
        set {
            internalData.afterGoalAction = (MessageData.GoalData.AfterGoalAction)value;
        }
    }

    public int idRpcGoal {
        get {
            return internalData.idRpcGoal;
        }
        set {
            internalData.idRpcGoal = value;
        }
    }

    public int idBall {
        get {
            return internalData.idBall;
        }
        set {
            internalData.idBall = value;
        }
    }

    public int goalNumber {
        get {
            return internalData.goalNumber;
        }
        set {
            internalData.goalNumber = value;
        }
    }

    public int playerNumber {
        get {
            return internalData.playerNumber;
        }
        set {
            internalData.playerNumber = value;
        }
    }

    public int teamNumber {
        get {
            return internalData.teamNumber;
        }
        set {
            internalData.teamNumber = value;
        }
    }

    public bool islastLaunchBlock {
        get {
            return internalData.islastLaunchBlock;
        }
        set {
            internalData.islastLaunchBlock = value;
        }
    }

    /// <summary>
    /// The getter returns a new UnityEngine.Vector3 copy, so changing its components does not alter
    /// the stored position; assign the whole property to update it.
    /// </summary>
    public Vector3 position {
        get {
            return new Vector3(internalData.position.x, internalData.position.y, internalData.position.z);
        }
        set {
            // Components are copied into the existing MessageData.Vector3, so anyone holding that
            // object sees the change.
            internalData.position.x = value.x;
            internalData.position.y = value.y;
            internalData.position.z = value.z;
        }
    }

    public float hp {
        get {
            return internalData.hp;
        }
        set {
            internalData.hp = value;
        }
    }

    public float shield {
        get {
            return internalData.shield;
        }
        set {
            internalData.shield = value;
        }
    }

    public float damage {
        get {
            return internalData.damage;
        }
        set {
            internalData.damage = value;
        }
    }

    public float damageCoef {
        get {
            return internalData.damageCoef;
        }
        set {
            internalData.damageCoef = value;
        }
    }

    public bool isCritic {
        get {
            return internalData.isCritic;
        }
        set {
            internalData.isCritic = value;
        }
    }

    public bool isServe {
        get {
            return internalData.isServe;
        }
        set {
            internalData.isServe = value;
        }
    }

    public bool isFake {
        get {
            return internalData.isFake;
        }
        set {
            internalData.isFake = value;
        }
    }

    public bool isScorer {
        get {
            return internalData.isScorer;
        }
        set {
            internalData.isScorer = value;
        }
    }

    public bool preventFinish {
        get {
            return internalData.preventFinish;
        }
        set {
            internalData.preventFinish = value;
        }
    }

    public float wasLifeSteal {
        get {
            return internalData.wasLifeSteal;
        }
        set {
            internalData.wasLifeSteal = value;
        }
    }

    public float newLifeStealHP {
        get {
            return internalData.newLifeStealHP;
        }
        set {
            internalData.newLifeStealHP = value;
        }
    }

    public float lifeStealModifier {
        get {
            return internalData.lifeStealModifier;
        }
        set {
            internalData.lifeStealModifier = value;
        }
    }

    public int currentStreak {
        get {
            return internalData.currentStreak;
        }
        set {
            internalData.currentStreak = value;
        }
    }

    public int launchApplyFrameDelay {
        get {
            return internalData.launchApplyFrameDelay;
        }
        set {
            internalData.launchApplyFrameDelay = value;
        }
    }

    public int index {
        get {
            return internalData.index;
        }
        set {
            internalData.index = value;
        }
    }

    /// <summary>
    /// The new modifier hides rather than overrides Data.GetInternal, so a call through a
    /// Data-typed reference returns the base object without this refresh step.
    /// </summary>
    public new MessageData.GoalData GetInternal() {
        this.internalData.SetInternal(base.GetInternal());
        return this.internalData;
    }

    /// <summary>
    /// Subtracts the reduction, clamps at zero, and writes the result into currentStreak before
    /// returning it. For example, 5 and 2 give 3, while 3 and 5 give -2, which is clamped to 0.
    /// </summary>
    public int CalcStreakAfterGoal(int currentStreakParam, int goalStreakReduction) {
        currentStreak = currentStreakParam - goalStreakReduction;
        if (currentStreak < 0) {
            currentStreak = 0;
        }
        return currentStreak;
    }

    /// <summary>
    /// Requires the exact same runtime type, then compares goal, player, team, block flag,
    /// position, hp, shield, damage, coefficient, critic, fake, preventFinish, index and streak.
    /// The id, after-goal action, serve, scorer and life-steal fields, and all inherited Data
    /// fields, take no part in the comparison.
    /// </summary>
    public override bool Equals(object other) {
        if (other == null || GetType() != other.GetType()) {
            return false;
        }

        GoalData otherGoal = (GoalData)other;
        if (goalNumber != otherGoal.goalNumber) {
            return false;
        }
        if (playerNumber != otherGoal.playerNumber) {
            return false;
        }
        if (teamNumber != otherGoal.teamNumber) {
            return false;
        }
        if (islastLaunchBlock != otherGoal.islastLaunchBlock) {
            return false;
        }
        // UnityEngine.Vector3 inequality is approximate, so positions that differ only by a tiny
        // amount still count as equal; the float fields below are compared exactly.
        if (position != otherGoal.position) {
            return false;
        }
        if (hp != otherGoal.hp) {
            return false;
        }
        if (shield != otherGoal.shield) {
            return false;
        }
        if (damage != otherGoal.damage) {
            return false;
        }
        if (damageCoef != otherGoal.damageCoef) {
            return false;
        }
        if (isCritic != otherGoal.isCritic) {
            return false;
        }
        if (isFake != otherGoal.isFake) {
            return false;
        }
        if (preventFinish != otherGoal.preventFinish) {
            return false;
        }
        if (index != otherGoal.index) {
            return false;
        }
        if (currentStreak != otherGoal.currentStreak) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// GetInternal runs first so the serialized message includes the base fields, then the
    /// deserialized copy is wrapped in a new GoalData.
    /// </summary>
    public GoalData CloneSerialized() {
        byte[] serializeInfo = WoRTools.Serialize<MessageData.GoalData>(GetInternal());
        MessageData.GoalData deserializeInfo = WoRTools.Deserialize<MessageData.GoalData>(serializeInfo);

        return new GoalData(deserializeInfo);
    }

    public override int GetHashCode() {
        return base.GetHashCode();
    }
}

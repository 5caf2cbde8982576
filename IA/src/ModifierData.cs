/*
 * Wraps a MessageData.ModifierData message that describes a ball's state behind properties using
 * UnityEngine types. That state covers owner, skill, physics vectors, frame delays and
 * destruction, plus optional serve, goal, clearance and hero-reception payloads. Scalar properties
 * read and write the message directly, and vectors are copied component by component. The two
 * coefficient lists are rebuilt as fresh wrapper lists on every read and written back whole
 * through a private setter, which the Add and Remove increment methods rely on. Base Data state is
 * merged into the message only in GetInternal, which CloneSerialized also calls before making its
 * byte-level copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModifierData : Data
{
    private MessageData.ModifierData internalData;

    /// <summary>
    /// Allocates the four message vectors so the vector setters can write their components. It then
    /// writes empty coefficient lists and zero frame delays through the properties.
    /// </summary>
    public ModifierData ()
    {
        internalData = new MessageData.ModifierData();
        internalData.direction = new MessageData.Vector3();
        internalData.position = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();
        internalData.gravity = new MessageData.Vector3();

        listSpeedCoefModification = new List<SkillsNatureStackState>();
        listDamageCoefModification = new List<SkillsNatureStackState>();
        confirmationDelayFrames = 0;
        launchApplyFrameDelay = 0;
    }

    /// <summary>
    /// A null list becomes an empty one. A non-null list is not kept as the given object, because
    /// the private setter copies each element's message form into the message's own list.
    /// </summary>
    public ModifierData(List<SkillsNatureStackState> listSpeedCoef, List<SkillsNatureStackState> listDamageCoef)
    {
        internalData = new MessageData.ModifierData();
        internalData.direction = new MessageData.Vector3();
        internalData.position = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();
        internalData.gravity = new MessageData.Vector3();

        if (listSpeedCoef != null) { this.listSpeedCoefModification = listSpeedCoef; }
        else { this.listSpeedCoefModification = new List<SkillsNatureStackState>(); }
        if (listDamageCoef != null) { this.listDamageCoefModification = listDamageCoef; }
        else { this.listDamageCoefModification = new List<SkillsNatureStackState>(); }
    }

    /// <summary>
    /// Sets owner, team, skill type and index before the lists. Both list parameters default to
    /// null so callers can leave them out.
    /// </summary>
    public ModifierData(int playerOwner, int teamOwner, SkillData.SkillType skillType, int index, List<SkillsNatureStackState> listSpeedCoef = null, List<SkillsNatureStackState> listDamageCoef = null)
    {
        internalData = new MessageData.ModifierData();
        internalData.direction = new MessageData.Vector3();
        internalData.position = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();
        internalData.gravity = new MessageData.Vector3();

        this.playerOwner = playerOwner;
        this.teamOwner = teamOwner;
        this.skillType = skillType;
        this.index = index;

        if (listSpeedCoef == null) { this.listSpeedCoefModification = new List<SkillsNatureStackState>(); }
        else { this.listSpeedCoefModification = listSpeedCoef; }
        if (listDamageCoef == null) { listDamageCoef = new List<SkillsNatureStackState>(); }
        else { this.listDamageCoefModification = listDamageCoef; }
    }

    /// <summary>
    /// Passes the message to the base class via SetInternal, then uses it as the backing store in
    /// place of the objects just created.
    /// </summary>
    public ModifierData(MessageData.ModifierData internalClass)
    {
        internalData = new MessageData.ModifierData();
        internalData.direction = new MessageData.Vector3();
        internalData.position = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();
        internalData.gravity = new MessageData.Vector3();

        SetInternal(internalClass);
        internalData = internalClass;
    }

    /// <summary>
    /// The numbers matter because ballState casts between this enum and its message counterpart by
    /// value. Pass through Parabolic are 0 to 3 and Hero is 4. No member has 5, SkillOfensive is 6
    /// and the rest count on from there, so Serve is 8 and Clearance is 9.
    /// </summary>
    public enum BallState { Pass, Normal, Effect, Parabolic, Hero, SkillOfensive = 6, SkillDefensive, Serve, Clearance };
    /// <summary>
    /// Goal is 0 up to Reflect at 3, and destroyType matches these to the message enum by number.
    /// </summary>
    public enum DestroyType { Goal, Reception, Cleareance, Reflect };

    /// <summary>
    /// Each read wraps the stored payload in a new ServeData, and each write stores the result of
    /// the value's GetInternal, so assigning null throws. The goal, clearance and hero-reception
    /// properties below follow the same pattern.
    /// </summary>
    public ServeData serveData
    {
        get { return new ServeData(internalData.serveData); }
        set { internalData.serveData = value.GetInternal(); }
    }

    public GoalData goalData
    {
        get { return new GoalData(internalData.goalData); }
        set { internalData.goalData = value.GetInternal(); }
    }

    public ClearanceData clearanceData
    {
        get { return new ClearanceData(internalData.clearanceData); }
        set { internalData.clearanceData = value.GetInternal(); }
    }

    public HeroReceptionData heroReceptionData
    {
        get { return new HeroReceptionData(internalData.heroReceptionData); }
        set { internalData.heroReceptionData = value.GetInternal(); }
    }

    public int playerOwner
    {
        get { return internalData.playerOwner; }
        set { internalData.playerOwner = value; }
    }

    public int teamOwner
    {
        get { return internalData.teamOwner; }
        set { internalData.teamOwner = value; }
    }

    public int index {
        get { return internalData.index; }
        set { internalData.index = value; }
    }

    public int idBall
    {
        get { return internalData.idBall; }
        set { internalData.idBall = value; }
    }

    public bool isNextToLastBall
    {
        get { return internalData.isNextToLastBall; }
        set { internalData.isNextToLastBall = value; }
    }

    public bool needConvertReal
    {
        get { return internalData.needConvertReal; }
        set { internalData.needConvertReal = value; }
    }

    public bool confirmDestroy
    {
        get { return internalData.confirmDestroy; }
        set { internalData.confirmDestroy = value; }
    }

    public DestroyType destroyType
    {
        get { return (ModifierData.DestroyType)internalData.destroyType; }
        set { internalData.destroyType = (MessageData.ModifierData.DestroyType)value; }
    }

    public SkillData.SkillType skillType
    {
        get { return (SkillData.SkillType)internalData.skillType; }
        set { internalData.skillType = (MessageData.SkillData.SkillType)value; }
    }

    public BallState ballState
    {
        get { return (ModifierData.BallState)internalData.ballState; }
        set { internalData.ballState = (MessageData.ModifierData.BallState)value; }
    }

    /// <summary>
    /// Each read returns a new list of new wrappers, so adding to or removing from the result
    /// changes nothing stored. Changes must be assigned back through the private setter, as the
    /// increment methods do.
    /// </summary>
    public List<SkillsNatureStackState> listSpeedCoefModification
    {
        get {
            List<SkillsNatureStackState> returnVar = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listSpeedCoefModification.Count; i++)
            {
                SkillsNatureStackState toAdd = new SkillsNatureStackState(internalData.listSpeedCoefModification[i]);
                returnVar.Add(toAdd);
            }
            return returnVar;
        }
        // Empties the message list and refills it with each wrapper's message form in the given
        // order. An empty list leaves it empty.
        private set {
            internalData.listSpeedCoefModification.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.listSpeedCoefModification.Add(value[i].GetInternal());
            }
        }
    }
    public List<SkillsNatureStackState> listDamageCoefModification
    {
        get {
            List<SkillsNatureStackState> returnVar = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listDamageCoefModification.Count; i++)
            {
                SkillsNatureStackState toAdd = new SkillsNatureStackState(internalData.listDamageCoefModification[i]);
                returnVar.Add(toAdd);
            }
            return returnVar;
        }
        private set {
            internalData.listDamageCoefModification.Clear();
            for (int i = 0 ; i < value.Count ; i++)
            {
                internalData.listDamageCoefModification.Add(value[i].GetInternal());
            }
        }
    }

    public float currentAngleMove
    {
        get { return internalData.currentAngleMove; }
        set { internalData.currentAngleMove = value; }
    }

    /// <summary>
    /// Position, velocity, gravity and direction each return a fresh Unity vector on read. On write
    /// they copy component by component into the message vectors allocated in the constructors.
    /// </summary>
    public Vector3 position
    {
        get { return new Vector3(internalData.position.x, internalData.position.y, internalData.position.z); }
        set {
            internalData.position.x = value.x;
            internalData.position.y = value.y;
            internalData.position.z = value.z;
        }
    }

    public Vector3 velocity
    {
        get { return new Vector3(internalData.velocity.x, internalData.velocity.y, internalData.velocity.z); }
        set {
            internalData.velocity.x = value.x;
            internalData.velocity.y = value.y;
            internalData.velocity.z = value.z;
        }
    }

    public Vector3 gravity
    {
        get { return new Vector3(internalData.gravity.x, internalData.gravity.y, internalData.gravity.z); }
        set {
            internalData.gravity.x = value.x;
            internalData.gravity.y = value.y;
            internalData.gravity.z = value.z;
        }
    }

    public int confirmationDelayFrames
    {
        get { return internalData.confirmationDelayFrames; }
        set { internalData.confirmationDelayFrames = value; }
    }

    public int launchApplyFrameDelay
    {
        get { return internalData.launchApplyFrameDelay; }
        set { internalData.launchApplyFrameDelay = value; }
    }

    public bool isBallUp
    {
        get { return internalData.isBallUp; }
        set { internalData.isBallUp = value; }
    }

    public Vector3 direction
    {
        get { return new Vector3(internalData.direction.x, internalData.direction.y, internalData.direction.z); }
        set {
            internalData.direction.x = value.x;
            internalData.direction.y = value.y;
            internalData.direction.z = value.z;
        }
    }

    public float decreasingAngle
    {
        get { return internalData.decreasingAngle; }
        set { internalData.decreasingAngle = value; }
    }

    /// <summary>
    /// Merges the base Data state into the message before returning it. CloneSerialized relies on
    /// this so its copy carries that state.
    /// </summary>
    public MessageData.ModifierData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }

    /// <summary>
    /// Reads a copy of the speed list, appends an entry built from the coefficient and id, and
    /// writes the whole list back. The returned id is simply the one passed in, so calls that leave
    /// id out all get 0. For example, AddSpeedIncrement(1.5f) adds an entry with coefficient 1.5
    /// and id 0, and a later RemoveSpeedIncrement(0) drops it together with every other id-0 entry.
    /// </summary>
    public int AddSpeedIncrement(float speedIncrementCoef, int id = 0)
    {
        List<SkillsNatureStackState> toAdd = listSpeedCoefModification;
        toAdd.Add(new SkillsNatureStackState(9999f, true, false, speedIncrementCoef, id));
        listSpeedCoefModification = toAdd;
        return id;
    }

    /// <summary>
    /// Same steps as AddSpeedIncrement, applied to the damage list.
    /// </summary>
    public int AddDamageIncrement(float damageIncrementCoef, int id = 0)
    {
        List<SkillsNatureStackState> toAdd = listDamageCoefModification;
        toAdd.Add(new SkillsNatureStackState(9999f, true, false, damageIncrementCoef, id));
        listDamageCoefModification = toAdd;
        return id;
    }
    /// <summary>
    /// Removes every speed entry whose id matches, not just the first. An unknown id leaves the
    /// contents as they were, although the list is still rewritten through the setter.
    /// </summary>
    public void RemoveSpeedIncrement(int id)
    {
        List<SkillsNatureStackState> toRemove = listSpeedCoefModification;
        toRemove.RemoveAll(skill => skill.id == id);
        listSpeedCoefModification = toRemove;
    }
    /// <summary>
    /// Same as RemoveSpeedIncrement, applied to the damage list.
    /// </summary>
    public void RemoveDamageIncrement(int id)
    {
        List<SkillsNatureStackState> toRemove = listDamageCoefModification;
        toRemove.RemoveAll(skill => skill.id == id);
        listDamageCoefModification = toRemove;
    }
    /// <summary>
    /// Serializes the merged message from GetInternal, deserializes the bytes into a new message
    /// and wraps it. The copy is therefore rebuilt from its serialized form, including the base
    /// Data state merged in first.
    /// </summary>
    public ModifierData CloneSerialized()
    {
        byte[] data = WoRTools.Serialize(this.GetInternal());
        MessageData.ModifierData copy = WoRTools.Deserialize<MessageData.ModifierData>(data);
        return new ModifierData(copy);
    }

    /// <summary>
    /// Copies the inherited timing values remoteClock, tripTime, remoteDelay and delayCompensation
    /// onto the clearance payload. Each clearanceData access builds a new wrapper around the stored
    /// payload, so every assignment goes through its own wrapper.
    /// </summary>
    public void ToClearance()
    {
        clearanceData.remoteClock = remoteClock;
        clearanceData.tripTime = tripTime;
        clearanceData.remoteDelay = remoteDelay;
        clearanceData.delayCompensation = delayCompensation;
    }

    /// <summary>
    /// Does the same for the hero-reception payload and also copies idBall onto it.
    /// </summary>
    public void ToHeroReception()
    {
        heroReceptionData.idBall = idBall;
        heroReceptionData.remoteClock = remoteClock;
        heroReceptionData.tripTime = tripTime;
        heroReceptionData.remoteDelay = remoteDelay;
        heroReceptionData.delayCompensation = delayCompensation;
    }
}

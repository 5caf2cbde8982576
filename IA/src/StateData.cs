/// <summary>
/// Wraps the message record for one status effect applied to a character, such as a stun or a slow,
/// with its event, timing, coefficients, stacks and motion data. As in SkillData, each property
/// reads or writes the private message, and both enums cast to the message's enums with no offset.
/// Vectors are copied on read and written into the existing message vectors one component at a
/// time. GetInternal passes the base Data's message into this one before returning it, and
/// SkillData.fromState relies on that when it stores a state.
/// </summary>
public class StateData : Data
{
    /// <summary>
    /// Backing message that every property reads and writes. The third constructor replaces it with
    /// the caller's message.
    /// </summary>
    private MessageData.StateData internalData;

    /// <summary>
    /// The two constructors that build a new message set notify to true. The wrapping constructor
    /// keeps the message's own value.
    /// </summary>
    public StateData(Type state, StateEvent eventType)
    {
        internalData = new MessageData.StateData();

        // The vector setters write into these objects one component at a time, so the objects are
        // allocated here first.
        internalData.sourcePosition = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();

        this.type = state;
        this.eventType = eventType;
        this.notify = true;
    }

    public StateData()
    {
        internalData = new MessageData.StateData();

        internalData.sourcePosition = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();

        this.notify = true;
    }

    /// <summary>
    /// Used by SkillData.fromState on each read to wrap the nested message.
    /// </summary>
    public StateData(MessageData.StateData internalClass)
    {
        internalData = new MessageData.StateData();

        internalData.sourcePosition = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();

        // Gives the message to the base before adopting it, so the base's data and every property
        // here come from the caller's message.
        SetInternal(internalClass);
        this.internalData = internalClass;
    }

    /// <summary>
    /// Cast to the message enum unchanged, so each number here must equal its counterpart there.
    /// For example, Tenacity travels as 16.
    /// </summary>
    public enum Type
    {
        Accelerate = 0,
        Drunk = 1,
        Fear = 2,
        Felled = 3,
        Modified = 4,
        Root = 5,
        Silence = 6,
        Slow = 7,
        Stun = 8,

        Confused = 9,
        Frost = 10,
        Weak = 11,
        Drain = 12,

        EnergyRegMod = 13,
        StaminaRegMod = 14,
        Untraceable = 15,
        Tenacity = 16
    }

    /// <summary>
    /// Unlike SkillData.EventType, these values travel unshifted. For example, Finish is stored as
    /// 5.
    /// </summary>
    public enum StateEvent
    {
        None = 0,
        Enable = 1,
        Disable = 2,
        Clear = 3,
        Inmune = 4,
        Finish = 5
    }

    public Type type
    {
        get
        {
            return (StateData.Type)internalData.type;
        }
        set
        {
            internalData.type = (MessageData.StateData.Type)value;
        }
    }

    public StateEvent eventType
    {
        get
        {
            return (StateData.StateEvent)internalData.eventType;
        }
        set
        {
            internalData.eventType = (MessageData.StateData.StateEvent)value;
        }
    }

    public int id
    {
        get
        {
            return internalData.id;
        }
        set
        {
            internalData.id = value;
        }
    }

    public bool notify
    {
        get
        {
            return internalData.notify;
        }
        set
        {
            internalData.notify = value;
        }
    }

    public float duration
    {
        get
        {
            return internalData.duration;
        }
        set
        {
            internalData.duration = value;
        }
    }

    public float durationMax
    {
        get
        {
            return internalData.durationMax;
        }
        set
        {
            internalData.durationMax = value;
        }
    }

    public float duration2
    {
        get
        {
            return internalData.duration2;
        }
        set
        {
            internalData.duration2 = value;
        }
    }

    public float coef
    {
        get
        {
            return internalData.coef;
        }
        set
        {
            internalData.coef = value;
        }
    }

    public float coef2
    {
        get
        {
            return internalData.coef2;
        }
        set
        {
            internalData.coef2 = value;
        }
    }

    public float coef3
    {
        get
        {
            return internalData.coef3;
        }
        set
        {
            internalData.coef3 = value;
        }
    }

    public float coef4
    {
        get
        {
            return internalData.coef4;
        }
        set
        {
            internalData.coef4 = value;
        }
    }

    public bool blockable
    {
        get
        {
            return internalData.blockable;
        }
        set
        {
            internalData.blockable = value;
        }
    }

    public bool removable
    {
        get
        {
            return internalData.removable;
        }
        set
        {
            internalData.removable = value;
        }
    }

    /// <summary>
    /// Reads and writes the message field named haveBall, not a field called stopSkill.
    /// </summary>
    public bool stopSkill
    {
        get
        {
            return internalData.haveBall;
        }
        set
        {
            internalData.haveBall = value;
        }
    }

    public bool releaseBall
    {
        get
        {
            return internalData.releaseBall;
        }
        set
        {
            internalData.releaseBall = value;
        }
    }

    public bool inmunity
    {
        get
        {
            return internalData.inmunity;
        }
        set
        {
            internalData.inmunity = value;
        }
    }

    public UnityEngine.Vector3 sourcePosition
    {
        get
        {
            // Returns a UnityEngine.Vector3 copy. Changing that copy does not reach the message
            // unless it is assigned back.
            return new UnityEngine.Vector3(internalData.sourcePosition.x, internalData.sourcePosition.y, internalData.sourcePosition.z);
        }
        set
        {
            internalData.sourcePosition.x = value.x;
            internalData.sourcePosition.y = value.y;
            internalData.sourcePosition.z = value.z;
        }
    }

    public UnityEngine.Vector3 velocity
    {
        get
        {
            return new UnityEngine.Vector3(internalData.velocity.x, internalData.velocity.y, internalData.velocity.z);
        }
        set
        {
            internalData.velocity.x = value.x;
            internalData.velocity.y = value.y;
            internalData.velocity.z = value.z;
        }
    }

    public float angleImpact
    {
        get
        {
            return internalData.angleImpact;
        }
        set
        {
            internalData.angleImpact = value;
        }
    }

    public float angleObjectDirection
    {
        get
        {
            return internalData.angleObjectDirection;
        }
        set
        {
            internalData.angleObjectDirection = value;
        }
    }

    /// <summary>
    /// The three stack counters are stored as given. Nothing here keeps currentStacks within
    /// maxStacks.
    /// </summary>
    public int currentStacks
    {
        get
        {
            return internalData.currentStacks;
        }
        set
        {
            internalData.currentStacks = value;
        }
    }

    public int stacksToApply
    {
        get
        {
            return internalData.stacksToApply;
        }
        set
        {
            internalData.stacksToApply = value;
        }
    }

    public int maxStacks
    {
        get
        {
            return internalData.maxStacks;
        }
        set
        {
            internalData.maxStacks = value;
        }
    }

    /// <summary>
    /// Passes the base Data's message into this one before returning it, so the serialized state
    /// carries the base's data too.
    /// </summary>
    public MessageData.StateData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }
}

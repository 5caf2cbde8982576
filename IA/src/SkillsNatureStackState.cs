/// <summary>
/// Wraps a MessageData.SkillsNatureStackState message. Each property reads or writes the message
/// directly, and GetInternal returns that same object, so changes made on either side show on the
/// other. Only the parameterless and parameterized constructors build a fresh message, and both set
/// stackeable to true unless told otherwise.
/// </summary>
public class SkillsNatureStackState
{
    MessageData.SkillsNatureStackState internalData;

    public SkillsNatureStackState(MessageData.SkillsNatureStackState internalClass)
    {
        internalData = new MessageData.SkillsNatureStackState();
        // The fresh message is dropped for the caller's, which is shared. If that is null, any
        // property access throws NullReferenceException.
        internalData = internalClass;
    }

    public SkillsNatureStackState()
    {
        internalData = new MessageData.SkillsNatureStackState();

        stackeable = true;
    }

    /// <summary>
    /// A call with no arguments binds to the parameterless constructor, not this one. Omitted
    /// arguments give time 9999, stackeable true, removable false, coef 0 and id 0.
    /// </summary>
    public SkillsNatureStackState(float time = 9999f, bool stackeable = true, bool removable = false, float coef = 0, int id = 0)
    {
        internalData = new MessageData.SkillsNatureStackState();
        this.time = time;
        this.id = id;
        this.coef = coef;
        this.removable = removable;
        this.stackeable = stackeable;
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

    public float time
    {
        get
        {
            return internalData.time;
        }

        set
        {
            internalData.time = value;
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

    public bool stackeable
    {
        get
        {
            return internalData.stackeable;
        }

        set
        {
            internalData.stackeable = value;
        }
    }

    public MessageData.SkillsNatureStackState GetInternal()
    {
        return internalData;
    }

}

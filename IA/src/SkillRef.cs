/*
 * Wraps a MessageData.SkillRef message, adding skill type and index to the BaseRef fields.
 * Properties read and write the wrapped message, and the skill type is cast by numeric value
 * between the two enums. GetInternal copies the base fields into the message before returning it.
 */
using MessageData;
using UnityEngine;

public class SkillRef : BaseRef
{
    MessageData.SkillRef internalData;

    public SkillRef(MessageData.SkillRef internalClass)
    {
        internalData = new MessageData.SkillRef();

        base.SetInternal(internalClass);

        // The passed message replaces the fresh one, so this wrapper shares the caller's object
        // and does not copy it.
        internalData = internalClass;
    }

    public SkillRef()
    {
        internalData = new MessageData.SkillRef();
    }

    public SkillData.SkillType skillType
    {
        get
        {
            return (SkillData.SkillType)internalData.skillType;
        }

        set
        {
            internalData.skillType = (MessageData.SkillData.SkillType)value;
        }
    }

    public int index
    {
        get
        {
            return internalData.index;
        }

        set
        {
            internalData.index = value;
        }
    }

    public MessageData.SkillRef GetInternal()
    {
        internalData.SetInternal(base.GetInternal());

        return internalData;
    }

    public void SetInternal(MessageData.SkillRef internalClass)
    {
        base.SetInternal(internalClass);

        internalData = internalClass;
    }

    /// <summary>
    /// Kept only on the wrapper; it is not written into the message that GetInternal returns.
    /// </summary>
    public bool changeInInteract { get; set; }
}

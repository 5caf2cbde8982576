/*
 * Wraps a MessageData.SkillModificatorRef message, adding a modifier type and a stack state to the
 * SkillRef fields. Properties read and write the wrapped message directly. ModifierType is cast by
 * numeric value to and from the message's enum, so both enums must keep the same order.
 * GetInternal copies the base SkillRef fields into the message before returning it.
 */
using MessageData;
using UnityEngine;

public class SkillModificatorRef : SkillRef
{
    public enum ModifierType
    {
        SpeedModifier,
        DamageModifier,
        Slow,
        LifeSteal,
        Stun,
        Unstoppable,
        Unblockable,
        Pierce,
        Critic,
        CriticProbability,
        CriticDamage
    }

    MessageData.SkillModificatorRef internalData;

    public SkillModificatorRef()
    {
        internalData = new MessageData.SkillModificatorRef();
        internalData.state = new MessageData.SkillsNatureStackState();
    }

    public SkillModificatorRef(MessageData.SkillModificatorRef internalClass)
    {
        internalData = new MessageData.SkillModificatorRef();
        internalData.state = new MessageData.SkillsNatureStackState();

        // Points the inherited SkillRef state at the same message. The fresh message built above
        // is then replaced, so this wrapper shares and edits the caller's object.
        SetInternal(internalClass);

        internalData = internalClass;
    }

    public ModifierType modifierType
    {
        set
        {
            internalData.modifierType = (MessageData.SkillModificatorRef.ModifierType)value;
        }

        get
        {
            return (SkillModificatorRef.ModifierType)internalData.modifierType;
        }
    }

    public MessageData.SkillModificatorRef GetInternal()
    {
        internalData.SetInternal(base.GetInternal());

        return internalData;
    }

    public SkillsNatureStackState state
    {
        set
        {
            internalData.state = value.GetInternal();
        }

        get
        {
            // Each read makes a new wrapper over the stored message, so edits through it still
            // change this modifier's state.
            return new SkillsNatureStackState(internalData.state);
        }
    }
}

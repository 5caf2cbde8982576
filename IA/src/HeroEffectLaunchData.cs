/*
 * Wraps a MessageData.HeroEffectLaunchData so effect launches get the shared HeroLaunchData
 * properties plus two effect flags, with the type forced to effect in both constructors.
 * GetInternal merges the base state before returning the effect message. CloneSerialized builds an
 * independent copy through a serialize and deserialize round trip. GetInternal hides the base
 * method, so a caller holding a HeroLaunchData reference gets the base message instead.
 */
using UnityEngine;

public class HeroEffectLaunchData : HeroLaunchData
{
    private MessageData.HeroEffectLaunchData internalData;

    public HeroEffectLaunchData()
    {
        internalData = new MessageData.HeroEffectLaunchData();
        type = LaunchType.effect;
    }

    public HeroEffectLaunchData(MessageData.HeroEffectLaunchData internalClass)
    {
        internalData = new MessageData.HeroEffectLaunchData();
        type = LaunchType.effect;
        SetInternal(internalClass);
        // From here this field and the base field reference the caller's message, so base and
        // effect properties write to one object.
        internalData = internalClass;
        type = LaunchType.effect;
    }

    #region Properties

    public bool isClosedEffect { get { return internalData.isClosedEffect; } set { internalData.isClosedEffect = value; } }

    public bool isUpForce { get { return internalData.isUpForce; } set { internalData.isUpForce = value; } }

    #endregion Properties

    #region Functions

    public new MessageData.HeroEffectLaunchData GetInternal()
    {
        // With isSkill or any modifier list set, the base message is only refreshed; otherwise it
        // is passed to this message's SetInternal before returning.
        if (internalData.isSkill || MustUseGetInternal())
        {
            base.GetInternal();
        }
        else
        {
            internalData.SetInternal(base.GetInternal());
        }

        return internalData;
    }

    private bool MustUseGetInternal()
    {
        return internalData.criticProbabilityModificator.Count > 0
            || internalData.criticDamageModificator.Count > 0
            || internalData.listSpeedModificatorSkill.Count > 0
            || internalData.listDamageModificatorSkill.Count > 0
            || internalData.listSlowSkill.Count > 0
            || internalData.listLifeStealSkill.Count > 0;
    }

    public HeroEffectLaunchData CloneSerialized()
    {
        MessageData.HeroEffectLaunchData serializedData = new MessageData.HeroEffectLaunchData();
        byte[] data = WoRTools.Serialize<MessageData.HeroEffectLaunchData>(GetInternal());
        serializedData = WoRTools.Deserialize<MessageData.HeroEffectLaunchData>(data);
        HeroEffectLaunchData client_copy = new HeroEffectLaunchData(serializedData);

        return client_copy;
    }

    #endregion Functions
}

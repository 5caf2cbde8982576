/*
 * Wraps a MessageData.HeroNormalLaunchData so normal launches get the shared HeroLaunchData
 * properties plus the automatic flag, with the type set to normal. GetInternal merges the base
 * state before returning the normal message. CloneSerialized copies it by serializing and
 * deserializing.
 */
using UnityEngine;

public class HeroNormalLaunchData : HeroLaunchData
{
    private MessageData.HeroNormalLaunchData internalData;

    public HeroNormalLaunchData()
    {
        internalData = new MessageData.HeroNormalLaunchData();
        type = LaunchType.normal;
    }

    public HeroNormalLaunchData(MessageData.HeroNormalLaunchData internalClass)
    {
        internalData = new MessageData.HeroNormalLaunchData();
        SetInternal(internalClass);
        // This field and the base field now reference the caller's message. The type is written
        // after that, so it lands on that shared object.
        internalData = internalClass;
        type = LaunchType.normal;
    }

    #region Properties

    public bool automatic { get { return internalData.automatic; } set { internalData.automatic = value; } }

    #endregion Properties

    #region Functions

    public new MessageData.HeroNormalLaunchData GetInternal()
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

    public HeroNormalLaunchData CloneSerialized()
    {
        MessageData.HeroNormalLaunchData serializedData = new MessageData.HeroNormalLaunchData();
        byte[] data = WoRTools.Serialize<MessageData.HeroNormalLaunchData>(GetInternal());
        serializedData = WoRTools.Deserialize<MessageData.HeroNormalLaunchData>(data);
        HeroNormalLaunchData client_copy = new HeroNormalLaunchData(serializedData);

        return client_copy;
    }

    #endregion Functions
}

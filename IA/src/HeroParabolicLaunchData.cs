/*
 * Wraps a MessageData.HeroParabolicLaunchData, adding an angle, a distance, serve, clearance,
 * block and dash flags and a clearance position to the shared launch state, with the type set to
 * parabolic. GetInternal either refreshes the base message or merges it into the parabolic message
 * before returning it. CloneSerialized copies the result through a serialize and deserialize round
 * trip. CanBeModified tightens the base rule.
 */
using UnityEngine;

public class HeroParabolicLaunchData : HeroLaunchData
{
    private MessageData.HeroParabolicLaunchData internalData;

    public HeroParabolicLaunchData()
    {
        internalData = new MessageData.HeroParabolicLaunchData();
        // Allocated so the clearancePosition setter can write components without creating the
        // object.
        internalData.clearancePosition = new MessageData.Vector3();
        type = LaunchType.parabolic;
    }

    public HeroParabolicLaunchData(MessageData.HeroParabolicLaunchData internalClass)
    {
        internalData = new MessageData.HeroParabolicLaunchData();
        type = LaunchType.parabolic;
        SetInternal(internalClass);
        internalData.clearancePosition = new MessageData.Vector3();
        // From here the derived and base fields share the caller's message; the type is set again
        // so it is stored on that object.
        internalData = internalClass;
        type = LaunchType.parabolic;
    }

    #region Properties

    public float angle { get { return internalData.angle; } set { internalData.angle = value; } }

    public bool isServe { get { return internalData.isServe; } set { internalData.isServe = value; } }

    public bool isClearance { get { return internalData.isClearance; } set { internalData.isClearance = value; } }

    public float distance { get { return internalData.distance; } set { internalData.distance = value; } }

    public bool isBlock { get { return internalData.isBlock; } set { internalData.isBlock = value; } }

    public bool isDash { get { return internalData.isDash; } set { internalData.isDash = value; } }

    public Vector3 clearancePosition
    {
        get { return new Vector3(internalData.clearancePosition.x, internalData.clearancePosition.y, internalData.clearancePosition.z); }
        set
        {
            internalData.clearancePosition.x = value.x;
            internalData.clearancePosition.y = value.y;
            internalData.clearancePosition.z = value.z;
        }
    }

    #endregion Properties

    #region Functions

    public new MessageData.HeroParabolicLaunchData GetInternal()
    {
        // With isSkill or any modifier list set, only the base message is refreshed; otherwise it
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

    public HeroParabolicLaunchData CloneSerialized()
    {
        MessageData.HeroParabolicLaunchData serializedData = new MessageData.HeroParabolicLaunchData();
        byte[] data = WoRTools.Serialize<MessageData.HeroParabolicLaunchData>(GetInternal());
        serializedData = WoRTools.Deserialize<MessageData.HeroParabolicLaunchData>(data);
        HeroParabolicLaunchData client_copy = new HeroParabolicLaunchData(serializedData);

        return client_copy;
    }

    /// <summary>
    /// Adds to the base rule: serves and clearances are never modifiable, even with a valid team
    /// and player on a launch that is not a pass.
    /// </summary>
    public override bool CanBeModified()
    {
        if (!base.CanBeModified())
        {
            return false;
        }
        if (isClearance
            || isServe)
        {
            return false;
        }

        return true;
    }

    #endregion Functions
}

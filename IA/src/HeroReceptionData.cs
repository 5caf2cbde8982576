/*
 * Wraps a MessageData.HeroReceptionData describing a hero receiving a ball: team, player, ball and
 * hero positions, ball velocity, recoil, a jumping flag and several delay counters. Vector
 * properties convert between Unity vectors and the message's nested vectors, while the rest read
 * and write message fields directly. GetInternal syncs the Data base before returning the message.
 */
using UnityEngine;

public class HeroReceptionData : Data
{
    private MessageData.HeroReceptionData internalData;

    public HeroReceptionData()
    {
        // Nested vectors are created up front because the vector setters write components into
        // them without allocating.
        internalData = new MessageData.HeroReceptionData();
        internalData.ballPosition = new MessageData.Vector3();
        internalData.ballVelocity = new MessageData.Vector3();
        internalData.heroPosition = new MessageData.Vector3();
    }

    public HeroReceptionData(MessageData.HeroReceptionData internalClass)
    {
        // These objects are replaced by the caller's message below, whose own nested vectors are
        // then used. Neither constructor applies field defaults.
        internalData = new MessageData.HeroReceptionData();
        internalData.ballPosition = new MessageData.Vector3();
        internalData.ballVelocity = new MessageData.Vector3();
        internalData.heroPosition = new MessageData.Vector3();

        SetInternal(internalClass);
        // The wrapper keeps the caller's object by reference, so property changes write straight
        // into that message.
        internalData = internalClass;
    }

    public MessageData.HeroReceptionData GetInternal()
    {
        // Passes the Data base message to this message's SetInternal first, so the returned object
        // has gone through that sync.
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }

    #region Properties

    public int team { get { return internalData.team; } set { internalData.team = value; } }

    public int playerNumber { get { return internalData.playerNumber; } set { internalData.playerNumber = value; } }

    public Vector3 ballPosition
    {
        // Each read builds a new Unity vector from the message, so editing the result does not
        // change the stored position; assign the property instead.
        get { return new Vector3(internalData.ballPosition.x, internalData.ballPosition.y, internalData.ballPosition.z); }
        set
        {
            internalData.ballPosition.x = value.x;
            internalData.ballPosition.y = value.y;
            internalData.ballPosition.z = value.z;
        }
    }

    public Vector3 ballVelocity
    {
        get { return new Vector3(internalData.ballVelocity.x, internalData.ballVelocity.y, internalData.ballVelocity.z); }
        set
        {
            internalData.ballVelocity.x = value.x;
            internalData.ballVelocity.y = value.y;
            internalData.ballVelocity.z = value.z;
        }
    }

    public Vector3 heroPosition
    {
        get { return new Vector3(internalData.heroPosition.x, internalData.heroPosition.y, internalData.heroPosition.z); }
        set
        {
            internalData.heroPosition.x = value.x;
            internalData.heroPosition.y = value.y;
            internalData.heroPosition.z = value.z;
        }
    }

    public bool fixedPosition { get { return internalData.fixedPosition; } set { internalData.fixedPosition = value; } }

    public bool needConfirm { get { return internalData.needConfirm; } set { internalData.needConfirm = value; } }

    public float recoil { get { return internalData.recoil; } set { internalData.recoil = value; } }

    public bool jumping { get { return internalData.jumping; } set { internalData.jumping = value; } }

    public float delayExpected { get { return internalData.delayExpected; } set { internalData.delayExpected = value; } }

    public int launchApplyFrameDelay { get { return internalData.launchApplyFrameDelay; } set { internalData.launchApplyFrameDelay = value; } }

    public int otherLaunchApplyDelay { get { return internalData.otherLaunchApplyDelay; } set { internalData.otherLaunchApplyDelay = value; } }

    public int confirmationDelay { get { return internalData.confirmationDelay; } set { internalData.confirmationDelay = value; } }

    public int idBall { get { return internalData.idBall; } set { internalData.idBall = value; } }

    #endregion Properties
}

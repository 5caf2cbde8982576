/*
 * Wraps a MessageData.ProfileData message holding the selected avatar and frame numbers. It has no
 * base Data class, so GetInternal returns the message as it is with nothing merged in.
 */
using UnityEngine;

public class ProfileData
{
    private MessageData.ProfileData internalData;

    public ProfileData()
    {
        internalData = new MessageData.ProfileData();
    }

    public ProfileData(int avatarDefault, int frameDefault)
    {
        internalData = new MessageData.ProfileData();
        this.AvatarSelected = avatarDefault;
        this.FrameSelected = frameDefault;
    }

    /// <summary>
    /// The passed message replaces the one just created and becomes the backing store.
    /// </summary>
    public ProfileData(MessageData.ProfileData internalClass)
    {
        internalData = new MessageData.ProfileData();
        internalData = internalClass;
    }

    public int AvatarSelected
    {
        get { return internalData.AvatarSelected; }
        set { internalData.AvatarSelected = value; }
    }
    public int FrameSelected
    {
        get { return internalData.FrameSelected; }
        set { internalData.FrameSelected = value; }
    }

    public MessageData.ProfileData GetInternal()
    {
        return internalData;
    }
}

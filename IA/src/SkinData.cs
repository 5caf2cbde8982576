/// <summary>
/// Wraps a skin message whose six integer fields each select one piece of a character's appearance,
/// reading and writing them through properties.
/// </summary>
public class SkinData
{
    /// <summary>
    /// Backing message for all six properties.
    /// </summary>
    private MessageData.SkinData internalData;

    public SkinData()
    {
        internalData = new MessageData.SkinData();
    }

    /// <summary>
    /// Adopts the caller's message as the backing message.
    /// </summary>
    public SkinData(MessageData.SkinData internalClass)
    {
        internalData = new MessageData.SkinData();
        this.internalData = internalClass;
    }

    public int HeadPiece
    {
        get
        {
            return internalData.HeadPiece;
        }
        set
        {
            internalData.HeadPiece = value;
        }
    }

    public int ChestPiece
    {
        get
        {
            return internalData.ChestPiece;
        }
        set
        {
            internalData.ChestPiece = value;
        }
    }

    public int ArmsPiece
    {
        get
        {
            return internalData.ArmsPiece;
        }
        set
        {
            internalData.ArmsPiece = value;
        }
    }

    public int LegPiece
    {
        get
        {
            return internalData.LegPiece;
        }
        set
        {
            internalData.LegPiece = value;
        }
    }

    public int ItemPiece
    {
        get
        {
            return internalData.ItemPiece;
        }
        set
        {
            internalData.ItemPiece = value;
        }
    }

    public int BodyPiece
    {
        get
        {
            return internalData.BodyPiece;
        }
        set
        {
            internalData.BodyPiece = value;
        }
    }

    /// <summary>
    /// Returns the backing message as it is. Unlike SkillData and StateData, there is no base class
    /// whose data has to be passed in first.
    /// </summary>
    public MessageData.SkinData GetInternal()
    {
        return internalData;
    }
}

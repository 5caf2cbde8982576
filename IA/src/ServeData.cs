/*
 * Wraps a MessageData.ServeData message behind properties and converts its start position to and
 * from a Unity vector. The message holds a target goal, a first-serve flag, the start position,
 * speed, damage, distance, angle, a ball id and a reset flag. State from the base Data class is
 * merged into the message only in GetInternal, which CloneSerialized calls before copying through
 * serialization.
 */
using UnityEngine;

public class ServeData : Data
{
    private MessageData.ServeData internalData;

    /// <summary>
    /// Allocates the start-position vector so the initialPosition setter can write its components.
    /// </summary>
    public ServeData()
    {
        internalData = new MessageData.ServeData();
        internalData.initialPosition = new MessageData.Vector3();
    }

    /// <summary>
    /// Passes the message to the base class via SetInternal, then keeps it as the backing store.
    /// </summary>
    public ServeData(MessageData.ServeData internalClass)
    {
        internalData = new MessageData.ServeData();
        internalData.initialPosition = new MessageData.Vector3();

        SetInternal(internalClass);
        internalData = internalClass;
    }

    public MessageData.ServeData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }

    public int goal
    {
        get { return internalData.goal; }
        set { internalData.goal = value; }
    }

    public bool firstServe
    {
        get { return internalData.firstServe; }
        set { internalData.firstServe = value; }
    }

    public Vector3 initialPosition
    {
        // Returns a new Unity vector on each read, so change the position by assigning the
        // property.
        get { return new Vector3(internalData.initialPosition.x, internalData.initialPosition.y, internalData.initialPosition.z); }
        set {
            internalData.initialPosition.x = value.x;
            internalData.initialPosition.y = value.y;
            internalData.initialPosition.z = value.z;
        }
    }

    public float initialSpeed
    {
        get { return internalData.initialSpeed; }
        set { internalData.initialSpeed = value; }
    }

    public float initialDamage
    {
        get { return internalData.initialDamage; }
        set { internalData.initialDamage = value; }
    }

    public float distance
    {
        get { return internalData.distance; }
        set { internalData.distance = value; }
    }

    public float angle
    {
        get { return internalData.angle; }
        set { internalData.angle = value; }
    }

    public int idBall
    {
        get { return internalData.idBall; }
        set { internalData.idBall = value; }
    }

    public bool reset
    {
        get { return internalData.reset; }
        set { internalData.reset = value; }
    }

    /// <summary>
    /// Round-trips the merged message through bytes and wraps the result, so the copy includes the
    /// base Data state merged in by GetInternal.
    /// </summary>
    public ServeData CloneSerialized()
    {
        byte[] data = WoRTools.Serialize(this.GetInternal());
        MessageData.ServeData copy = WoRTools.Deserialize<MessageData.ServeData>(data);
        return new ServeData(copy);
    }
}

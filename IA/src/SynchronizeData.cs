/// <summary>
/// Wraps the message that carries one synchronization sample: a step counter, timing and delay
/// values, target position, direction, speed, velocity, and current stamina and energy. Properties
/// read and write the private message directly, and vectors are copied on read and written into the
/// existing message vectors one component at a time. There is no base class, so GetInternal returns
/// the message with no extra step.
/// </summary>
public class SynchronizeData
{
    /// <summary>
    /// Backing message for every property. The first constructor replaces it with the caller's
    /// message.
    /// </summary>
    private MessageData.SynchronizeData internalData;

    /// <summary>
    /// Adopts the caller's message, so the vector setters write into whatever vector objects that
    /// message holds.
    /// </summary>
    public SynchronizeData(MessageData.SynchronizeData internalClass)
    {
        internalData = new MessageData.SynchronizeData();
        internalData.targetPosition = new MessageData.Vector3();
        internalData.direction = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();

        this.internalData = internalClass;
    }

    /// <summary>
    /// Allocates the three vectors that targetPosition, direction and velocity write into one
    /// component at a time.
    /// </summary>
    public SynchronizeData()
    {
        internalData = new MessageData.SynchronizeData();
        internalData.targetPosition = new MessageData.Vector3();
        internalData.direction = new MessageData.Vector3();
        internalData.velocity = new MessageData.Vector3();
    }

    public int step
    {
        get
        {
            return internalData.step;
        }
        set
        {
            internalData.step = value;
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

    public float delay
    {
        get
        {
            return internalData.delay;
        }
        set
        {
            internalData.delay = value;
        }
    }

    public float realDelay
    {
        get
        {
            return internalData.realDelay;
        }
        set
        {
            internalData.realDelay = value;
        }
    }

    public UnityEngine.Vector3 targetPosition
    {
        get
        {
            // Returns a copy. Changing it does not reach the message unless it is assigned back.
            return new UnityEngine.Vector3(internalData.targetPosition.x, internalData.targetPosition.y, internalData.targetPosition.z);
        }
        set
        {
            internalData.targetPosition.x = value.x;
            internalData.targetPosition.y = value.y;
            internalData.targetPosition.z = value.z;
        }
    }

    public UnityEngine.Vector3 direction
    {
        get
        {
            return new UnityEngine.Vector3(internalData.direction.x, internalData.direction.y, internalData.direction.z);
        }
        set
        {
            internalData.direction.x = value.x;
            internalData.direction.y = value.y;
            internalData.direction.z = value.z;
        }
    }

    public float speed
    {
        get
        {
            return internalData.speed;
        }
        set
        {
            internalData.speed = value;
        }
    }

    /// <summary>
    /// Stored alongside speed as a separate value. Nothing here multiplies the two together.
    /// </summary>
    public float speedCoef
    {
        get
        {
            return internalData.speedCoef;
        }
        set
        {
            internalData.speedCoef = value;
        }
    }

    public UnityEngine.Vector3 velocity
    {
        get
        {
            return new UnityEngine.Vector3(internalData.velocity.x, internalData.velocity.y, internalData.velocity.z);
        }
        set
        {
            internalData.velocity.x = value.x;
            internalData.velocity.y = value.y;
            internalData.velocity.z = value.z;
        }
    }

    public float currentStamina
    {
        get
        {
            return internalData.currentStamina;
        }
        set
        {
            internalData.currentStamina = value;
        }
    }

    public float currentEnergy
    {
        get
        {
            return internalData.currentEnergy;
        }
        set
        {
            internalData.currentEnergy = value;
        }
    }

    /// <summary>
    /// Returns the backing message itself rather than a copy.
    /// </summary>
    public MessageData.SynchronizeData GetInternal()
    {
        return internalData;
    }
}

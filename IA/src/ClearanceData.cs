/// <summary>
/// Wraps a MessageData.ClearanceData so callers can edit team, player, dash state and a parabolic
/// launch through properties. The inherited Data wrapper reads the same message object. GetInternal
/// hands the base wrapper's object to the message before returning it, and CloneSerialized uses
/// that result to build an independent copy.
/// </summary>
public class ClearanceData : Data {
    private MessageData.ClearanceData internalData;

    public ClearanceData() {
        this.internalData = new MessageData.ClearanceData();
    }

    public ClearanceData(MessageData.ClearanceData internalClass) {
        this.internalData = new MessageData.ClearanceData();
        // Base Data.SetInternal accepts the derived message, so the inherited timing properties
        // read and write this same object.
        this.SetInternal(internalClass);
        this.internalData = internalClass;
    }

    public new MessageData.ClearanceData GetInternal() {
        // Calls the message's own SetInternal with the base wrapper's object before the message is
        // returned.
        this.internalData.SetInternal(base.GetInternal());
        return this.internalData;
    }

    public int team {
        get {
            return this.internalData.team;
        }
        set {
            this.internalData.team = value;
        }
    }

    public int playerNumber {
        get {
            return this.internalData.playerNumber;
        }
        set {
            this.internalData.playerNumber = value;
        }
    }

    public bool isDashing {
        get {
            return this.internalData.isDashing;
        }
        set {
            this.internalData.isDashing = value;
        }
    }

    /// <summary>
    /// The getter builds a fresh wrapper around the stored launch data on each read; the setter
    /// stores only the unwrapped internal object.
    /// </summary>
    public HeroParabolicLaunchData parabolicLaunchData {
        get {
            return new HeroParabolicLaunchData(this.internalData.parabolicLaunchData);
        }
        set {
            this.internalData.parabolicLaunchData = value.GetInternal();
        }
    }

    /// <summary>
    /// A serialize and deserialize round trip yields a deep copy, so the clone shares no objects
    /// with this instance.
    /// </summary>
    public ClearanceData CloneSerialized() {
        byte[] serializeInfo = WoRTools.Serialize<MessageData.ClearanceData>(GetInternal());
        MessageData.ClearanceData deserializeInfo = WoRTools.Deserialize<MessageData.ClearanceData>(serializeInfo);

        return new ClearanceData(deserializeInfo);
    }
}

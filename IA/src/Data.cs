/// <summary>
/// Wraps a MessageData.Data and exposes its delay, clock and locality fields as float and bool
/// properties that read and write the wrapped object directly. Subclasses pass their own derived
/// message to SetInternal, so these inherited properties and the subclass's properties operate on
/// one shared object. GetInternal returns that object itself rather than a copy.
/// </summary>
public class Data {

    private MessageData.Data internalData;
    public Data() {
        this.internalData = new MessageData.Data();
    }
    public Data(MessageData.Data internalClass) {
        this.internalData = new MessageData.Data();
        this.internalData = internalClass;
    }

    public float localDelay {
        get {
            return this.internalData.localDelay;
        }
        set {
            this.internalData.localDelay = value;
        }
    }

    public float remoteDelay {
        get {
            return this.internalData.remoteDelay;
        }
        set {
            this.internalData.remoteDelay = value;
        }
    }

    public float applyDelay {
        get {
            return this.internalData.applyDelay;
        }
        set {
            this.internalData.applyDelay = value;
        }
    }

    public float delayCompensation {
        get {
            return this.internalData.delayCompensation;
        }
        set {
            this.internalData.delayCompensation = value;
        }
    }

    public float tripTime {
        get {
            return this.internalData.tripTime;
        }
        set {
            this.internalData.tripTime = value;
        }
    }

    public float localClock {
        get {
            return this.internalData.localClock;
        }
        set {
            this.internalData.localClock = value;
        }
    }

    public float remoteClock {
        get {
            return this.internalData.remoteClock;
        }
        set {
            this.internalData.remoteClock = value;
        }
    }

    public bool isLocal {
        get {
            return this.internalData.isLocal;
        }
        set {
            this.internalData.isLocal = value;
        }
    }

    /// <summary>
    /// Returns the live wrapped object; subclass GetInternal methods call this through base and
    /// pass the result to their derived message.
    /// </summary>
    public MessageData.Data GetInternal() {
        return internalData;
    }

    /// <summary>
    /// Replaces the wrapped object without copying, so the caller and this wrapper share it
    /// afterwards.
    /// </summary>
    public void SetInternal(MessageData.Data internalClass) {
        this.internalData = internalClass;
    }
}

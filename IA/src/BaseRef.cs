/// <summary>
/// Wraps a MessageData.BaseRef and exposes its lastPlayer and lastTeam through properties that read
/// and write the wrapped object directly. No copy is kept, so every change made through this
/// wrapper lands in the wrapped message.
/// </summary>
public class BaseRef {

    private MessageData.BaseRef internalData;

    public BaseRef() {
        this.internalData = new MessageData.BaseRef();
    }
    public BaseRef(MessageData.BaseRef internalClass) {
        this.internalData = new MessageData.BaseRef();
        this.internalData = internalClass;
    }

    public int lastPlayer {
        get {
            return this.internalData.lastPlayer;
        }
        set {
            this.internalData.lastPlayer = value;
        }
    }

    public int lastTeam {
        get {
            return this.internalData.lastTeam;
        }
        set {
            this.internalData.lastTeam = value;
        }
    }

    /// <summary>
    /// Returns the wrapped instance itself, not a copy, so later property writes on this wrapper
    /// stay visible to whoever holds the result.
    /// </summary>
    public MessageData.BaseRef GetInternal() {
        return this.internalData;
    }

    public void SetInternal(MessageData.BaseRef internalClass) {
        this.internalData = internalClass;
    }
}

/*
 * Wraps one MessageData.FrostStateData object and reads and writes its five frost values through
 * properties. The object is created fresh or taken from the caller, and GetInternal hands back
 * that same object. A change made through the wrapper or through the returned object is therefore
 * seen by both.
 */
using MessageData;

public class FrostStateData {

    private MessageData.FrostStateData internalData;

    public FrostStateData()
    {
        internalData = new MessageData.FrostStateData();
    }

    public FrostStateData(int applyStacks, float slowDuration, float rootDuration, float slowSpeedReduction, int maxStacks)
    {
        internalData = new MessageData.FrostStateData();

        this.applyStacks = applyStacks;
        this.slowDuration = slowDuration;
        this.rootDuration = rootDuration;
        this.slowSpeedReduction = slowSpeedReduction;
        this.maxStacks = maxStacks;
    }

    public FrostStateData(MessageData.FrostStateData internalClass)
    {
        internalData = new MessageData.FrostStateData();
        // The wrapper keeps the instance it was given, not an object built from its values, so
        // later property sets change the caller's object.
        internalData = internalClass;
    }

    public int applyStacks
    {
        get { return internalData.applyStacks; }
        set { internalData.applyStacks = value; }
    }
    public float slowDuration
    {
        get { return internalData.slowDuration; }
        set { internalData.slowDuration = value; }
    }
    public float rootDuration
    {
        get { return internalData.rootDuration; }
        set { internalData.rootDuration = value; }
    }
    public float slowSpeedReduction
    {
        get { return internalData.slowSpeedReduction; }
        set { internalData.slowSpeedReduction = value; }
    }
    public int maxStacks
    {
        get { return internalData.maxStacks; }
        set { internalData.maxStacks = value; }
    }
    public MessageData.FrostStateData GetInternal()
    {
        return internalData;
    }

}

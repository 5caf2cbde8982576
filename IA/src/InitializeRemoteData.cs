/*
 * Wraps a MessageData.InitializeRemoteData message behind typed properties so game code can read
 * and write a character's start settings with UnityEngine types. These settings are position,
 * identity, team, stats, speeds, stamina, energy, distances, talents and skin. Each property reads
 * or writes a field of the message held in internalData, and the vector, talent and skin values
 * are converted between the Unity-side wrappers and their message types on every access. State
 * kept by the base Data class is merged into the message only when GetInternal is called, so that
 * call is where the message becomes complete.
 */
using UnityEngine;

public class InitializeRemoteData : Data
{
    private MessageData.InitializeRemoteData internalData;

    /// <summary>
    /// Creates an empty message and fills its nested position, talent and skin objects up front.
    /// This lets InitialPos be written one component at a time and gives the talent and skin
    /// getters an object to wrap.
    /// </summary>
    public InitializeRemoteData()
    {
        internalData = new MessageData.InitializeRemoteData();
        internalData.InitialPos = new MessageData.Vector3();
        internalData.TalentData = new MessageData.TalentManager();
        internalData.SkinData = new MessageData.SkinData();
    }

    /// <summary>
    /// Fills every sent field through the property setters, so each value goes through the same
    /// conversion as any later write. The position, for instance, is copied component by component
    /// into the message vector.
    /// </summary>
    public InitializeRemoteData(float sendClock, Vector3 initialPos, int characterNumber, string characterName, int playerNumber,
        int team, int strength, int agility, int intellect, int endurance, float finalSpeedMovement, float finalDashSpeed, float initialStamina,
        float initialEnergy, float normalDistance, float criticDistance, float parabolicDistance, TalentManager talentData, SkinData skinData, int pose)
    {
        internalData = new MessageData.InitializeRemoteData();
        internalData.InitialPos = new MessageData.Vector3();
        internalData.TalentData = new MessageData.TalentManager();
        internalData.SkinData = new MessageData.SkinData();

        this.SendClock = sendClock;
        this.InitialPos = initialPos;
        this.CharacterNumber = characterNumber;
        this.CharacterName = characterName;
        this.PlayerNumber = playerNumber;
        this.Team = team;
        this.Strength = strength;
        this.Agility = agility;
        this.Intellect = intellect;
        this.Endurance = endurance;
        this.FinalSpeedMovement = finalSpeedMovement;
        this.FinalDashSpeed = finalDashSpeed;
        this.InitialStamina = initialStamina;
        this.InitialEnergy = initialEnergy;
        this.NormalDistance = normalDistance;
        this.CriticDistance = criticDistance;
        this.ParabolicDistance = parabolicDistance;
        // Null talent or skin data is skipped, which leaves the empty objects created above in
        // place. The setters call GetInternal on the value and would throw a
        // NullReferenceException on null.
        if (talentData != null)
        {
            this.TalentData = talentData;
        }
        if (skinData != null)
        {
            this.SkinData = skinData;
        }
        this.Pose = pose;
    }

    /// <summary>
    /// Hands the incoming message to the base class through SetInternal and then uses it as the
    /// backing store in place of the objects created just before. Pose starts at 0 here because
    /// nothing in the message sets it.
    /// </summary>
    public InitializeRemoteData(MessageData.InitializeRemoteData internalClass)
    {
        internalData = new MessageData.InitializeRemoteData();
        internalData.InitialPos = new MessageData.Vector3();
        internalData.TalentData = new MessageData.TalentManager();
        internalData.SkinData = new MessageData.SkinData();

        SetInternal(internalClass);
        internalData = internalClass;
    }

    public float SendClock
    {
        get { return internalData.SendClock; }
        set { internalData.SendClock = value; }
    }

    public Vector3 InitialPos
    {
        // Returns a new Unity vector on each read, so changing the result leaves the stored
        // position as it was. To change it, assign the property.
        get { return new Vector3(internalData.InitialPos.x, internalData.InitialPos.y, internalData.InitialPos.z); }
        set {
            internalData.InitialPos.x = value.x;
            internalData.InitialPos.y = value.y;
            internalData.InitialPos.z = value.z;
        }
    }

    public int CharacterNumber
    {
        get { return internalData.CharacterNumber; }
        set { internalData.CharacterNumber = value; }
    }

    public string CharacterName
    {
        get { return internalData.CharacterName; }
        set { internalData.CharacterName = value; }
    }

    public int PlayerNumber
    {
        get { return internalData.PlayerNumber; }
        set { internalData.PlayerNumber = value; }
    }

    public int Team
    {
        get { return internalData.Team; }
        set { internalData.Team = value; }
    }

    public int Strength
    {
        get { return internalData.Strength; }
        set { internalData.Strength = value; }
    }

    public int Agility
    {
        get { return internalData.Agility; }
        set { internalData.Agility = value; }
    }

    public int Intellect
    {
        get { return internalData.Intellect; }
        set { internalData.Intellect = value; }
    }

    public int Endurance
    {
        get { return internalData.Endurance; }
        set { internalData.Endurance = value; }
    }

    public float FinalSpeedMovement
    {
        get { return internalData.FinalSpeedMovement; }
        set { internalData.FinalSpeedMovement = value; }
    }

    public float FinalDashSpeed
    {
        get { return internalData.FinalDashSpeed; }
        set { internalData.FinalDashSpeed = value; }
    }

    public float InitialStamina
    {
        get { return internalData.InitialStamina; }
        set { internalData.InitialStamina = value; }
    }

    public float InitialEnergy
    {
        get { return internalData.InitialEnergy; }
        set { internalData.InitialEnergy = value; }
    }

    public float NormalDistance
    {
        get { return internalData.NormalDistance; }
        set { internalData.NormalDistance = value; }
    }

    public float CriticDistance
    {
        get { return internalData.CriticDistance; }
        set { internalData.CriticDistance = value; }
    }

    public float ParabolicDistance
    {
        get { return internalData.ParabolicDistance; }
        set { internalData.ParabolicDistance = value; }
    }

    public TalentManager TalentData
    {
        // Each read wraps the stored message in a new TalentManager. Each write stores whatever
        // the given wrapper's GetInternal returns, so assigning null throws; SkinData below works
        // the same way.
        get { return new TalentManager(internalData.TalentData); }
        set { internalData.TalentData = value.GetInternal(); }
    }

    public SkinData SkinData
    {
        get { return new SkinData(internalData.SkinData); }
        set { internalData.SkinData = value.GetInternal(); }
    }

    // The message holds no pose, so it stays with this wrapper and is not sent.
    private int pose;

    public int Pose
    {
        get { return pose; }
        set { pose = value; }
    }

    /// <summary>
    /// Merges the state returned by the base class's GetInternal into the message before handing it
    /// out, which is how inherited fields reach the message. Take the message only through this
    /// method.
    /// </summary>
    public MessageData.InitializeRemoteData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }
}

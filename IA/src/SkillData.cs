/*
 * Wraps the message record for one skill event and exposes its fields as properties and helpers
 * that game code can use directly. Each property reads or writes the private message, converting
 * between MessageData.Vector3 and UnityEngine.Vector3, between message lists and arrays or wrapper
 * lists, and between this class's enums and the message's. Nested records such as fromState, the
 * three launch records and modifierData come back as newly built wrappers on each read. The base
 * Data object holds data of its own, and GetInternal passes it into the message before returning
 * it, so serialization and cloning go through GetInternal. The modifier helpers build a
 * SkillModificatorRef stamped with this skill's owner, type and index, then append it through the
 * modifiers property.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillData : Data
{
    /// <summary>
    /// Backing message that every property reads and writes. The third constructor replaces it with
    /// the caller's message.
    /// </summary>
    private MessageData.SkillData internalData;

    /// <summary>
    /// Allocates the nested message objects first. The Vector3 setters write into these objects one
    /// component at a time rather than replacing them, so the objects must exist before any setter
    /// runs.
    /// </summary>
    public SkillData(SkillType type, EventType mod)
    {
        internalData = new MessageData.SkillData();

        internalData.sourcePosition = new MessageData.Vector3();
        internalData.targetPosition = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.sourceVelocity = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.fromState = new MessageData.StateData();

        internalData.normalLaunchData = new MessageData.HeroNormalLaunchData();
        internalData.effectLaunchData = new MessageData.HeroEffectLaunchData();
        internalData.parabolicLaunchData = new MessageData.HeroParabolicLaunchData();

        internalData.modifierData = new MessageData.ModifierData();

        // These go through the properties rather than the message fields, so eventType is stored
        // with its one-step shift. For example, Cast (2) is stored as 3.
        this.skillType = type;
        this.eventType = mod;
    }

    /// <summary>
    /// Builds the same nested objects as the constructor above. skillType and eventType keep
    /// whatever defaults the message has.
    /// </summary>
    public SkillData()
    {
        internalData = new MessageData.SkillData();

        internalData.sourcePosition = new MessageData.Vector3();
        internalData.targetPosition = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.sourceVelocity = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.fromState = new MessageData.StateData();

        internalData.normalLaunchData = new MessageData.HeroNormalLaunchData();
        internalData.effectLaunchData = new MessageData.HeroEffectLaunchData();
        internalData.parabolicLaunchData = new MessageData.HeroParabolicLaunchData();

        internalData.modifierData = new MessageData.ModifierData();
    }

    /// <summary>
    /// Wraps a message that already exists, such as one just deserialized in CloneSerialized or one
    /// nested in another message.
    /// </summary>
    public SkillData(MessageData.SkillData internalClass)
    {
        internalData = new MessageData.SkillData();

        internalData.sourcePosition = new MessageData.Vector3();
        internalData.targetPosition = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.sourceVelocity = new MessageData.Vector3();
        internalData.singleVector3 = new MessageData.Vector3();

        internalData.fromState = new MessageData.StateData();

        internalData.normalLaunchData = new MessageData.HeroNormalLaunchData();
        internalData.effectLaunchData = new MessageData.HeroEffectLaunchData();
        internalData.parabolicLaunchData = new MessageData.HeroParabolicLaunchData();

        internalData.modifierData = new MessageData.ModifierData();

        // Hands the message to the base first and then makes it the backing message, so the base's
        // data and every property here read from the caller's message.
        SetInternal(internalClass);
        this.internalData = internalClass;
    }

    /// <summary>
    /// The skillType property casts these values to the message enum unchanged, so each number here
    /// must equal its counterpart there. For example, Disabled travels as -1 and Arena as 20.
    /// </summary>
    public enum SkillType
    {
        Disabled = -1,
        All = 0,
        BasicOffensive = 1, //BASIC ATTACK
        BasicDefensive = 2, //BASIC BLOCK
        UltimateOffensive = 3, //ULTIMATE ATTACK
        UltimateDefensive = 4, //ULTIMATE BLOCK
        Special1 = 5,
        Special2 = 6,
        Aux1 = 7, // SELFTAUNT ACTIONS
        Aux2 = 8, // SELFTAUNT ACTIONS
        Aux3 = 9, // SELFTAUNT ACTIONS
        Aux4 = 10, // SELFTAUNT ACTIONS
        Arena = 20
    }

    /// <summary>
    /// Numbered from 0 here. The eventType property adds one on write and subtracts one on read.
    /// </summary>
    public enum EventType
    {
        None = 0,
        StartSkill = 1,
        Cast = 2,
        Launch = 3,
        Action = 4,
        Spawn = 5,
        Cancel = 6,
        DespawnTime = 7,
        Despawn = 8,
        Aim = 9,
        Interact = 10,
        FinishTimer = 11,
        EndSkill = 12,
        Destroy = 13,
        StopSkill = 14,
        ConfirmInteract = 15,
        CancelInteract = 16,
        Register = 17,
        Talent = 18
    }

    /// <summary>
    /// Implicitly numbered 0 and 1, and cast to the message enum without any shift.
    /// </summary>
    public enum DestroyType
    {
        Hero,
        Other
    }

    /// <summary>
    /// A straight numeric cast in both directions, unlike eventType below.
    /// </summary>
    public SkillType skillType
    {
        get
        {
            return (SkillData.SkillType)internalData.skillType;
        }
        set
        {
            internalData.skillType = (MessageData.SkillData.SkillType)value;
        }
    }

    // The message counts its EventType from 1 (None = 1), this enum from 0: same members, shifted by one.
    public EventType eventType
    {
        get
        {
            // A message value of 4 reads as 3, which is Launch. A message value of 0 would read as
            // -1, which matches no member of this enum.
            return (SkillData.EventType)(internalData.eventType - 1);
        }
        set
        {
            // Setting Aim (9) stores 10. Setting Talent (18) stores 19.
            internalData.eventType = (MessageData.SkillData.EventType)(value + 1);
        }
    }

    public DestroyType destroyType
    {
        get
        {
            return (SkillData.DestroyType)internalData.destroyType;
        }
        set
        {
            internalData.destroyType = (MessageData.SkillData.DestroyType)value;
        }
    }
    /// <summary>
    /// Index of the skill in the list of skills of the character
    /// </summary>
    public int index
    {
        get
        {
            return internalData.index;
        }
        set
        {
            internalData.index = value;
        }
    }

    public int idBall
    {
        get
        {
            return internalData.idBall;
        }
        set
        {
            internalData.idBall = value;
        }
    }

    public int characterNumber
    {
        get
        {
            return internalData.characterNumber;
        }
        set
        {
            internalData.characterNumber = value;
        }
    }

    /// <summary>
    /// Player who has launched the skill.
    /// </summary>
    public int playerOwner
    {
        get
        {
            return internalData.playerOwner;
        }
        set
        {
            internalData.playerOwner = value;
        }
    }

    public int teamOwner
    {
        get
        {
            return internalData.teamOwner;
        }
        set
        {
            internalData.teamOwner = value;
        }
    }

    /// <summary>
    /// Player who may be affected by the skill.
    /// </summary>
    public int playerAffected
    {
        get
        {
            return internalData.playerAffected;
        }
        set
        {
            internalData.playerAffected = value;
        }
    }

    public int teamAffected
    {
        get
        {
            return internalData.teamAffected;
        }
        set
        {
            internalData.teamAffected = value;
        }
    }

    public bool channeling
    {
        get
        {
            return internalData.channeling;
        }
        set
        {
            internalData.channeling = value;
        }
    }

    public bool customActivated
    {
        get
        {
            return internalData.customActivated;
        }
        set
        {
            internalData.customActivated = value;
        }
    }

    public bool customTalent
    {
        get
        {
            return internalData.customTalent;
        }
        set
        {
            internalData.customTalent = value;
        }
    }

    /// <summary>
    /// State raising the skill to play on the remote player.
    /// </summary>
    public StateData fromState
    {
        // Builds a new StateData around the stored nested message on every read. That constructor
        // loads the wrapper's base data from this message.
        get
        {
            return new StateData(internalData.fromState);
        }
        set
        {
            // StateData.GetInternal first writes that wrapper's base data into its message. The
            // message returned, rather than the wrapper, is what gets stored.
            internalData.fromState = value.GetInternal();
        }
    }

    /// <summary>
    /// Index of the character as transform sibling
    /// </summary>
    public int targetID
    {
        get
        {
            return internalData.targetID;
        }
        set
        {
            internalData.targetID = value;
        }
    }

    public bool isBlocking
    {
        get
        {
            return internalData.isBlocking;
        }
        set
        {
            internalData.isBlocking = value;
        }
    }

    public bool isDashing
    {
        get
        {
            return internalData.isDashing;
        }
        set
        {
            internalData.isDashing = value;
        }
    }

    public bool isUnstoppable
    {
        get
        {
            return internalData.isUnstoppable;
        }
        set
        {
            internalData.isUnstoppable = value;
        }
    }

    public bool isStun
    {
        get
        {
            return internalData.isStun;
        }
        set
        {
            internalData.isStun = value;
        }
    }

    public bool isBallPierce
    {
        get
        {
            return internalData.isBallPierce;
        }
        set
        {
            internalData.isBallPierce = value;
        }
    }

    /// <summary>
    /// The getter returns a UnityEngine.Vector3 struct copy. Changing a component of that copy
    /// leaves the message untouched until the whole vector is assigned back.
    /// </summary>
    public UnityEngine.Vector3 sourcePosition
    {
        get
        {
            return new UnityEngine.Vector3(internalData.sourcePosition.x, internalData.sourcePosition.y, internalData.sourcePosition.z);
        }
        set
        {
            // Writes into the existing message vector allocated by the constructors, instead of
            // replacing the vector object.
            internalData.sourcePosition.x = value.x;
            internalData.sourcePosition.y = value.y;
            internalData.sourcePosition.z = value.z;
        }
    }

    public UnityEngine.Vector3 targetPosition
    {
        get
        {
            return new UnityEngine.Vector3(internalData.targetPosition.x, internalData.targetPosition.y, internalData.targetPosition.z);
        }
        set
        {
            internalData.targetPosition.x = value.x;
            internalData.targetPosition.y = value.y;
            internalData.targetPosition.z = value.z;
        }
    }

    public UnityEngine.Vector3 sourceVelocity
    {
        get
        {
            return new UnityEngine.Vector3(internalData.sourceVelocity.x, internalData.sourceVelocity.y, internalData.sourceVelocity.z);
        }
        set
        {
            internalData.sourceVelocity.x = value.x;
            internalData.sourceVelocity.y = value.y;
            internalData.sourceVelocity.z = value.z;
        }
    }

    /// <summary>
    /// Follows the same copy-on-read, write-into-place pattern as sourcePosition.
    /// </summary>
    public UnityEngine.Vector3 singleVector3
    {
        get
        {
            return new UnityEngine.Vector3(internalData.singleVector3.x, internalData.singleVector3.y, internalData.singleVector3.z);
        }
        set
        {
            internalData.singleVector3.x = value.x;
            internalData.singleVector3.y = value.y;
            internalData.singleVector3.z = value.z;
        }
    }

    /// <summary>
    /// Informacion necesaria para lanzar un skilltype hero normal.
    /// </summary>
    public HeroNormalLaunchData normalLaunchData
    {
        get
        {
            // Same pattern as fromState: a new wrapper around the stored nested message on each
            // read, and the wrapper's GetInternal result stored on write.
            return new HeroNormalLaunchData(internalData.normalLaunchData);
        }
        set
        {
            internalData.normalLaunchData = value.GetInternal();
        }
    }

    /// <summary>
    /// Informacion necesaria para lanzar un skilltype hero parabolic
    /// </summary>
    public HeroParabolicLaunchData parabolicLaunchData
    {
        get
        {
            return new HeroParabolicLaunchData(internalData.parabolicLaunchData);
        }
        set
        {
            internalData.parabolicLaunchData = value.GetInternal();
        }
    }

    /// <summary>
    /// Informacion necesaria para lanzar un skilltype hero effect
    /// </summary>
    public HeroEffectLaunchData effectLaunchData
    {
        get
        {
            return new HeroEffectLaunchData(internalData.effectLaunchData);
        }
        set
        {
            internalData.effectLaunchData = value.GetInternal();
        }
    }

    /// <summary>
    /// The getter hands out the message's own list object, so Add or Remove on the result changes
    /// the message directly.
    /// </summary>
    public List<int> groupIndex
    {
        get
        {
            return internalData.groupIndex;
        }
        set
        {
            // The setter clears the list and then copies the elements in. Assigning back the list
            // this getter returned therefore leaves it empty, because Clear empties that same list
            // before the loop reads its Count.
            internalData.groupIndex.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.groupIndex.Add(value[i]);
            }
        }
    }

    public Vector3[] groupPositions
    {
        get
        {
            // Builds a new array on each read. Changing an element of that array does not reach
            // the message unless the array is assigned back.
            Vector3[] list = new Vector3[internalData.groupPositions.Count];
            for (int i = 0; i < internalData.groupPositions.Count; i++)
            {
                list[i] = new Vector3(internalData.groupPositions[i].x, internalData.groupPositions[i].y, internalData.groupPositions[i].z);
            }
            return list;
        }
        set
        {
            // The setter replaces the stored positions with converted copies, in order. An empty
            // array leaves no positions stored.
            internalData.groupPositions.Clear();
            for (int i = 0; i < value.Length; i++)
            {
                var pos = new MessageData.Vector3();
                pos.x = value[i].x;
                pos.y = value[i].y;
                pos.z = value[i].z;

                internalData.groupPositions.Add(pos);
            }
        }
    }

    public Vector3[] groupTargetsPositions
    {
        get
        {
            // Same copy-on-read and clear-then-append rules as groupPositions.
            Vector3[] list = new Vector3[internalData.groupTargetsPositions.Count];
            for (int i = 0; i < internalData.groupTargetsPositions.Count; i++)
            {
                list[i] = new Vector3(internalData.groupTargetsPositions[i].x, internalData.groupTargetsPositions[i].y, internalData.groupTargetsPositions[i].z);
            }
            return list;
        }
        set
        {
            internalData.groupTargetsPositions.Clear();
            for (int i = 0; i < value.Length; i++)
            {
                var pos = new MessageData.Vector3();
                pos.x = value[i].x;
                pos.y = value[i].y;
                pos.z = value[i].z;
                internalData.groupTargetsPositions.Add(pos);
            }
        }
    }

    public Vector3[] groupTargetsDirections
    {
        get
        {
            // Same rules as groupPositions, applied to the stored directions.
            Vector3[] list = new Vector3[internalData.groupTargetsDirections.Count];
            for (int i = 0; i < internalData.groupTargetsDirections.Count; i++)
            {
                list[i] = new Vector3(internalData.groupTargetsDirections[i].x, internalData.groupTargetsDirections[i].y, internalData.groupTargetsDirections[i].z);
            }
            return list;
        }
        set
        {
            internalData.groupTargetsDirections.Clear();
            for (int i = 0; i < value.Length; i++)
            {
                var pos = new MessageData.Vector3();
                pos.x = value[i].x;
                pos.y = value[i].y;
                pos.z = value[i].z;
                internalData.groupTargetsDirections.Add(pos);
            }
        }
    }

    public List<int> groupTargetPlayerNumber
    {
        get
        {
            // Like groupIndex, the getter returns the message's own list, and assigning that same
            // list back clears it.
            return internalData.groupTargetPlayerNumber;
        }
        set
        {
            internalData.groupTargetPlayerNumber.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.groupTargetPlayerNumber.Add(value[i]);
            }
        }
    }

    public List<int> groupIdBalls
    {
        get
        {
            return internalData.groupIdBalls;
        }
        set
        {
            internalData.groupIdBalls.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.groupIdBalls.Add(value[i]);
            }
        }
    }

    public List<float> groupFloats
    {
        get
        {
            // Like groupIndex, the getter returns the message's own list, and assigning that same
            // list back clears it.
            return internalData.groupFloats;
        }
        set
        {
            internalData.groupFloats.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.groupFloats.Add(value[i]);
            }
        }
    }

    public List<SkillModificatorRef> modifiers
    {
        get
        {
            // Wraps each stored modifier in a new SkillModificatorRef inside a new list. Adding to
            // the returned list changes nothing until the list is assigned back.
            List<SkillModificatorRef> lst = new List<SkillModificatorRef>();
            for (int i = 0; i < internalData.modifiers.Count; i++)
            {
                SkillModificatorRef mod = new SkillModificatorRef(internalData.modifiers[i]);
                lst.Add(mod);
            }
            return lst;
        }
        set
        {
            // Replaces the stored modifiers with each wrapper's GetInternal result, in list order.
            internalData.modifiers.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.modifiers.Add(value[i].GetInternal());
            }
        }
    }

    public int numLaunchs
    {
        get
        {
            return internalData.numLaunchs;
        }
        set
        {
            internalData.numLaunchs = value;
        }
    }

    /// <summary>
    /// Indica si la bola es la ultima en ser lanzada por un personaje con habilidades multilanzamiento cortadas
    /// </summary>
    public bool isLastBallToLaunch
    {
        get
        {
            return internalData.isLastBallToLaunch;
        }
        set
        {
            internalData.isLastBallToLaunch = value;
        }
    }

    /// <summary>
    /// Indica si hay que crear el objeto asociado a la bola (proyectiles simulados)
    /// </summary>
    public bool needCreateBall
    {
        get
        {
            return internalData.needCreateBall;
        }
        set
        {
            internalData.needCreateBall = value;
        }
    }

    public bool appliedStopSkill
    {
        get
        {
            return internalData.appliedStopSkill;
        }
        set
        {
            internalData.appliedStopSkill = value;
        }
    }

    public ModifierData modifierData
    {
        get
        {
            // Same wrapper-per-read pattern as fromState and the launch records.
            return new ModifierData(internalData.modifierData);
        }
        set
        {
            internalData.modifierData = value.GetInternal();
        }
    }

    /// <summary>
    /// Call this instead of reading the backing message directly. It first passes the base Data's
    /// own message into this one through SetInternal.
    /// </summary>
    public MessageData.SkillData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }

    /// <summary>
    /// Sets only the coefficient. The other fields of the stack state keep their defaults.
    /// </summary>
    public void AddSpeedModificator(int team, float coef)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        AddModifierState(SkillModificatorRef.ModifierType.SpeedModifier, team, state);
    }

    /// <summary>
    /// stackable defaults to true. It is stored in the state's stackeable field.
    /// </summary>
    public void AddDamageModificator(int team, float coef, bool stackable = true)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        state.stackeable = stackable;
        AddModifierState(SkillModificatorRef.ModifierType.DamageModifier, team, state);
    }

    /// <summary>
    /// Sets only the coefficient, like the speed modifier.
    /// </summary>
    public void AddLifeStealModificator(int team, float coef)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        AddModifierState(SkillModificatorRef.ModifierType.LifeSteal, team, state);
    }

    /// <summary>
    /// Both the coefficient and the duration are stored in the stack state.
    /// </summary>
    public void AddSlowModificator(int team, float coef, float time)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        state.time = time;
        AddModifierState(SkillModificatorRef.ModifierType.Slow, team, state);
    }

    /// <summary>
    /// isFixer is stored in the state's removable flag.
    /// </summary>
    public void AddCriticProbabilityModificator(int team, float coef, bool isFixer)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        state.removable = isFixer;

        AddModifierState(SkillModificatorRef.ModifierType.CriticProbability, team, state);
    }

    /// <summary>
    /// As with the critic probability helper, isFixer is stored in the state's removable flag.
    /// </summary>
    public void AddCriticDamageModificator(int team, float coef, bool isFixer)
    {
        SkillsNatureStackState state = new SkillsNatureStackState();
        state.coef = coef;
        state.removable = isFixer;

        AddModifierState(SkillModificatorRef.ModifierType.CriticDamage, team, state);
    }



    /// <summary>
    /// Shared by every Add helper. It builds one SkillModificatorRef and appends it to the stored
    /// modifiers.
    /// </summary>
    void AddModifierState(SkillModificatorRef.ModifierType modifierType, int team, SkillsNatureStackState newState)
    {
        if (modifiers == null)
            modifiers = new List<SkillModificatorRef>();


        var skillMod = new SkillModificatorRef();
        // playerOwner, skillType and index are copied when the modifier is added. Set them on this
        // skill before calling any Add helper, because later changes will not reach modifiers
        // already added.
        skillMod.lastPlayer = this.playerOwner;
        skillMod.skillType = this.skillType;
        skillMod.index = this.index;
        skillMod.modifierType = modifierType;
        skillMod.lastTeam = team;
        skillMod.state = newState;


        // Reads, appends and assigns back. This round trip is needed because the modifiers getter
        // returns a new list, and an Add on that list alone would be lost.
        var lst = modifiers;
        lst.Add(skillMod);
        modifiers = lst;
    }

    public SkillData CloneSerialized()
    {
        SkillData r = null;
        // Goes through GetInternal so the base's data is included in the serialized bytes.
        var serialized = WoRTools.Serialize(GetInternal());

        // Deserializing produces a new message object, so the clone does not wrap the original's
        // message.
        var clone = WoRTools.Deserialize<MessageData.SkillData>(serialized);

        r = new SkillData(clone);

        return r;
    }
}

/*
 * Hand-written protobuf-net serialization routines for a family of message classes, with
 * inheritance encoded as nested sub-messages. Each Write overload that has subclasses first emits
 * any derived part as a length-delimited sub-item under a reserved field number (100 for
 * BaseRef→SkillRef and SkillRef→SkillModificatorRef, 100 through 900 for the Data subclasses),
 * then writes its own fields. Each Read overload walks field headers until the end of the current
 * message or sub-item. It creates the instance lazily, registers it with NoteObject, and skips
 * unknown fields. When a subtype field arrives after base fields were read, the base instance is
 * promoted to the derived type through ProtoReader.Merge. Reads return the possibly replaced
 * instance, so callers must use the return value rather than the reference they passed in.
 */
namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Static type-to-int table shared by every instance of this model; nothing in the methods
    /// below reads or writes it.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
    /// <summary>
    /// Serializes a BaseRef, or any SkillRef below it, in this order: the subtype payload in field
    /// 100, then lastPlayer (field 1) and lastTeam (field 2). For a SkillModificatorRef the stream
    /// nests as 100{100{modifier fields}, skillType, index}, lastPlayer, lastTeam. Any other
    /// subclass of BaseRef makes ThrowUnexpectedSubtype raise before a base field is written.
    /// </summary>
    private static void Write(MessageData.BaseRef obj, ProtoBuf.ProtoWriter writer)
    {
        // The cast is done before the type test so the later recursive call gets the typed
        // reference; it is null whenever the branch is not taken.
        var derived = obj as MessageData.SkillRef;
        if (obj is MessageData.SkillRef)
        {
            // The header for field 100 with the length-delimited wire type encodes as (100 << 3) |
            // 2 = 802, a two-byte varint. It must come before the base fields so a reader meets
            // the subtype marker first and can create the derived instance directly.
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            // The null instance argument marks this sub-item as the inheritance wrapper of the
            // object already being written, not a separate member object.
            global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            // Overload resolution picks Write(SkillRef), which may itself nest a further field 100
            // for SkillModificatorRef.
            Write(derived, writer);
            // EndSubItem closes the length prefix opened by StartSubItem. Every StartSubItem needs
            // its matching EndSubItem before more fields of the outer message are written.
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(MessageData.BaseRef))
        {
            // Rejects a runtime type that derives from BaseRef but has no field number in this
            // model, so an unknown subclass is never silently serialized as a plain BaseRef.
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.BaseRef), obj.GetType());
        }
        // Base fields are always written, even when zero. For example, lastPlayer = 3 produces
        // header byte (1 << 3) | 0 = 8 followed by the varint 3.
        int lastPlayer = obj.lastPlayer;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(lastPlayer, writer);
        int lastTeam = obj.lastTeam;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(lastTeam, writer);
    }
    /// <summary>
    /// Deserializes into obj, or into a new instance when obj is null, and returns the instance to
    /// keep. When field 100 appears, the result can be a SkillRef or SkillModificatorRef instead of
    /// the object passed in. Reading stops when ReadFieldHeader returns 0, at the end of the stream
    /// or of the enclosing sub-item.
    /// </summary>
    private static MessageData.BaseRef Read(MessageData.BaseRef obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int intValue;
            switch (field)
            {
                case 1:
                {
                    // The object is created only when the first field needs it. NoteObject
                    // registers it with the reader so protobuf-net reference tracking can resolve
                    // it later.
                    if (obj == null)
                    {
                        MessageData.BaseRef created = new MessageData.BaseRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    obj.lastPlayer = intValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        MessageData.BaseRef created = new MessageData.BaseRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    obj.lastTeam = intValue;
                    break;
                }
                case 100:
                {
                    // A base instance already exists, either because base fields came first or
                    // because the caller supplied one, but it is not yet a SkillRef. A fresh
                    // SkillRef is registered and Merge transfers what was read so far into it, so
                    // the caller ends up with the derived type.
                    if (obj != null && !(obj is global::MessageData.SkillRef))
                    {
                        object created = new MessageData.SkillRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = (MessageData.BaseRef)ProtoBuf.ProtoReader.Merge(reader, obj, created);
                    }
                    // If obj was still null here the cast gives null, and Read(SkillRef) creates
                    // the SkillRef itself; otherwise obj is already a SkillRef at this point.
                    MessageData.SkillRef derived = (MessageData.SkillRef)obj;
                    global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The nested read consumes fields only up to the sub-item boundary set by
                    // StartSubItem, then control returns to this loop for the remaining base
                    // fields.
                    MessageData.SkillRef derivedResult = Read(derived, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Reassigning obj makes the base fields that follow (lastPlayer, lastTeam)
                    // land on the derived instance returned by the nested read.
                    obj = derivedResult;
                    break;
                }
                default:
                {
                    // An unknown field number still creates the object, so a message made only of
                    // unrecognised fields yields an instance rather than null. SkipField then
                    // discards the value according to its wire type.
                    if (obj == null)
                    {
                        MessageData.BaseRef created = new MessageData.BaseRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty message (no fields at all) still produces a default-constructed, registered
        // BaseRef, so this method never returns null.
        if (obj == null)
        {
            MessageData.BaseRef empty = new MessageData.BaseRef();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            obj = empty;
        }
        return obj;
    }
    /// <summary>
    /// Serializes a SkillRef: an optional SkillModificatorRef payload in field 100, then skillType
    /// (field 1) and index (field 2). Reached directly or through the field-100 branch of
    /// Write(BaseRef), in which case this output sits inside that sub-item.
    /// </summary>
    private static void Write(MessageData.SkillRef obj, ProtoBuf.ProtoWriter writer)
    {
        var derived = obj as MessageData.SkillModificatorRef;
        if (obj is MessageData.SkillModificatorRef)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(derived, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(MessageData.SkillRef))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SkillRef), obj.GetType());
        }
        // The enum goes through an explicit value table instead of a numeric cast, so the wire
        // numbers are fixed by this switch and not by the enum's underlying values.
        MessageData.SkillData.SkillType skillType = obj.skillType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (skillType)
        {
            // Any enum value missing from the table throws before a payload byte is written. Only
            // the field-1 header has been emitted at that point, so the writer is left
            // mid-message.
            default:
            {
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, skillType);
                break;
            }
            case MessageData.SkillData.SkillType.Disabled:
            {
                // Disabled goes on the wire as -1. A negative int32 in a plain varint field is
                // sign-extended to 64 bits, so it takes ten bytes, while 0 through 10 take one
                // byte each.
                ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
                break;
            }
            case MessageData.SkillData.SkillType.All:
            {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            }
            case MessageData.SkillData.SkillType.BasicOffensive:
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            }
            case MessageData.SkillData.SkillType.BasicDefensive:
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            }
            case MessageData.SkillData.SkillType.UltimateOffensive:
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            }
            case MessageData.SkillData.SkillType.UltimateDefensive:
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Special1:
            {
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Special2:
            {
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Aux1:
            {
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Aux2:
            {
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Aux3:
            {
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Aux4:
            {
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                break;
            }
            case MessageData.SkillData.SkillType.Arena:
            {
                // Arena maps to 20, leaving wire values 11 through 19 unassigned. Reading any of
                // them hits the enum exception in Read(SkillRef).
                ProtoBuf.ProtoWriter.WriteInt32(20, writer);
                break;
            }
        }
        int index = obj.index;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(index, writer);
    }
    /// <summary>
    /// Deserializes a SkillRef. A field-100 payload is handed to Read(SkillModificatorRef),
    /// promoting the instance when needed. The return value replaces the caller's reference, in the
    /// same way as Read(BaseRef).
    /// </summary>
    private static MessageData.SkillRef Read(MessageData.SkillRef obj, ProtoBuf.ProtoReader reader)
    {
        // Holds the last enum value decoded in this call. It starts at the enum default and is
        // only used to give readSkillType a value on the throwing path.
        MessageData.SkillData.SkillType skillType = default(MessageData.SkillData.SkillType);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int intValue;
            global::MessageData.SkillData.SkillType readSkillType;
            switch (field)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        MessageData.SkillRef created = new MessageData.SkillRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    // Inverse of the table in Write(SkillRef). For example, wire value -1 becomes
                    // Disabled and 20 becomes Arena; any other number outside -1 to 10 or 20 goes
                    // to the default branch.
                    switch (intValue)
                    {
                        default:
                        {
                            // ThrowEnumException is expected to raise. The assignment after it
                            // only satisfies C# definite assignment for readSkillType.
                            reader.ThrowEnumException(typeof(MessageData.SkillData.SkillType), intValue);
                            readSkillType = skillType;
                            break;
                        }
                        case -1:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Disabled;
                            break;
                        }
                        case 0:
                        {
                            readSkillType = MessageData.SkillData.SkillType.All;
                            break;
                        }
                        case 1:
                        {
                            readSkillType = MessageData.SkillData.SkillType.BasicOffensive;
                            break;
                        }
                        case 2:
                        {
                            readSkillType = MessageData.SkillData.SkillType.BasicDefensive;
                            break;
                        }
                        case 3:
                        {
                            readSkillType = MessageData.SkillData.SkillType.UltimateOffensive;
                            break;
                        }
                        case 4:
                        {
                            readSkillType = MessageData.SkillData.SkillType.UltimateDefensive;
                            break;
                        }
                        case 5:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Special1;
                            break;
                        }
                        case 6:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Special2;
                            break;
                        }
                        case 7:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Aux1;
                            break;
                        }
                        case 8:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Aux2;
                            break;
                        }
                        case 9:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Aux3;
                            break;
                        }
                        case 10:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Aux4;
                            break;
                        }
                        case 20:
                        {
                            readSkillType = MessageData.SkillData.SkillType.Arena;
                            break;
                        }
                    }
                    skillType = readSkillType;
                    // A repeated field 1 overwrites the earlier value, so the last occurrence in
                    // the stream wins.
                    obj.skillType = skillType;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        MessageData.SkillRef created = new MessageData.SkillRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    obj.index = intValue;
                    break;
                }
                case 100:
                {
                    // Same promotion as in Read(BaseRef), one level down: a SkillRef already
                    // holding skillType or index is replaced by a registered SkillModificatorRef
                    // that takes over those values through Merge.
                    if (obj != null && !(obj is global::MessageData.SkillModificatorRef))
                    {
                        object created = new MessageData.SkillModificatorRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = (MessageData.SkillRef)ProtoBuf.ProtoReader.Merge(reader, obj, created);
                    }
                    // When obj was null the cast yields null and the nested Read creates the
                    // SkillModificatorRef. Otherwise obj is known to be a SkillModificatorRef
                    // here.
                    MessageData.SkillModificatorRef derived = (MessageData.SkillModificatorRef)obj;
                    global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    MessageData.SkillModificatorRef derivedResult = Read(derived, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Later field 1 and field 2 values of this SkillRef message are applied to the
                    // derived instance that was returned.
                    obj = derivedResult;
                    break;
                }
                default:
                {
                    // Unrecognised field numbers are skipped, but they still force creation of the
                    // instance.
                    if (obj == null)
                    {
                        MessageData.SkillRef created = new MessageData.SkillRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // With no fields present, a default SkillRef is returned, never null.
        if (obj == null)
        {
            MessageData.SkillRef empty = new MessageData.SkillRef();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            obj = empty;
        }
        return obj;
    }
    /// <summary>
    /// Serializes the leaf of the BaseRef chain: modifierType in field 1 and, when present, state
    /// as a nested message in field 2. This type has no field 100, so any subclass of it is
    /// rejected before writing.
    /// </summary>
    private static void Write(MessageData.SkillModificatorRef obj, ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(MessageData.SkillModificatorRef))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SkillModificatorRef), obj.GetType());
        }
        MessageData.SkillModificatorRef.ModifierType modifierType = obj.modifierType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // ModifierType uses one-byte wire values 0 through 10 in declaration order. Any other enum
        // value throws after the field-1 header has been written.
        switch (modifierType)
        {
            default:
            {
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, modifierType);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.SpeedModifier:
            {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.DamageModifier:
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Slow:
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.LifeSteal:
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Stun:
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Unstoppable:
            {
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Unblockable:
            {
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Pierce:
            {
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.Critic:
            {
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.CriticProbability:
            {
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                break;
            }
            case MessageData.SkillModificatorRef.ModifierType.CriticDamage:
            {
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                break;
            }
        }
        // A null state writes nothing for field 2. On read, a missing field 2 leaves whatever
        // state the target object already had.
        MessageData.SkillsNatureStackState state = obj.state;
        if (state != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            // Unlike the inheritance wrappers, the nested object itself is passed here because
            // state is a separate member object.
            global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(state, writer);
            // Overload resolution selects a Write(SkillsNatureStackState) overload of this partial
            // class.
            Write(state, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Deserializes a SkillModificatorRef. The switch order (field 2 before field 1) has no effect,
    /// since fields are handled in whatever order they appear on the wire.
    /// </summary>
    private static MessageData.SkillModificatorRef Read(MessageData.SkillModificatorRef obj, ProtoBuf.ProtoReader reader)
    {
        // Last decoded modifier type in this call, used only to give readModifierType a value on
        // the throwing path.
        MessageData.SkillModificatorRef.ModifierType modifierType = default(MessageData.SkillModificatorRef.ModifierType);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            global::MessageData.SkillModificatorRef.ModifierType readModifierType;
            switch (field)
            {
                case 2:
                {
                    if (obj == null)
                    {
                        MessageData.SkillModificatorRef created = new MessageData.SkillModificatorRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The existing state is passed in so the nested Read can fill it in place; the
                    // nested call may also return a different instance, which is why its result is
                    // assigned back.
                    MessageData.SkillsNatureStackState skillsNatureStackState = obj.state;
                    global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    MessageData.SkillsNatureStackState readState = Read(skillsNatureStackState, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    MessageData.SkillsNatureStackState value = readState;
                    // A null result leaves the previous state untouched rather than clearing it.
                    if (value != null)
                    {
                        obj.state = value;
                    }
                    break;
                }
                case 1:
                {
                    if (obj == null)
                    {
                        MessageData.SkillModificatorRef created = new MessageData.SkillModificatorRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int intValue = reader.ReadInt32();
                    // Inverse of the table in Write(SkillModificatorRef): 0 becomes SpeedModifier
                    // up to 10 for CriticDamage. A negative value or anything above 10 goes to the
                    // enum exception.
                    switch (intValue)
                    {
                        default:
                        {
                            // The exception is expected to stop the read. The following assignment
                            // only keeps readModifierType definitely assigned.
                            reader.ThrowEnumException(typeof(MessageData.SkillModificatorRef.ModifierType), intValue);
                            readModifierType = modifierType;
                            break;
                        }
                        case 0:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.SpeedModifier;
                            break;
                        }
                        case 1:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.DamageModifier;
                            break;
                        }
                        case 2:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Slow;
                            break;
                        }
                        case 3:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.LifeSteal;
                            break;
                        }
                        case 4:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Stun;
                            break;
                        }
                        case 5:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Unstoppable;
                            break;
                        }
                        case 6:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Unblockable;
                            break;
                        }
                        case 7:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Pierce;
                            break;
                        }
                        case 8:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.Critic;
                            break;
                        }
                        case 9:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.CriticProbability;
                            break;
                        }
                        case 10:
                        {
                            readModifierType = MessageData.SkillModificatorRef.ModifierType.CriticDamage;
                            break;
                        }
                    }
                    modifierType = readModifierType;
                    obj.modifierType = modifierType;
                    break;
                }
                // Unknown field numbers, including 100, are skipped here, so a SkillModificatorRef
                // cannot be promoted any further.
                default:
                {
                    if (obj == null)
                    {
                        MessageData.SkillModificatorRef created = new MessageData.SkillModificatorRef();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty sub-message still yields a registered default SkillModificatorRef.
        if (obj == null)
        {
            MessageData.SkillModificatorRef empty = new MessageData.SkillModificatorRef();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            obj = empty;
        }
        return obj;
    }
    /// <summary>
    /// Serializes ClearanceData: team (1), playerNumber (2) and isDashing (3) always, then
    /// parabolicLaunchData (4) only when it is not null. ClearanceData is itself one of the Data
    /// subclasses (field 850), so this output normally sits inside the field-850 wrapper written by
    /// Write(Data).
    /// </summary>
    private static void Write(MessageData.ClearanceData obj, ProtoBuf.ProtoWriter writer)
    {
        // No subclasses of ClearanceData are modelled, so only the exact type is accepted.
        if (obj.GetType() != typeof(MessageData.ClearanceData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.ClearanceData), obj.GetType());
        }
        int team = obj.team;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(team, writer);
        int playerNumber = obj.playerNumber;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(playerNumber, writer);
        bool isDashing = obj.isDashing;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        // Booleans are written as a one-byte varint, 0 or 1, and isDashing is written even when
        // false.
        ProtoBuf.ProtoWriter.WriteBoolean(isDashing, writer);
        MessageData.HeroParabolicLaunchData parabolicLaunchData = obj.parabolicLaunchData;
        if (parabolicLaunchData != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            // The nested object is passed to StartSubItem because it is a separate member, not an
            // inheritance layer of obj.
            global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(parabolicLaunchData, writer);
            // The cast routes the member through the Data overload, so field 4 carries the full
            // Data chain: the subtype wrapper first, then the shared Data fields. The reader can
            // rebuild the concrete type from that.
            Write((MessageData.Data)parabolicLaunchData, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Deserializes ClearanceData, filling obj or a new instance, and returns the instance to use.
    /// </summary>
    private static MessageData.ClearanceData Read(MessageData.ClearanceData obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int intValue;
            switch (field)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        MessageData.ClearanceData created = new MessageData.ClearanceData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    obj.team = intValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        MessageData.ClearanceData created = new MessageData.ClearanceData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    intValue = reader.ReadInt32();
                    obj.playerNumber = intValue;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        MessageData.ClearanceData created = new MessageData.ClearanceData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadBoolean turns the varint into a bool. A repeated field 3 keeps the last
                    // value read.
                    bool isDashing = reader.ReadBoolean();
                    obj.isDashing = isDashing;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        MessageData.ClearanceData created = new MessageData.ClearanceData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The current member is passed to the nested read so an existing instance can
                    // be filled in place.
                    MessageData.HeroParabolicLaunchData parabolicLaunchData = obj.parabolicLaunchData;
                    global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Read(Data) decodes the nested chain and returns its most derived instance.
                    // The cast means the payload must decode to a HeroParabolicLaunchData or a
                    // subclass of it; any other Data type in field 4 raises InvalidCastException.
                    MessageData.HeroParabolicLaunchData heroParabolicLaunchData = (MessageData.HeroParabolicLaunchData)Read((MessageData.Data)parabolicLaunchData, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    MessageData.HeroParabolicLaunchData value = heroParabolicLaunchData;
                    // A null result from the nested read keeps the existing parabolicLaunchData.
                    if (value != null)
                    {
                        obj.parabolicLaunchData = value;
                    }
                    break;
                }
                default:
                {
                    // Unrecognised fields are skipped after making sure the instance exists.
                    if (obj == null)
                    {
                        MessageData.ClearanceData created = new MessageData.ClearanceData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // A ClearanceData message with no fields still returns a registered default instance.
        if (obj == null)
        {
            MessageData.ClearanceData empty = new MessageData.ClearanceData();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            obj = empty;
        }
        return obj;
    }
    /// <summary>
    /// Serializes the Data root: the concrete subclass payload under its own field number, then the
    /// shared timing fields 1 to 8. The subclass checks run in a fixed order and the first `is`
    /// match wins. If one listed type derived from another listed later, it would be written under
    /// the earlier number, so the order has to stay aligned with the type hierarchy.
    /// </summary>
    private static void Write(MessageData.Data obj, ProtoBuf.ProtoWriter writer)
    {
        MessageData.InitializeRemoteData initializeRemoteData = obj as MessageData.InitializeRemoteData;
        // One token variable serves every branch, since exactly one sub-item at most is opened and
        // closed per call.
        ProtoBuf.SubItemToken token;
        if (obj is MessageData.InitializeRemoteData)
        {
            // Field numbers used for subclasses: 100, 200, 400, 500, 600, 700, 800, 850 and 900.
            // Each sits well above the base fields 1 to 8, so subtype markers and base fields
            // never share a number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            // The null instance marks this sub-item as an inheritance layer of obj, as in the
            // other subtype branches.
            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(initializeRemoteData, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        else
        {
            MessageData.HeroLaunchData heroLaunchData = obj as MessageData.HeroLaunchData;
            if (obj is MessageData.HeroLaunchData)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(200, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(heroLaunchData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            else
            {
                MessageData.StateData stateData = obj as MessageData.StateData;
                if (obj is MessageData.StateData)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(400, ProtoBuf.WireType.String, writer);
                    token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(stateData, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
                else
                {
                    MessageData.SkillData skillData = obj as MessageData.SkillData;
                    if (obj is MessageData.SkillData)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(500, ProtoBuf.WireType.String, writer);
                        token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(skillData, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                    else
                    {
                        MessageData.GoalData goalData = obj as MessageData.GoalData;
                        if (obj is MessageData.GoalData)
                        {
                            ProtoBuf.ProtoWriter.WriteFieldHeader(600, ProtoBuf.WireType.String, writer);
                            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                            Write(goalData, writer);
                            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                        }
                        else
                        {
                            MessageData.ModifierData modifierData = obj as MessageData.ModifierData;
                            if (obj is MessageData.ModifierData)
                            {
                                ProtoBuf.ProtoWriter.WriteFieldHeader(700, ProtoBuf.WireType.String, writer);
                                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                Write(modifierData, writer);
                                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                            }
                            else
                            {
                                MessageData.HeroReceptionData heroReceptionData = obj as MessageData.HeroReceptionData;
                                if (obj is MessageData.HeroReceptionData)
                                {
                                    ProtoBuf.ProtoWriter.WriteFieldHeader(800, ProtoBuf.WireType.String, writer);
                                    token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                    Write(heroReceptionData, writer);
                                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                }
                                else
                                {
                                    MessageData.ClearanceData clearanceData = obj as MessageData.ClearanceData;
                                    if (obj is MessageData.ClearanceData)
                                    {
                                        // ClearanceData uses 850, between HeroReceptionData at 800
                                        // and ServeData at 900. Its payload is produced by
                                        // Write(ClearanceData) above.
                                        ProtoBuf.ProtoWriter.WriteFieldHeader(850, ProtoBuf.WireType.String, writer);
                                        token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                        Write(clearanceData, writer);
                                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                    }
                                    else
                                    {
                                        MessageData.ServeData serveData = obj as MessageData.ServeData;
                                        if (obj is MessageData.ServeData)
                                        {
                                            ProtoBuf.ProtoWriter.WriteFieldHeader(900, ProtoBuf.WireType.String, writer);
                                            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                            Write(serveData, writer);
                                            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                        }
                                        else
                                        {
                                            // Reached only when none of the listed subclasses
                                            // matched. A plain Data is accepted and any other
                                            // subclass raises ThrowUnexpectedSubtype before the
                                            // base fields are written.
                                            if (obj.GetType() != typeof(MessageData.Data))
                                            {
                                                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.Data), obj.GetType());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The shared fields are written after the subclass payload, for every Data object whatever
        // its concrete type.
        float localDelay = obj.localDelay;
        // Each float uses the Fixed32 wire type: a header byte plus four little-endian IEEE 754
        // bytes. For example, field 1 has header (1 << 3) | 5 = 13, so each of these seven fields
        // costs five bytes.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(localDelay, writer);
        float remoteDelay = obj.remoteDelay;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(remoteDelay, writer);
        float applyDelay = obj.applyDelay;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(applyDelay, writer);
        float delayCompensation = obj.delayCompensation;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(delayCompensation, writer);
        float tripTime = obj.tripTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(tripTime, writer);
        float localClock = obj.localClock;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(localClock, writer);
        float remoteClock = obj.remoteClock;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(remoteClock, writer);
        bool isLocal = obj.isLocal;
        // isLocal is written only when false, as field 8 with value 0. A stream without field 8
        // therefore means isLocal was true when written, and a reader must treat a missing field 8
        // as true to round-trip the value.
        if (!isLocal)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(isLocal, writer);
        }
    }
}
}

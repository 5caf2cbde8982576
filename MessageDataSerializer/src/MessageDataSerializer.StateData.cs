/*
 * Binary protobuf encoding and decoding through the protobuf-net ProtoWriter and ProtoReader APIs,
 * for three message classes. HeroEffectLaunchData is only read here, while HeroParabolicLaunchData
 * and StateData are both written and read. Each Write emits every scalar field under a fixed field
 * number and wire type, even when it is zero or false. Nested Vector3 values are framed as
 * length-delimited sub-items and handed to the Vector3 overloads of Write and Read, and null
 * vectors are omitted. Each Read loops over field headers, creates the target object when the
 * first field arrives, skips fields it does not know, and never returns null.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
    /// <summary>
    /// Fills value from the current message, or fills a new instance when value is null. Field 1
    /// sets isClosedEffect, field 2 sets isUpForce, and any other field number is consumed and
    /// discarded. When a non-null instance is passed in, fields absent from the stream keep
    /// whatever value they already had, so the call merges into that instance. A field that appears
    /// twice ends up with its last value.
    /// </summary>
    private static global::MessageData.HeroEffectLaunchData Read(global::MessageData.HeroEffectLaunchData value, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 or less at the end of the current message or sub-item, and
        // that ends the loop. Each case must consume exactly its field's payload so that the next
        // call lands on a header.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            // The local is declared outside the switch, so both bool cases share it without their
            // own braces.
            bool boolValue;
            switch (fieldNumber)
            {
                case 1:
                    // Every case repeats this null check, so whichever field arrives first creates
                    // the instance once, and later cases see it as non-null. The new object is
                    // passed to NoteObject before any field is assigned to it.
                    if (value == null)
                    {
                        global::MessageData.HeroEffectLaunchData created = new global::MessageData.HeroEffectLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // A bool arrives as a varint, so the header byte for field 1 is (1<<3)|0 = 8
                    // and a true value is one byte 1. The message {isClosedEffect=true} is
                    // therefore the two bytes 0x08 0x01.
                    boolValue = source.ReadBoolean();
                    value.isClosedEffect = boolValue;
                    break;
                case 2:
                    if (value == null)
                    {
                        global::MessageData.HeroEffectLaunchData created = new global::MessageData.HeroEffectLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    boolValue = source.ReadBoolean();
                    value.isUpForce = boolValue;
                    break;
                default:
                    if (value == null)
                    {
                        global::MessageData.HeroEffectLaunchData created = new global::MessageData.HeroEffectLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // SkipField reads past the payload using the wire type from the header. A
                    // message carrying extra field numbers therefore still decodes, and those
                    // extra values are dropped.
                    source.SkipField();
                    break;
            }
        }
        // This branch is reached when the message had no fields and no instance was supplied, for
        // example a zero-length sub-item. It yields a default object rather than null.
        if (value == null)
        {
            global::MessageData.HeroEffectLaunchData created = new global::MessageData.HeroEffectLaunchData();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes the seven fields of a parabolic launch in field-number order. Fields 1 to 6 are
    /// always present, and field 7 is written only when clearancePosition is set.
    /// </summary>
    private static void Write(global::MessageData.HeroParabolicLaunchData value, ProtoWriter dest)
    {
        // The exact runtime type must match. An instance of a subclass is rejected through
        // ThrowUnexpectedSubtype before any bytes are written, because only the base class's
        // fields are laid out below.
        if (value.GetType() != typeof(global::MessageData.HeroParabolicLaunchData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::MessageData.HeroParabolicLaunchData), value.GetType());
        }
        float angle = value.angle;
        // A float goes out as Fixed32, which is always four little-endian bytes whatever its
        // value. The header is (1<<3)|5 = 13, so an angle of 0 is written as 0x0D followed by four
        // zero bytes.
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(angle, dest);
        bool isServe = value.isServe;
        // A bool uses the Variant wire type. Field 2 therefore has header (2<<3)|0 = 16 and one
        // payload byte, 0 or 1.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isServe, dest);
        bool isClearance = value.isClearance;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isClearance, dest);
        float distance = value.distance;
        // distance is field 4 with header (4<<3)|5 = 37, followed by four bytes.
        ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(distance, dest);
        bool isBlock = value.isBlock;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isBlock, dest);
        bool isDash = value.isDash;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isDash, dest);
        global::MessageData.Vector3 clearancePosition = value.clearancePosition;
        // A null clearancePosition produces no bytes for field 7. A reader then leaves its own
        // clearancePosition untouched, which for a new object means whatever
        // HeroParabolicLaunchData's constructor set.
        if (clearancePosition != null)
        {
            // WireType.String is the length-delimited type, so the header is (7<<3)|2 = 58.
            // StartSubItem and EndSubItem bracket the nested Vector3 so that it is framed with its
            // length. The token from StartSubItem has to be passed back to the matching EndSubItem
            // after the inner Write finishes.
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(clearancePosition, dest);
            Write(clearancePosition, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Mirrors the Write above. Field 1 sets angle, 2 isServe, 3 isClearance, 4 distance, 5
    /// isBlock, 6 isDash and 7 clearancePosition. Other numbers are skipped, and a message with no
    /// fields still returns an instance.
    /// </summary>
    private static global::MessageData.HeroParabolicLaunchData Read(global::MessageData.HeroParabolicLaunchData value, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            // floatValue is shared by the two float cases, 1 and 4. The bool cases and case 7 are
            // wrapped in braces so that each can declare its own locals with the same names.
            float floatValue;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // ReadSingle expects the Fixed32 payload produced by WriteSingle. Both sides
                    // have to agree on the wire type, or the following header is read from the
                    // wrong offset.
                    floatValue = source.ReadSingle();
                    value.angle = floatValue;
                    break;
                case 2:
                {
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.isServe = boolValue;
                    break;
                }
                case 3:
                {
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.isClearance = boolValue;
                    break;
                }
                case 4:
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    floatValue = source.ReadSingle();
                    value.distance = floatValue;
                    break;
                case 5:
                {
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.isBlock = boolValue;
                    break;
                }
                case 6:
                {
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.isDash = boolValue;
                    break;
                }
                case 7:
                {
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // The current clearancePosition is handed to Read as its starting value.
                    // StartSubItem confines the reader to the sub-item's length, so the inner
                    // field loop stops at the end of the Vector3 and not at the end of the outer
                    // message.
                    global::MessageData.Vector3 existing = value.clearancePosition;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    global::MessageData.Vector3 read = Read(existing, source);
                    ProtoReader.EndSubItem(token, source);
                    global::MessageData.Vector3 position = read;
                    // The result is stored only when it is non-null, so a null from Read leaves
                    // the existing clearancePosition in place.
                    if (position != null)
                    {
                        value.clearancePosition = position;
                    }
                    break;
                }
                default:
                    if (value == null)
                    {
                        global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // An unknown field number creates the object if needed and then skips the
                    // payload. A message made only of unknown fields therefore still yields a
                    // non-null instance.
                    source.SkipField();
                    break;
            }
        }
        // This branch handles an empty message when no instance was passed in.
        if (value == null)
        {
            global::MessageData.HeroParabolicLaunchData created = new global::MessageData.HeroParabolicLaunchData();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes all 23 StateData fields in ascending field-number order. Fields 17 and 18 are the
    /// only ones that can be omitted, when their Vector3 is null.
    /// </summary>
    private static void Write(global::MessageData.StateData value, ProtoWriter dest)
    {
        // The exact-type check rejects subclasses before anything is written to dest.
        if (value.GetType() != typeof(global::MessageData.StateData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::MessageData.StateData), value.GetType());
        }
        global::MessageData.StateData.Type type = value.type;
        // The header is written before the value is checked. If the Type value matches none of the
        // cases, ThrowEnumException is called after the header has already gone to dest.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // The wire value comes from this explicit switch, not from casting the enum. Type.Stun is
        // sent as 8, so field 1 becomes the bytes 0x08 0x08. Adding an enum member needs a case
        // here and a matching case in Read, or writing it reaches the default.
        switch (type)
        {
            case global::MessageData.StateData.Type.Accelerate:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case global::MessageData.StateData.Type.Drunk:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case global::MessageData.StateData.Type.Fear:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case global::MessageData.StateData.Type.Felled:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case global::MessageData.StateData.Type.Modified:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case global::MessageData.StateData.Type.Root:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case global::MessageData.StateData.Type.Silence:
                ProtoWriter.WriteInt32(6, dest);
                break;
            case global::MessageData.StateData.Type.Slow:
                ProtoWriter.WriteInt32(7, dest);
                break;
            case global::MessageData.StateData.Type.Stun:
                ProtoWriter.WriteInt32(8, dest);
                break;
            case global::MessageData.StateData.Type.Confused:
                ProtoWriter.WriteInt32(9, dest);
                break;
            case global::MessageData.StateData.Type.Frost:
                ProtoWriter.WriteInt32(10, dest);
                break;
            case global::MessageData.StateData.Type.Weak:
                ProtoWriter.WriteInt32(11, dest);
                break;
            case global::MessageData.StateData.Type.Drain:
                ProtoWriter.WriteInt32(12, dest);
                break;
            case global::MessageData.StateData.Type.EnergyRegMod:
                ProtoWriter.WriteInt32(13, dest);
                break;
            case global::MessageData.StateData.Type.StaminaRegMod:
                ProtoWriter.WriteInt32(14, dest);
                break;
            case global::MessageData.StateData.Type.Untraceable:
                ProtoWriter.WriteInt32(15, dest);
                break;
            case global::MessageData.StateData.Type.Tenacity:
                ProtoWriter.WriteInt32(16, dest);
                break;
            default:
                // Any Type value outside the seventeen named members above ends up here.
                ProtoWriter.ThrowEnumException(dest, type);
                break;
        }
        global::MessageData.StateData.StateEvent eventType = value.eventType;
        // eventType is field 2, with header (2<<3)|0 = 16. It is mapped through its own switch to
        // wire values 0 to 5, with None as 0.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        switch (eventType)
        {
            case global::MessageData.StateData.StateEvent.None:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case global::MessageData.StateData.StateEvent.Enable:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case global::MessageData.StateData.StateEvent.Disable:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case global::MessageData.StateData.StateEvent.Clear:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case global::MessageData.StateData.StateEvent.Inmune:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case global::MessageData.StateData.StateEvent.Finish:
                ProtoWriter.WriteInt32(5, dest);
                break;
            default:
                // Any StateEvent value outside the six named members above ends up here.
                ProtoWriter.ThrowEnumException(dest, eventType);
                break;
        }
        // id is an int32 written as a varint. Small non-negative values take one byte, while under
        // the protobuf int32 encoding a negative value takes ten bytes.
        int id = value.id;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(id, dest);
        bool notify = value.notify;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(notify, dest);
        // Fields 5 to 11 are seven floats, each one header byte plus four payload bytes. Together
        // they always take 7 × 5 = 35 bytes. duration has header (5<<3)|5 = 45.
        float duration = value.duration;
        ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(duration, dest);
        float durationMax = value.durationMax;
        ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(durationMax, dest);
        float duration2 = value.duration2;
        ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(duration2, dest);
        float coef = value.coef;
        ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(coef, dest);
        float coef2 = value.coef2;
        ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(coef2, dest);
        float coef3 = value.coef3;
        ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(coef3, dest);
        float coef4 = value.coef4;
        ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(coef4, dest);
        bool blockable = value.blockable;
        // Fields 12 to 16 are bools, each with a one-byte payload. Field 16 is the first whose
        // header, (16<<3)|0 = 128, needs two varint bytes: 0x80 0x01.
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(blockable, dest);
        bool removable = value.removable;
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(removable, dest);
        bool haveBall = value.haveBall;
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(haveBall, dest);
        bool releaseBall = value.releaseBall;
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(releaseBall, dest);
        bool inmunity = value.inmunity;
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(inmunity, dest);
        global::MessageData.Vector3 sourcePosition = value.sourcePosition;
        // A null sourcePosition omits field 17. Otherwise the header (17<<3)|2 = 138 is written as
        // the two varint bytes 0x8A 0x01, followed by the framed Vector3.
        if (sourcePosition != null)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(sourcePosition, dest);
            Write(sourcePosition, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        global::MessageData.Vector3 velocity = value.velocity;
        // velocity is framed the same way as field 18, with its own token. Each StartSubItem must
        // be closed by its own EndSubItem before the next field's header is written.
        if (velocity != null)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
            SubItemToken token2 = ProtoWriter.StartSubItem(velocity, dest);
            Write(velocity, dest);
            ProtoWriter.EndSubItem(token2, dest);
        }
        // Fields 19 and 20 are written as Fixed32 floats, and both headers take two bytes because
        // the field numbers exceed 15.
        float angleImpact = value.angleImpact;
        ProtoWriter.WriteFieldHeader(19, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(angleImpact, dest);
        float angleObjectDirection = value.angleObjectDirection;
        ProtoWriter.WriteFieldHeader(20, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(angleObjectDirection, dest);
        // Fields 21 to 23 are varint int32 stack counts. They are written as they stand, without
        // checking them against one another.
        int currentStacks = value.currentStacks;
        ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
        ProtoWriter.WriteInt32(currentStacks, dest);
        int stacksToApply = value.stacksToApply;
        ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
        ProtoWriter.WriteInt32(stacksToApply, dest);
        int maxStacks = value.maxStacks;
        ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
        ProtoWriter.WriteInt32(maxStacks, dest);
    }

    /// <summary>
    /// Decodes a StateData and maps each field number back to the member that Write takes it from.
    /// Fields can arrive in any order, and a repeated scalar field keeps its last value. Unknown
    /// numbers are skipped. An out-of-range enum integer is passed to ThrowEnumException.
    /// </summary>
    private static global::MessageData.StateData Read(global::MessageData.StateData value, ProtoReader source)
    {
        // Both enum locals start at their default so that they are definitely assigned at the
        // later stores. The compiler cannot see that the default branches, which only call
        // ThrowEnumException, leave them unset.
        global::MessageData.StateData.Type type = default(global::MessageData.StateData.Type);
        global::MessageData.StateData.StateEvent eventType = default(global::MessageData.StateData.StateEvent);
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    int intValue;
                    // The integer from the wire is turned back into a Type member through the
                    // inverse of the Write mapping; for example, 8 gives Stun. Any value outside 0
                    // to 16 goes to ThrowEnumException, together with the integer that was read.
                    switch (intValue = source.ReadInt32())
                    {
                        case 0:
                            type = global::MessageData.StateData.Type.Accelerate;
                            break;
                        case 1:
                            type = global::MessageData.StateData.Type.Drunk;
                            break;
                        case 2:
                            type = global::MessageData.StateData.Type.Fear;
                            break;
                        case 3:
                            type = global::MessageData.StateData.Type.Felled;
                            break;
                        case 4:
                            type = global::MessageData.StateData.Type.Modified;
                            break;
                        case 5:
                            type = global::MessageData.StateData.Type.Root;
                            break;
                        case 6:
                            type = global::MessageData.StateData.Type.Silence;
                            break;
                        case 7:
                            type = global::MessageData.StateData.Type.Slow;
                            break;
                        case 8:
                            type = global::MessageData.StateData.Type.Stun;
                            break;
                        case 9:
                            type = global::MessageData.StateData.Type.Confused;
                            break;
                        case 10:
                            type = global::MessageData.StateData.Type.Frost;
                            break;
                        case 11:
                            type = global::MessageData.StateData.Type.Weak;
                            break;
                        case 12:
                            type = global::MessageData.StateData.Type.Drain;
                            break;
                        case 13:
                            type = global::MessageData.StateData.Type.EnergyRegMod;
                            break;
                        case 14:
                            type = global::MessageData.StateData.Type.StaminaRegMod;
                            break;
                        case 15:
                            type = global::MessageData.StateData.Type.Untraceable;
                            break;
                        case 16:
                            type = global::MessageData.StateData.Type.Tenacity;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::MessageData.StateData.Type), intValue);
                            break;
                    }
                    value.type = type;
                    break;
                }
                case 2:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    int intValue;
                    // The integers 0 to 5 map back to None, Enable, Disable, Clear, Inmune and
                    // Finish. Any other integer goes to ThrowEnumException.
                    switch (intValue = source.ReadInt32())
                    {
                        case 0:
                            eventType = global::MessageData.StateData.StateEvent.None;
                            break;
                        case 1:
                            eventType = global::MessageData.StateData.StateEvent.Enable;
                            break;
                        case 2:
                            eventType = global::MessageData.StateData.StateEvent.Disable;
                            break;
                        case 3:
                            eventType = global::MessageData.StateData.StateEvent.Clear;
                            break;
                        case 4:
                            eventType = global::MessageData.StateData.StateEvent.Inmune;
                            break;
                        case 5:
                            eventType = global::MessageData.StateData.StateEvent.Finish;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::MessageData.StateData.StateEvent), intValue);
                            break;
                    }
                    value.eventType = eventType;
                    break;
                }
                case 3:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // id is read back as a varint int32, which is the inverse of WriteInt32 in
                    // Write.
                    int intValue = source.ReadInt32();
                    value.id = intValue;
                    break;
                }
                case 4:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.notify = boolValue;
                    break;
                }
                case 5:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // Fields 5 to 11 each read four Fixed32 bytes into the matching float member.
                    float floatValue = source.ReadSingle();
                    value.duration = floatValue;
                    break;
                }
                case 6:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.durationMax = floatValue;
                    break;
                }
                case 7:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.duration2 = floatValue;
                    break;
                }
                case 8:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.coef = floatValue;
                    break;
                }
                case 9:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.coef2 = floatValue;
                    break;
                }
                case 10:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.coef3 = floatValue;
                    break;
                }
                case 11:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.coef4 = floatValue;
                    break;
                }
                case 12:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // Fields 12 to 16 each read a varint bool into the matching member.
                    bool boolValue = source.ReadBoolean();
                    value.blockable = boolValue;
                    break;
                }
                case 13:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.removable = boolValue;
                    break;
                }
                case 14:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.haveBall = boolValue;
                    break;
                }
                case 15:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.releaseBall = boolValue;
                    break;
                }
                case 16:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    bool boolValue = source.ReadBoolean();
                    value.inmunity = boolValue;
                    break;
                }
                case 17:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // The current sourcePosition is the starting value passed to Read, and the
                    // sub-item token limits that Read to the nested message's bytes. The result
                    // replaces sourcePosition only when it is non-null.
                    global::MessageData.Vector3 existing = value.sourcePosition;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    global::MessageData.Vector3 read = Read(existing, source);
                    ProtoReader.EndSubItem(token, source);
                    global::MessageData.Vector3 position = read;
                    if (position != null)
                    {
                        value.sourcePosition = position;
                    }
                    break;
                }
                case 18:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // velocity uses the same framing and the same non-null rule as field 17, with
                    // separate locals so that the two vectors never share a token.
                    global::MessageData.Vector3 existing2 = value.velocity;
                    SubItemToken token2 = ProtoReader.StartSubItem(source);
                    global::MessageData.Vector3 read2 = Read(existing2, source);
                    ProtoReader.EndSubItem(token2, source);
                    global::MessageData.Vector3 velocity = read2;
                    if (velocity != null)
                    {
                        value.velocity = velocity;
                    }
                    break;
                }
                case 19:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // Fields 19 and 20 are Fixed32 floats, read in the same way as fields 5 to 11.
                    float floatValue = source.ReadSingle();
                    value.angleImpact = floatValue;
                    break;
                }
                case 20:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    float floatValue = source.ReadSingle();
                    value.angleObjectDirection = floatValue;
                    break;
                }
                case 21:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // Fields 21 to 23 are varint ints, stored without range checks.
                    int intValue = source.ReadInt32();
                    value.currentStacks = intValue;
                    break;
                }
                case 22:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    int intValue = source.ReadInt32();
                    value.stacksToApply = intValue;
                    break;
                }
                case 23:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    int intValue = source.ReadInt32();
                    value.maxStacks = intValue;
                    break;
                }
                default:
                {
                    if (value == null)
                    {
                        global::MessageData.StateData created = new global::MessageData.StateData();
                        ProtoReader.NoteObject(created, source);
                        value = created;
                    }
                    // SkipField consumes the unknown payload according to its wire type, so a
                    // message carrying extra fields still decodes.
                    source.SkipField();
                    break;
                }
            }
        }
        // When no field was read and no instance was supplied, a new default StateData is created
        // here, so the caller never receives null.
        if (value == null)
        {
            global::MessageData.StateData created = new global::MessageData.StateData();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }
}
}

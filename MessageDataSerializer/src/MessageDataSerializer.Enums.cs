/*
 * Static Write and Read overloads on a sealed protobuf-net TypeModel subclass encode and decode
 * MessageData values through the low-level ProtoWriter and ProtoReader. Message classes are
 * written as a fixed run of field header plus value. They are decoded by a loop over field headers
 * that either merges into an instance passed in or creates one on first use. Enum writers emit
 * field 1 as a varint holding a hand-assigned number for each member. Enum readers take a bare
 * int32 and map it back through the same table, throwing on anything outside it. Each Write and
 * its matching Read must keep the same field numbers, wire types and enum numbers, since the bytes
 * carry nothing else to tie them together.
 */
using ProtoBuf;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes all five fields every time, including zeros. Nothing is skipped for default values. A
    /// default-valued state takes 19 bytes: two ints at 2 bytes each, plus three floats at 5 bytes
    /// each.
    /// </summary>
    private static void Write(MessageData.FrostStateData value, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. A subclass would lose its extra members on the wire, so
        // it throws here instead of being written partially.
        if (value.GetType() != typeof(MessageData.FrostStateData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.FrostStateData), value.GetType());
        }
        // value must be non-null, because the GetType check above dereferences it before anything
        // is written. Each member is copied to a local and then written as a header followed by
        // its value. The header has to come first, because the following WriteInt32 or WriteSingle
        // call encodes according to the wire type that the header just set on the writer.
        int applyStacks = value.applyStacks;
        // Header byte is (1 << 3) | 0 = 0x08. A stack count of 3 then adds a single byte, 0x03.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // The size of this field depends on the value. A stack count of 200 needs two varint
        // bytes, 0xC8 0x01, and any negative count is sign-extended to ten bytes. The float fields
        // below always take the same size.
        ProtoBuf.ProtoWriter.WriteInt32(applyStacks, writer);
        float slowDuration = value.slowDuration;
        // Floats use Fixed32, so each one always takes 4 bytes plus a 1-byte header, (2 << 3) | 5
        // = 0x15. Changing a field's number or wire type makes earlier data unreadable.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
        // The float's bit pattern goes out as four little-endian bytes with no range check. So
        // 1.5f becomes 00 00 C0 3F, and values such as NaN or a negative duration are written as
        // they are.
        ProtoBuf.ProtoWriter.WriteSingle(slowDuration, writer);
        float rootDuration = value.rootDuration;
        // rootDuration uses field 3, with header (3 << 3) | 5 = 0x1D. The reader below expects
        // exactly this number and a 4-byte payload.
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(rootDuration, writer);
        float slowSpeedReduction = value.slowSpeedReduction;
        // slowSpeedReduction is field 4, header (4 << 3) | 5 = 0x25. Its range is not checked
        // here, so whatever float is stored is sent.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(slowSpeedReduction, writer);
        int maxStacks = value.maxStacks;
        // Field 5 has header (5 << 3) | 0 = 0x28, which puts maxStacks last. The reader does not
        // depend on this order, because it dispatches on field numbers.
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        // maxStacks is written even when it is zero. Nothing in this writer checks it against
        // applyStacks.
        ProtoBuf.ProtoWriter.WriteInt32(maxStacks, writer);
    }

    /// <summary>
    /// Merges into the given object when it is not null: only fields present in the stream
    /// overwrite it, and absent fields keep their current values. When value is null, one
    /// FrostStateData is created on the first field header seen. If a field number repeats, the
    /// last occurrence wins.
    /// </summary>
    private static MessageData.FrostStateData Read(MessageData.FrostStateData value, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader yields each field number in turn and returns 0 when the message's data
        // is exhausted, which ends the loop. Every branch consumes exactly one value before going
        // round again, so the reader sits on the next header each time.
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // Fields are matched by number, not by position. A stream carrying field 5 before
            // field 1 therefore decodes to the same object as one in the writer's order.
            if (field == 1)
            {
                // Each branch repeats this null check because any field, known or unknown, may be
                // the first one in the stream. Once value is set, no later branch creates another
                // instance.
                if (value == null)
                {
                    // The null check lets only the first field create the object, and NoteObject
                    // registers it with the reader once, right after creation and before any field
                    // is assigned.
                    MessageData.FrostStateData created = new MessageData.FrostStateData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // This overwrites whatever applyStacks the object held. Merging a stream that has
                // only field 1 = 4 into an object holding applyStacks 2 and maxStacks 5 leaves
                // applyStacks 4 and maxStacks 5.
                int intValue = reader.ReadInt32();
                value.applyStacks = intValue;
                // continue keeps a handled field away from the SkipField call at the bottom of the
                // loop. Without it, SkipField would act on a value that has already been consumed.
                continue;
            }
            if (field == 2)
            {
                if (value == null)
                {
                    MessageData.FrostStateData created = new MessageData.FrostStateData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // ReadSingle takes the 4-byte payload produced by WriteSingle, so slowDuration
                // comes back as the same float that was sent.
                float floatValue = reader.ReadSingle();
                value.slowDuration = floatValue;
                continue;
            }
            if (field == 3)
            {
                if (value == null)
                {
                    MessageData.FrostStateData created = new MessageData.FrostStateData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Field 3 restores rootDuration. A later repeat of field 3 in the same stream
                // replaces this value.
                float floatValue = reader.ReadSingle();
                value.rootDuration = floatValue;
                continue;
            }
            if (field == 4)
            {
                if (value == null)
                {
                    MessageData.FrostStateData created = new MessageData.FrostStateData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Field 4 restores slowSpeedReduction with no range check, in the same way the
                // writer sends it.
                float floatValue = reader.ReadSingle();
                value.slowSpeedReduction = floatValue;
                continue;
            }
            if (field == 5)
            {
                if (value == null)
                {
                    MessageData.FrostStateData created = new MessageData.FrostStateData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // maxStacks is stored independently of applyStacks. The reader enforces no
                // relation between them, so a stream with applyStacks 7 and maxStacks 3 is
                // accepted as it is.
                int intValue = reader.ReadInt32();
                value.maxStacks = intValue;
                continue;
            }
            // Unknown field numbers still cause the object to be created and are then skipped.
            // Extra fields from a newer sender are tolerated, but an unknown number inside an enum
            // is rejected.
            if (value == null)
            {
                MessageData.FrostStateData created = new MessageData.FrostStateData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            // SkipField uses the wire type from the header to know how much to pass over: a varint
            // up to its last byte, 4 or 8 bytes for fixed types, or a length prefix plus that many
            // bytes. For example, an unknown field 6 written as varint 300 has the bytes 0x30 0xAC
            // 0x02, and the two value bytes are skipped after the header.
            reader.SkipField();
        }
        // With an empty message the loop never runs, so this creates an instance holding only
        // constructor defaults. The method therefore never returns null, even for zero bytes of
        // input.
        if (value == null)
        {
            // NoteObject is called here too, so even an empty message produces an instance
            // registered with the reader, like the ones created inside the loop.
            MessageData.FrostStateData created = new MessageData.FrostStateData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        // When value was passed in non-null, the same reference comes back, so a caller merging
        // into an existing object sees the changes on that object.
        return value;
    }

    /// <summary>
    /// Each member is written under field 1 as the explicit number below, not its position in the
    /// enum. These numbers are the wire contract, and Read must map them back identically.
    /// </summary>
    private static void Write(MessageData.GoalData.AfterGoalAction value, ProtoBuf.ProtoWriter writer)
    {
        // The field 1 header is written before the value is checked. For an unknown value, the
        // header byte 0x08 is therefore already in the output when ThrowEnumException runs.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.GoalData.AfterGoalAction.None)
        {
            // None maps to 0, the smallest varint. It is the single byte 0x00 after the header, so
            // None costs 2 bytes in total.
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.GoalData.AfterGoalAction.Serve)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.GoalData.AfterGoalAction.NextRound)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.GoalData.AfterGoalAction.EndGame)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        // A value that is not one of the four named members, such as an out-of-range cast, throws
        // rather than being written.
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Reads a bare int32, so the caller must already have consumed the field header. Any number
    /// not listed below throws instead of being mapped to a default.
    /// </summary>
    private static MessageData.GoalData.AfterGoalAction Read(MessageData.GoalData.AfterGoalAction value, ProtoBuf.ProtoReader reader)
    {
        // result starts as the enum's default and is replaced by the matched member. Each match
        // returns at once, and at most one comparison can succeed for a given number.
        MessageData.GoalData.AfterGoalAction result = default(MessageData.GoalData.AfterGoalAction);
        // ReadInt32 decodes the varint left by the writer. A payload byte of 0x02 gives 2, which
        // the checks below turn into NextRound.
        int number = reader.ReadInt32();
        if (number == 0)
        {
            result = MessageData.GoalData.AfterGoalAction.None;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.GoalData.AfterGoalAction.Serve;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.GoalData.AfterGoalAction.NextRound;
            return result;
        }
        // EndGame is the highest number, 3. Any value from 4 upward, or any negative value, goes
        // on to the throw.
        if (number == 3)
        {
            result = MessageData.GoalData.AfterGoalAction.EndGame;
            return result;
        }
        // Unknown numbers, such as a value written by a newer enum definition, end here.
        reader.ThrowEnumException(typeof(MessageData.GoalData.AfterGoalAction), number);
        // This return runs only if the call above does not throw, and it yields the default value.
        return result;
    }

    /// <summary>
    /// The numbers are not contiguous: -1, 0 to 3, then 5. Nothing is written as 4.
    /// </summary>
    private static void Write(MessageData.HeroLaunchData.LaunchType value, ProtoBuf.ProtoWriter writer)
    {
        // This writes the same field 1 varint header as the other enum writers. Only the value
        // table differs.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.HeroLaunchData.LaunchType.none)
        {
            // A negative int32 is sign-extended as a varint, so -1 costs 10 bytes on the wire,
            // against 1 byte for 0 through 127.
            ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
            return;
        }
        if (value == MessageData.HeroLaunchData.LaunchType.pass)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.HeroLaunchData.LaunchType.normal)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.HeroLaunchData.LaunchType.effect)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.HeroLaunchData.LaunchType.parabolic)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        if (value == MessageData.HeroLaunchData.LaunchType.breakLaunch)
        {
            // breakLaunch is written as 5, not 4. Read must use the same number.
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// This is the inverse of the LaunchType writer. Each number written there maps back to the
    /// same member here, and 4 or any other number outside the table throws.
    /// </summary>
    private static MessageData.HeroLaunchData.LaunchType Read(MessageData.HeroLaunchData.LaunchType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.HeroLaunchData.LaunchType result = default(MessageData.HeroLaunchData.LaunchType);
        int number = reader.ReadInt32();
        // -1 arrives as the ten bytes FF FF FF FF FF FF FF FF FF 01. ReadInt32 truncates them to
        // the 32-bit value -1, which matches none.
        if (number == -1)
        {
            result = MessageData.HeroLaunchData.LaunchType.none;
            return result;
        }
        // pass is 0 in this table, so a zero on the wire means pass, not none.
        if (number == 0)
        {
            result = MessageData.HeroLaunchData.LaunchType.pass;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.HeroLaunchData.LaunchType.normal;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.HeroLaunchData.LaunchType.effect;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.HeroLaunchData.LaunchType.parabolic;
            return result;
        }
        // 4 falls through to the throw below.
        if (number == 5)
        {
            result = MessageData.HeroLaunchData.LaunchType.breakLaunch;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.HeroLaunchData.LaunchType), number);
        return result;
    }

    /// <summary>
    /// BallState numbers run 0 to 4, then 6 to 9. 5 is never written and is rejected on read.
    /// </summary>
    private static void Write(MessageData.ModifierData.BallState value, ProtoBuf.ProtoWriter writer)
    {
        // BallState has nine members, written as 0 to 4 and 6 to 9. Each branch returns right
        // after its one value, so exactly one varint follows the header.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.ModifierData.BallState.Pass)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Normal)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Effect)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Parabolic)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Hero)
        {
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            return;
        }
        // SkillOfensive is 6, so the numbers after Hero skip 5.
        if (value == MessageData.ModifierData.BallState.SkillOfensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.SkillDefensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Serve)
        {
            ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            return;
        }
        if (value == MessageData.ModifierData.BallState.Clearance)
        {
            ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Decodes with the same table as the BallState writer. For example, a payload of 0x06 yields
    /// SkillOfensive, while 0x05 throws.
    /// </summary>
    private static MessageData.ModifierData.BallState Read(MessageData.ModifierData.BallState value, ProtoBuf.ProtoReader reader)
    {
        MessageData.ModifierData.BallState result = default(MessageData.ModifierData.BallState);
        int number = reader.ReadInt32();
        if (number == 0)
        {
            result = MessageData.ModifierData.BallState.Pass;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.ModifierData.BallState.Normal;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.ModifierData.BallState.Effect;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.ModifierData.BallState.Parabolic;
            return result;
        }
        if (number == 4)
        {
            result = MessageData.ModifierData.BallState.Hero;
            return result;
        }
        // An incoming 5 has no member and reaches the throw.
        if (number == 6)
        {
            result = MessageData.ModifierData.BallState.SkillOfensive;
            return result;
        }
        if (number == 7)
        {
            result = MessageData.ModifierData.BallState.SkillDefensive;
            return result;
        }
        if (number == 8)
        {
            result = MessageData.ModifierData.BallState.Serve;
            return result;
        }
        if (number == 9)
        {
            result = MessageData.ModifierData.BallState.Clearance;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.ModifierData.BallState), number);
        return result;
    }

    /// <summary>
    /// This DestroyType belongs to ModifierData and is separate from SkillData.DestroyType. In
    /// each, 0 means a different member, so the numbers are not interchangeable.
    /// </summary>
    private static void Write(MessageData.ModifierData.DestroyType value, ProtoBuf.ProtoWriter writer)
    {
        // There are four members, 0 to 3, each a single varint byte after the 0x08 header.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.ModifierData.DestroyType.Goal)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.ModifierData.DestroyType.Reception)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.ModifierData.DestroyType.Cleareance)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.ModifierData.DestroyType.Reflect)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Mirrors the ModifierData.DestroyType writer: 0 Goal, 1 Reception, 2 Cleareance, 3 Reflect. A
    /// 4 or a negative number throws.
    /// </summary>
    private static MessageData.ModifierData.DestroyType Read(MessageData.ModifierData.DestroyType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.ModifierData.DestroyType result = default(MessageData.ModifierData.DestroyType);
        int number = reader.ReadInt32();
        if (number == 0)
        {
            result = MessageData.ModifierData.DestroyType.Goal;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.ModifierData.DestroyType.Reception;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.ModifierData.DestroyType.Cleareance;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.ModifierData.DestroyType.Reflect;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.ModifierData.DestroyType), number);
        return result;
    }

    /// <summary>
    /// Both selections are always written as varints. A value of 300 encodes as 0xAC 0x02, two
    /// bytes after its header.
    /// </summary>
    private static void Write(MessageData.ProfileData value, ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check, as for the other message classes. Subclasses throw.
        if (value.GetType() != typeof(MessageData.ProfileData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.ProfileData), value.GetType());
        }
        // value must be non-null, because the GetType check dereferences it. AvatarSelected goes
        // under field 1 with header 0x08. A value of 0 still takes two bytes, because nothing is
        // skipped.
        int avatarSelected = value.AvatarSelected;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(avatarSelected, writer);
        // FrameSelected is field 2, with header (2 << 3) | 0 = 0x10. With both selections at 0,
        // the whole message is 4 bytes: 08 00 10 00.
        int frameSelected = value.FrameSelected;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(frameSelected, writer);
    }

    /// <summary>
    /// Same lazy-create and merge rules as the FrostStateData reader. Empty input gives a new
    /// ProfileData with its defaults.
    /// </summary>
    private static MessageData.ProfileData Read(MessageData.ProfileData value, ProtoBuf.ProtoReader reader)
    {
        int field;
        // This is the same header loop as the FrostStateData reader. Fields 1 and 2 may appear in
        // either order or repeat, and the last occurrence of each wins.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                // Either field may come first, so each branch does its own lazy creation. Only one
                // instance is created per call, because value is non-null afterwards.
                if (value == null)
                {
                    MessageData.ProfileData created = new MessageData.ProfileData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // This overwrites AvatarSelected. If the stream carries only field 2,
                // AvatarSelected keeps the value it had on a passed-in object, or the constructor
                // default on a new one.
                int intValue = reader.ReadInt32();
                value.AvatarSelected = intValue;
                continue;
            }
            if (field == 2)
            {
                if (value == null)
                {
                    MessageData.ProfileData created = new MessageData.ProfileData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // FrameSelected comes from field 2. Decoding 10 00 alone sets FrameSelected to 0
                // and leaves AvatarSelected as it was.
                int intValue = reader.ReadInt32();
                value.FrameSelected = intValue;
                continue;
            }
            // An unknown field that comes first in the stream still creates the ProfileData. A
            // message holding only unknown fields therefore yields a default instance.
            if (value == null)
            {
                MessageData.ProfileData created = new MessageData.ProfileData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            // Unrecognised fields are skipped, so the extra data is dropped and not kept on the
            // object.
            reader.SkipField();
        }
        // value can still be null here only when the stream held no fields at all.
        if (value == null)
        {
            MessageData.ProfileData created = new MessageData.ProfileData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        // A non-null value passed in is returned as the same reference, now carrying any fields
        // read from the stream.
        return value;
    }

    /// <summary>
    /// Only 0 and 1 are valid. Any other value throws on both write and read.
    /// </summary>
    private static void Write(MessageData.SkillData.DestroyType value, ProtoBuf.ProtoWriter writer)
    {
        // There are only two members, each one byte after the 0x08 header: 08 00 for Hero and 08
        // 01 for Other.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.SkillData.DestroyType.Hero)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.SkillData.DestroyType.Other)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// This is the inverse of the writer's table above. A payload of 2 or -1 reaches
    /// ThrowEnumException.
    /// </summary>
    private static MessageData.SkillData.DestroyType Read(MessageData.SkillData.DestroyType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.SkillData.DestroyType result = default(MessageData.SkillData.DestroyType);
        int number = reader.ReadInt32();
        if (number == 0)
        {
            result = MessageData.SkillData.DestroyType.Hero;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.SkillData.DestroyType.Other;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.SkillData.DestroyType), number);
        return result;
    }

    /// <summary>
    /// EventType numbers start at 1, and 0 is rejected on read. None and StartSkill are 1 and 2 here,
    /// while SkillType writes 1 and 2 for BasicOffensive and BasicDefensive. Do not convert between the two by number.
    /// </summary>
    private static void Write(MessageData.SkillData.EventType value, ProtoBuf.ProtoWriter writer)
    {
        // EventType members are written as 1 to 19. Each is a single varint byte, since all of
        // them are below 128.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.SkillData.EventType.None)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.StartSkill)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Cast)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Launch)
        {
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Action)
        {
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Spawn)
        {
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Cancel)
        {
            ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.DespawnTime)
        {
            ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Despawn)
        {
            ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Aim)
        {
            ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Interact)
        {
            ProtoBuf.ProtoWriter.WriteInt32(11, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.FinishTimer)
        {
            ProtoBuf.ProtoWriter.WriteInt32(12, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.EndSkill)
        {
            ProtoBuf.ProtoWriter.WriteInt32(13, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Destroy)
        {
            ProtoBuf.ProtoWriter.WriteInt32(14, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.StopSkill)
        {
            ProtoBuf.ProtoWriter.WriteInt32(15, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.ConfirmInteract)
        {
            ProtoBuf.ProtoWriter.WriteInt32(16, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.CancelInteract)
        {
            ProtoBuf.ProtoWriter.WriteInt32(17, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Register)
        {
            ProtoBuf.ProtoWriter.WriteInt32(18, writer);
            return;
        }
        if (value == MessageData.SkillData.EventType.Talent)
        {
            ProtoBuf.ProtoWriter.WriteInt32(19, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Decodes with the same 1 to 19 table as the writer. For example, 0x0D yields EndSkill, and
    /// 0x14 (20) throws.
    /// </summary>
    private static MessageData.SkillData.EventType Read(MessageData.SkillData.EventType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.SkillData.EventType result = default(MessageData.SkillData.EventType);
        int number = reader.ReadInt32();
        // There is no mapping for 0, so a zero on the wire throws for this type.
        if (number == 1)
        {
            result = MessageData.SkillData.EventType.None;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.SkillData.EventType.StartSkill;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.SkillData.EventType.Cast;
            return result;
        }
        if (number == 4)
        {
            result = MessageData.SkillData.EventType.Launch;
            return result;
        }
        if (number == 5)
        {
            result = MessageData.SkillData.EventType.Action;
            return result;
        }
        if (number == 6)
        {
            result = MessageData.SkillData.EventType.Spawn;
            return result;
        }
        if (number == 7)
        {
            result = MessageData.SkillData.EventType.Cancel;
            return result;
        }
        if (number == 8)
        {
            result = MessageData.SkillData.EventType.DespawnTime;
            return result;
        }
        if (number == 9)
        {
            result = MessageData.SkillData.EventType.Despawn;
            return result;
        }
        if (number == 10)
        {
            result = MessageData.SkillData.EventType.Aim;
            return result;
        }
        if (number == 11)
        {
            result = MessageData.SkillData.EventType.Interact;
            return result;
        }
        if (number == 12)
        {
            result = MessageData.SkillData.EventType.FinishTimer;
            return result;
        }
        if (number == 13)
        {
            result = MessageData.SkillData.EventType.EndSkill;
            return result;
        }
        if (number == 14)
        {
            result = MessageData.SkillData.EventType.Destroy;
            return result;
        }
        if (number == 15)
        {
            result = MessageData.SkillData.EventType.StopSkill;
            return result;
        }
        if (number == 16)
        {
            result = MessageData.SkillData.EventType.ConfirmInteract;
            return result;
        }
        if (number == 17)
        {
            result = MessageData.SkillData.EventType.CancelInteract;
            return result;
        }
        if (number == 18)
        {
            result = MessageData.SkillData.EventType.Register;
            return result;
        }
        if (number == 19)
        {
            result = MessageData.SkillData.EventType.Talent;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.SkillData.EventType), number);
        return result;
    }

    /// <summary>
    /// SkillType uses -1, 0 to 10, and 20. Numbers 11 to 19 are unassigned and rejected on read.
    /// </summary>
    private static void Write(MessageData.SkillData.SkillType value, ProtoBuf.ProtoWriter writer)
    {
        // Thirteen members are written as -1, 0 to 10, and 20.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.SkillData.SkillType.Disabled)
        {
            // Disabled as -1 costs 10 bytes as a sign-extended varint.
            ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.All)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.BasicOffensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.BasicDefensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.UltimateOffensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.UltimateDefensive)
        {
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Special1)
        {
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Special2)
        {
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Aux1)
        {
            ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Aux2)
        {
            ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Aux3)
        {
            ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Aux4)
        {
            ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            return;
        }
        if (value == MessageData.SkillData.SkillType.Arena)
        {
            // Arena is 20, which leaves 11 to 19 free.
            ProtoBuf.ProtoWriter.WriteInt32(20, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Mirrors the SkillType writer. 20 decodes to Arena, while 11 to 19, anything below -1 and
    /// anything above 20 throw.
    /// </summary>
    private static MessageData.SkillData.SkillType Read(MessageData.SkillData.SkillType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.SkillData.SkillType result = default(MessageData.SkillData.SkillType);
        int number = reader.ReadInt32();
        // Each number matches at most one branch, so the order of these checks does not change the
        // result.
        if (number == -1)
        {
            result = MessageData.SkillData.SkillType.Disabled;
            return result;
        }
        if (number == 0)
        {
            result = MessageData.SkillData.SkillType.All;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.SkillData.SkillType.BasicOffensive;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.SkillData.SkillType.BasicDefensive;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.SkillData.SkillType.UltimateOffensive;
            return result;
        }
        if (number == 4)
        {
            result = MessageData.SkillData.SkillType.UltimateDefensive;
            return result;
        }
        if (number == 5)
        {
            result = MessageData.SkillData.SkillType.Special1;
            return result;
        }
        if (number == 6)
        {
            result = MessageData.SkillData.SkillType.Special2;
            return result;
        }
        if (number == 7)
        {
            result = MessageData.SkillData.SkillType.Aux1;
            return result;
        }
        if (number == 8)
        {
            result = MessageData.SkillData.SkillType.Aux2;
            return result;
        }
        if (number == 9)
        {
            result = MessageData.SkillData.SkillType.Aux3;
            return result;
        }
        if (number == 10)
        {
            result = MessageData.SkillData.SkillType.Aux4;
            return result;
        }
        // 20 is checked on its own after 10, which matches the gap in the writer's table.
        if (number == 20)
        {
            result = MessageData.SkillData.SkillType.Arena;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.SkillData.SkillType), number);
        return result;
    }

    /// <summary>
    /// ModifierType numbers are contiguous, from 0 for SpeedModifier to 10 for CriticDamage.
    /// </summary>
    private static void Write(MessageData.SkillModificatorRef.ModifierType value, ProtoBuf.ProtoWriter writer)
    {
        // There are eleven members, 0 to 10, each one varint byte after the 0x08 header.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        if (value == MessageData.SkillModificatorRef.ModifierType.SpeedModifier)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.DamageModifier)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Slow)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.LifeSteal)
        {
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Stun)
        {
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Unstoppable)
        {
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Unblockable)
        {
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Pierce)
        {
            ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.Critic)
        {
            ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.CriticProbability)
        {
            ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            return;
        }
        if (value == MessageData.SkillModificatorRef.ModifierType.CriticDamage)
        {
            ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            return;
        }
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
    }

    /// <summary>
    /// Decodes with the writer's 0 to 10 table. For example, 0x07 yields Pierce, and 11 throws.
    /// </summary>
    private static MessageData.SkillModificatorRef.ModifierType Read(MessageData.SkillModificatorRef.ModifierType value, ProtoBuf.ProtoReader reader)
    {
        MessageData.SkillModificatorRef.ModifierType result = default(MessageData.SkillModificatorRef.ModifierType);
        int number = reader.ReadInt32();
        if (number == 0)
        {
            result = MessageData.SkillModificatorRef.ModifierType.SpeedModifier;
            return result;
        }
        if (number == 1)
        {
            result = MessageData.SkillModificatorRef.ModifierType.DamageModifier;
            return result;
        }
        if (number == 2)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Slow;
            return result;
        }
        if (number == 3)
        {
            result = MessageData.SkillModificatorRef.ModifierType.LifeSteal;
            return result;
        }
        if (number == 4)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Stun;
            return result;
        }
        if (number == 5)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Unstoppable;
            return result;
        }
        if (number == 6)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Unblockable;
            return result;
        }
        if (number == 7)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Pierce;
            return result;
        }
        if (number == 8)
        {
            result = MessageData.SkillModificatorRef.ModifierType.Critic;
            return result;
        }
        if (number == 9)
        {
            result = MessageData.SkillModificatorRef.ModifierType.CriticProbability;
            return result;
        }
        if (number == 10)
        {
            result = MessageData.SkillModificatorRef.ModifierType.CriticDamage;
            return result;
        }
        reader.ThrowEnumException(typeof(MessageData.SkillModificatorRef.ModifierType), number);
        return result;
    }

    /// <summary>
    /// Writes fields 1 to 5 unconditionally in number order, and it accepts only the exact type.
    /// </summary>
    private static void Write(MessageData.SkillsNatureStackState value, ProtoBuf.ProtoWriter writer)
    {
        // value must be non-null for this check to run. A subclass instance throws before any byte
        // is written.
        if (value.GetType() != typeof(MessageData.SkillsNatureStackState))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SkillsNatureStackState), value.GetType());
        }
        // id is field 1, with header 0x08. With every member at its default, the message is 16
        // bytes: 2 for id, 5 for time, 2 for removable, 5 for coef and 2 for stackeable.
        int id = value.id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        float time = value.time;
        // Field 2 is Fixed32, and the reader must decode it as a 4-byte float, not a varint.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(time, writer);
        bool removable = value.removable;
        // A bool goes out as a varint of 0 or 1, so it takes one byte after the header (3 << 3) |
        // 0 = 0x18.
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        // true is written as 0x01 and false as 0x00, so field 3 appears as 18 01 or 18 00.
        ProtoBuf.ProtoWriter.WriteBoolean(removable, writer);
        float coef = value.coef;
        // coef uses field 4 and header 0x25, with four payload bytes like time.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
        ProtoBuf.ProtoWriter.WriteSingle(coef, writer);
        // stackeable is field 5 with header 0x28. Like removable, it is one byte holding 0 or 1.
        bool stackeable = value.stackeable;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteBoolean(stackeable, writer);
    }
}
}

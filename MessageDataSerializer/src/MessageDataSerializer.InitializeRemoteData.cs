/*
 * Hand-written protobuf-net reading and writing for the Data message and its InitializeRemoteData
 * subtype, built on the ProtoReader and ProtoWriter primitives. Read(Data) takes base fields 1 to
 * 8 directly. Fields 100 to 900 each carry a nested subtype message: the object is first turned
 * into that subtype, then filled by the matching typed Read overload inside a sub-item.
 * Write(InitializeRemoteData) emits the subtype's own fields 1 to 19, which
 * Read(InitializeRemoteData) consumes, so both sides must agree on every field number and wire
 * type. Each Read accepts a null or existing target and returns the populated object, never null.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using MessageData;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer: TypeModel
{
    /// <summary>
    /// Builds or fills a Data, and may return a subtype instance in its place, so callers must use
    /// the return value rather than the argument. Field headers may arrive in any order. Example:
    /// field 1 = 0.5 and then field 100 holding field 3 = 7. Case 1 creates a plain Data with
    /// localDelay 0.5. Case 100 converts it to an InitializeRemoteData that still has localDelay
    /// 0.5. The nested Read then sets CharacterNumber to 7, and that subtype object is what gets
    /// returned.
    /// </summary>
    private static Data Read(Data value, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop; positive values are field numbers.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // Scratch variable shared by every float case; it holds no state between iterations.
            float number;
            switch (field)
            {
                case 1:
                {
                    // Every base-field case creates the object lazily on first use, so a message
                    // that carries fields always produces an instance even when the caller passed
                    // null.
                    if (value == null)
                    {
                        var created = new Data();
                        // The new object is registered with the reader before any of its fields
                        // are read, as the library requires for objects it may need to track.
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 1 in this scope is the base class's localDelay; field 1 inside the
                    // field-100 sub-message is a different field (SendClock), because each nested
                    // message has its own numbering.
                    number = reader.ReadSingle();
                    value.localDelay = number;
                    break;
                }

                case 2:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Fields 2 to 7 all follow the same shape: lazy creation, then one float read
                    // straight into the matching base field, overwriting any earlier value from a
                    // repeated field.
                    number = reader.ReadSingle();
                    value.remoteDelay = number;
                    break;
                }

                case 3:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.applyDelay = number;
                    break;
                }

                case 4:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.delayCompensation = number;
                    break;
                }

                case 5:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.tripTime = number;
                    break;
                }

                case 6:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.localClock = number;
                    break;
                }

                case 7:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.remoteClock = number;
                    break;
                }

                case 8:
                {
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 8 is the only base field read as a boolean rather than a float.
                    bool flag = reader.ReadBoolean();
                    value.isLocal = flag;
                    break;
                }

                // Fields 100 and up mark the subtype, each wrapping the subtype's own fields in a
                // length-delimited sub-message.
                case 100:
                {
                    // Conversion happens only when an object already exists and is not yet this
                    // subtype. When value is null the cast below yields null and the typed Read
                    // creates the subtype itself. When value already is this subtype it is reused
                    // as is.
                    if (value != null && !(value is InitializeRemoteData))
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        // Merge produces the subtype instance carrying over what the plain Data
                        // had already read, so base fields that came before field 100 are not
                        // lost.
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    // This cast cannot fail: value is now null, or already this subtype, or the
                    // merged instance.
                    var current = (InitializeRemoteData) value;
                    // StartSubItem limits the nested Read to the sub-message's bytes; EndSubItem
                    // must be called afterwards with the same token to return to the outer
                    // message.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Overload resolution on the static type of current selects
                    // Read(InitializeRemoteData, ProtoReader) further down.
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // The nested Read may have created the object, so value is replaced with its
                    // result rather than kept.
                    value = result;
                    break;
                }

                case 200:
                {
                    // Same conversion pattern as field 100, here for HeroLaunchData; the nested
                    // call resolves to the HeroLaunchData overload of Read.
                    if (value != null && !(value is HeroLaunchData))
                    {
                        var created = new HeroLaunchData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (HeroLaunchData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 400:
                {
                    // Field 400 follows the same steps for StateData.
                    if (value != null && !(value is StateData))
                    {
                        var created = new StateData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (StateData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 500:
                {
                    // Field 500 follows the same steps for SkillData.
                    if (value != null && !(value is SkillData))
                    {
                        var created = new SkillData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (SkillData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 600:
                {
                    // Field 600 follows the same steps for GoalData.
                    if (value != null && !(value is GoalData))
                    {
                        var created = new GoalData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (GoalData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 700:
                {
                    // Field 700 follows the same steps for ModifierData.
                    if (value != null && !(value is ModifierData))
                    {
                        var created = new ModifierData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (ModifierData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 800:
                {
                    // Field 800 follows the same steps for HeroReceptionData.
                    if (value != null && !(value is HeroReceptionData))
                    {
                        var created = new HeroReceptionData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (HeroReceptionData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 850:
                {
                    // Field 850 follows the same steps for ClearanceData.
                    if (value != null && !(value is ClearanceData))
                    {
                        var created = new ClearanceData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (ClearanceData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                case 900:
                {
                    // Field 900 follows the same steps for ServeData.
                    if (value != null && !(value is ServeData))
                    {
                        var created = new ServeData();
                        ProtoReader.NoteObject(created, reader);
                        value = (Data) ProtoReader.Merge(reader, value, created);
                    }
                    var current = (ServeData) value;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    var result = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }

                default:
                {
                    // Unknown field numbers still cause an instance to be created before the field
                    // is skipped, so a message made up only of unrecognised fields yields an empty
                    // Data.
                    if (value == null)
                    {
                        var created = new Data();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // SkipField discards the field's payload based on its wire type, keeping the
                    // reader aligned with the next header.
                    reader.SkipField();
                    break;
                }
            }
        }

        // Handles an empty message with no fields at all: a fresh Data is returned instead of
        // null.
        if (value == null)
        {
            var created = new Data();
            ProtoReader.NoteObject(created, reader);
            value = created;
        }

        return value;
    }

    /// <summary>
    /// Writes only the subtype's own fields, not base fields 1 to 8. The caller is expected to have
    /// opened the field-100 sub-item already, which is how Read(Data) expects to find this data.
    /// </summary>
    private static void Write(InitializeRemoteData value, ProtoWriter writer)
    {
        // Refuses any type derived from InitializeRemoteData, since the fields of a further
        // subtype would be silently dropped.
        if (value.GetType() != typeof(InitializeRemoteData))
            ThrowUnexpectedSubtype(typeof(InitializeRemoteData), value.GetType());

        {
            float fieldValue = value.SendClock;
            // Floats go out as Fixed32, four bytes each, matching the ReadSingle calls in the
            // reader.
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            Vector3 fieldValue = value.InitialPos;

            // Reference-typed fields are written only when non-null; an absent field leaves the
            // reader's existing value untouched.
            if (fieldValue != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // The sub-item token brackets the nested message so the writer can fill in its
                // length prefix once Write(Vector3) finishes.
                SubItemToken token = ProtoWriter.StartSubItem(fieldValue, writer);
                Write(fieldValue, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        {
            int fieldValue = value.CharacterNumber;
            // Integers use the Variant wire type. Under protobuf varint rules a small non-negative
            // value such as 3 takes one byte, while any negative value, for example a Team of -1,
            // takes ten.
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            string fieldValue = value.CharacterName;

            // A null name is left out entirely. An empty string is still written and read back as
            // an empty string.
            if (fieldValue != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue, writer);
            }
        }

        {
            // Scalar fields are always written, even when zero, so every numeric field appears in
            // each message.
            int fieldValue = value.PlayerNumber;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            int fieldValue = value.Team;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            int fieldValue = value.Strength;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            int fieldValue = value.Agility;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            int fieldValue = value.Intellect;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            int fieldValue = value.Endurance;
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue, writer);
        }

        {
            // Fields 11 to 17 are floats, written the same way as field 1.
            float fieldValue = value.FinalSpeedMovement;
            ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.FinalDashSpeed;
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.InitialStamina;
            ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.InitialEnergy;
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.NormalDistance;
            ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.CriticDistance;
            ProtoWriter.WriteFieldHeader(16, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            float fieldValue = value.ParabolicDistance;
            ProtoWriter.WriteFieldHeader(17, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }

        {
            // Nested TalentManager message, length-delimited like InitialPos.
            TalentManager fieldValue = value.TalentData;

            if (fieldValue != null)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(fieldValue, writer);
                Write(fieldValue, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        {
            // Nested SkinData message; as the last field, it closes this method's output.
            SkinData fieldValue = value.SkinData;

            if (fieldValue != null)
            {
                ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(fieldValue, writer);
                Write(fieldValue, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads the subtype's own fields from inside its sub-message. It fills the given instance, or
    /// a new one when value is null, and returns it. The loop stops at the end of the sub-item,
    /// leaving EndSubItem to the caller.
    /// </summary>
    private static InitializeRemoteData Read(InitializeRemoteData value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            float number;
            switch (field)
            {
                case 1:
                {
                    // As in the base reader, the instance is created lazily and registered with
                    // the reader before any field is assigned.
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.SendClock = number;
                    break;
                }

                case 2:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The existing InitialPos is passed in so that a repeated field 2 merges into
                    // the same Vector3 instead of replacing it.
                    Vector3 current = value.InitialPos;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The Vector3 overload of Read handles the nested fields; its result may be a
                    // new object if current was null.
                    Vector3 read = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    Vector3 result = read;

                    // A null result leaves the existing InitialPos in place.
                    if (result != null)
                        value.InitialPos = result;
                    break;
                }

                case 3:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // ReadInt32 decodes the varint written by WriteInt32, including ten-byte
                    // negative values.
                    int integer = reader.ReadInt32();
                    value.CharacterNumber = integer;
                    break;
                }

                case 4:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    string text = reader.ReadString();

                    // Only a non-null string overwrites CharacterName; a repeated field 4 keeps
                    // the last value read.
                    if (text != null)
                        value.CharacterName = text;
                    break;
                }

                case 5:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.PlayerNumber = integer;
                    break;
                }

                case 6:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.Team = integer;
                    break;
                }

                case 7:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.Strength = integer;
                    break;
                }

                case 8:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.Agility = integer;
                    break;
                }

                case 9:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.Intellect = integer;
                    break;
                }

                case 10:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    int integer = reader.ReadInt32();
                    value.Endurance = integer;
                    break;
                }

                case 11:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Fields 11 to 17 read four-byte floats into their properties, each
                    // overwriting any previous value.
                    number = reader.ReadSingle();
                    value.FinalSpeedMovement = number;
                    break;
                }

                case 12:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.FinalDashSpeed = number;
                    break;
                }

                case 13:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.InitialStamina = number;
                    break;
                }

                case 14:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.InitialEnergy = number;
                    break;
                }

                case 15:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.NormalDistance = number;
                    break;
                }

                case 16:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.CriticDistance = number;
                    break;
                }

                case 17:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    number = reader.ReadSingle();
                    value.ParabolicDistance = number;
                    break;
                }

                case 18:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Same merge-into-existing pattern as InitialPos, here for the TalentManager
                    // sub-message.
                    TalentManager current = value.TalentData;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    TalentManager read = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    TalentManager result = read;

                    // A null result keeps whatever TalentData the object already had.
                    if (result != null)
                        value.TalentData = result;
                    break;
                }

                case 19:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // SkinData follows the same pattern: the existing object is passed in and the
                    // result is stored only if non-null.
                    SkinData current = value.SkinData;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    SkinData read = Read(current, reader);
                    ProtoReader.EndSubItem(token, reader);
                    SkinData result = read;

                    if (result != null)
                        value.SkinData = result;
                    break;
                }

                // Unknown fields inside the sub-message are skipped after the instance exists, so
                // newer senders that add fields do not break this reader.
                default:
                {
                    if (value == null)
                    {
                        var created = new InitializeRemoteData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
        }

        // An empty sub-message with no fields still produces a new InitializeRemoteData, so
        // Read(Data) always receives an object of the expected subtype.
        if (value == null)
        {
            var created = new InitializeRemoteData();
            ProtoReader.NoteObject(created, reader);
            value = created;
        }

        // The returned object is the one Read(Data) stores as its result for field 100.
        return value;
    }
}
}

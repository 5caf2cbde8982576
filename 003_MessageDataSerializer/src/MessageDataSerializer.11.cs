using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
    static MessageDataSerializer()
    {
        // Subtypes share their root's key (14 for BaseRef, 15 for Data), so they are written and
        // read through that root's handler. GetKeyImpl returns only these values, so any key
        // changed here must match its case in Serialize and Deserialize. The capacity 35 equals
        // the number of entries.
        knownTypes = new Dictionary<Type, int>(35)
        {
            {typeof(MessageData.SkillRef), 14},
            {typeof(MessageData.SkillModificatorRef), 14},
            {typeof(MessageData.ClearanceData), 15},
            {typeof(MessageData.InitializeRemoteData), 15},
            {typeof(MessageData.HeroLaunchData), 15},
            {typeof(MessageData.HeroNormalLaunchData), 15},
            {typeof(MessageData.HeroEffectLaunchData), 15},
            {typeof(MessageData.HeroParabolicLaunchData), 15},
            {typeof(MessageData.StateData), 15},
            {typeof(MessageData.SkillData), 15},
            {typeof(MessageData.GoalData), 15},
            {typeof(MessageData.ModifierData), 15},
            {typeof(MessageData.HeroReceptionData), 15},
            {typeof(MessageData.ServeData), 15},
            {typeof(MessageData.BaseRef), 14},
            {typeof(MessageData.Data), 15},
            {typeof(MessageData.FrostStateData), 16},
            {typeof(MessageData.GoalData.AfterGoalAction), 17},
            {typeof(MessageData.HeroLaunchData.LaunchType), 18},
            {typeof(MessageData.ModifierData.BallState), 19},
            {typeof(MessageData.ModifierData.DestroyType), 20},
            {typeof(MessageData.ProfileData), 21},
            {typeof(MessageData.SkillData.DestroyType), 22},
            {typeof(MessageData.SkillData.EventType), 23},
            {typeof(MessageData.SkillData.SkillType), 24},
            {typeof(MessageData.SkillModificatorRef.ModifierType), 25},
            {typeof(MessageData.SkillsNatureStackState), 26},
            {typeof(MessageData.SkinData), 27},
            {typeof(MessageData.StateData.StateEvent), 28},
            {typeof(MessageData.StateData.Type), 29},
            {typeof(MessageData.SynchronizeData), 30},
            {typeof(MessageData.TalentManager), 31},
            {typeof(MessageData.TalentManager.BuildType), 32},
            {typeof(MessageData.Vector2), 33},
            {typeof(MessageData.Vector3), 34}
        };
    }

    /// <summary>
    /// Writes a Vector2 as two fixed 4-byte floats. Each field header is one byte here, so a
    /// Vector2 always encodes as 2 × (1 + 4) = 10 bytes, even when x and y are zero.
    /// </summary>
    private static void Write(MessageData.Vector2 a, ProtoWriter b)
    {
        // This writer knows only x and y, so a derived instance is rejected rather than written
        // without its extra data.
        if (a.GetType() != typeof(MessageData.Vector2))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.Vector2), a.GetType());
        }

        var x = a.x;
        // Fixed32 keeps each float at exactly 4 bytes with its bits unchanged. Field numbers 1 and
        // 2 must match the cases in Read.
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, b);
        ProtoWriter.WriteSingle(x, b);
        var y = a.y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, b);
        ProtoWriter.WriteSingle(y, b);
    }

    /// <summary>
    /// a is the instance to fill and may be null. The result is never null: a message with no
    /// fields still yields a new Vector2 with x and y left at 0.
    /// </summary>
    private static MessageData.Vector2 Read(MessageData.Vector2 a, ProtoReader b)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of this message, which ends the loop. If a field
        // number repeats, the last value read wins.
        while ((fieldNumber = b.ReadFieldHeader()) > 0)
        {
            Single num;
            switch (fieldNumber)
            {
                case 1:
                    // The instance is created on the first field of any kind, and NoteObject
                    // registers it with the reader as soon as it exists, before any value is
                    // assigned.
                    if (a == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    num = b.ReadSingle();
                    a.x = num;
                    break;
                case 2:
                    if (a == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    num = b.ReadSingle();
                    a.y = num;
                    break;
                // Unknown field numbers are skipped, so a sender with extra fields can still be
                // read. SkipField must consume the payload, or the next header read would start
                // mid-field.
                default:
                    if (a == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    b.SkipField();
                    break;
            }
        }

        // Covers an empty message, or a null a when the loop never ran.
        if (a == null)
        {
            MessageData.Vector2 vector = new MessageData.Vector2();
            ProtoReader.NoteObject(vector, b);
            a = vector;
        }

        return a;
    }

    /// <summary>
    /// Same layout as the Vector2 writer with z added as field 3, giving 3 × (1 + 4) = 15 bytes per
    /// Vector3.
    /// </summary>
    private static void Write(MessageData.Vector3 a, ProtoWriter b)
    {
        if (a.GetType() != typeof(MessageData.Vector3))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.Vector3), a.GetType());
        }

        var x = a.x;
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, b);
        ProtoWriter.WriteSingle(x, b);
        var y = a.y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, b);
        ProtoWriter.WriteSingle(y, b);
        var z = a.z;
        ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, b);
        ProtoWriter.WriteSingle(z, b);
    }

    /// <summary>
    /// Same rules as the Vector2 reader: created on first use, unknown fields skipped, and never
    /// returns null. Missing axes stay 0.
    /// </summary>
    private static MessageData.Vector3 Read(MessageData.Vector3 a, ProtoReader b)
    {
        int fieldNumber;
        while ((fieldNumber = b.ReadFieldHeader()) > 0)
        {
            Single num;
            switch (fieldNumber)
            {
                case 1:
                    if (a == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    num = b.ReadSingle();
                    a.x = num;
                    break;
                case 2:
                    if (a == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    num = b.ReadSingle();
                    a.y = num;
                    break;
                case 3:
                    if (a == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    num = b.ReadSingle();
                    a.z = num;
                    break;
                default:
                    if (a == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, b);
                        a = vector;
                    }

                    b.SkipField();
                    break;
            }
        }

        if (a == null)
        {
            MessageData.Vector3 vector = new MessageData.Vector3();
            ProtoReader.NoteObject(vector, b);
            a = vector;
        }

        return a;
    }

    /// <summary>
    /// -1 tells the TypeModel that this model does not handle the type. Derived types not listed
    /// get -1 even when their base type is listed.
    /// </summary>
    protected override int GetKeyImpl(Type a)
    {
        int value;
        if (knownTypes.TryGetValue(a, out value))
        {
            return value;
        }

        return -1;
    }

    /// <summary>
    /// a is a key from knownTypes, and b must be an instance of the matching type, or the cast
    /// throws. An unmatched key writes nothing and raises no error.
    /// </summary>
    protected override void Serialize(int a, object b, ProtoWriter c)
    {
        switch (a)
        {
            case 0:
                Write((MessageData.SkillRef) b, c);
                break;
            case 1:
                Write((MessageData.SkillModificatorRef) b, c);
                break;
            case 2:
                Write((MessageData.ClearanceData) b, c);
                break;
            case 3:
                Write((MessageData.InitializeRemoteData) b, c);
                break;
            case 4:
                Write((MessageData.HeroLaunchData) b, c);
                break;
            case 5:
                Write((MessageData.HeroNormalLaunchData) b, c);
                break;
            case 6:
                Write((MessageData.HeroEffectLaunchData) b, c);
                break;
            case 7:
                Write((MessageData.HeroParabolicLaunchData) b, c);
                break;
            case 8:
                Write((MessageData.StateData) b, c);
                break;
            case 9:
                Write((MessageData.SkillData) b, c);
                break;
            case 10:
                Write((MessageData.GoalData) b, c);
                break;
            case 11:
                Write((MessageData.ModifierData) b, c);
                break;
            case 12:
                Write((MessageData.HeroReceptionData) b, c);
                break;
            case 13:
                Write((MessageData.ServeData) b, c);
                break;
            case 14:
                Write((MessageData.BaseRef) b, c);
                break;
            case 15:
                Write((MessageData.Data) b, c);
                break;
            case 16:
                Write((MessageData.FrostStateData) b, c);
                break;
            case 17:
                Write((MessageData.GoalData.AfterGoalAction) b, c);
                break;
            case 18:
                Write((MessageData.HeroLaunchData.LaunchType) b, c);
                break;
            case 19:
                Write((MessageData.ModifierData.BallState) b, c);
                break;
            case 20:
                Write((MessageData.ModifierData.DestroyType) b, c);
                break;
            case 21:
                Write((MessageData.ProfileData) b, c);
                break;
            case 22:
                Write((MessageData.SkillData.DestroyType) b, c);
                break;
            case 23:
                Write((MessageData.SkillData.EventType) b, c);
                break;
            case 24:
                Write((MessageData.SkillData.SkillType) b, c);
                break;
            case 25:
                Write((MessageData.SkillModificatorRef.ModifierType) b, c);
                break;
            case 26:
                Write((MessageData.SkillsNatureStackState) b, c);
                break;
            case 27:
                Write((MessageData.SkinData) b, c);
                break;
            case 28:
                Write((MessageData.StateData.StateEvent) b, c);
                break;
            case 29:
                Write((MessageData.StateData.Type) b, c);
                break;
            case 30:
                Write((MessageData.SynchronizeData) b, c);
                break;
            case 31:
                Write((MessageData.TalentManager) b, c);
                break;
            case 32:
                Write((MessageData.TalentManager.BuildType) b, c);
                break;
            case 33:
                Write((MessageData.Vector2) b, c);
                break;
            case 34:
                Write((MessageData.Vector3) b, c);
                break;
        }
    }

    /// <summary>
    /// Reference types are cast directly, because a null b simply means there is no existing
    /// instance. Enum keys go through the _NN helpers, because unboxing null to an enum would
    /// throw.
    /// </summary>
    protected override object Deserialize(int a, object b, ProtoReader c)
    {
        switch (a)
        {
            case 0:
                return Read((MessageData.SkillRef) b, c);
            case 1:
                return Read((MessageData.SkillModificatorRef) b, c);
            case 2:
                return Read((MessageData.ClearanceData) b, c);
            case 3:
                return Read((MessageData.InitializeRemoteData) b, c);
            case 4:
                return Read((MessageData.HeroLaunchData) b, c);
            case 5:
                return Read((MessageData.HeroNormalLaunchData) b, c);
            case 6:
                return Read((MessageData.HeroEffectLaunchData) b, c);
            case 7:
                return Read((MessageData.HeroParabolicLaunchData) b, c);
            case 8:
                return Read((MessageData.StateData) b, c);
            case 9:
                return Read((MessageData.SkillData) b, c);
            case 10:
                return Read((MessageData.GoalData) b, c);
            case 11:
                return Read((MessageData.ModifierData) b, c);
            case 12:
                return Read((MessageData.HeroReceptionData) b, c);
            case 13:
                return Read((MessageData.ServeData) b, c);
            case 14:
                return Read((MessageData.BaseRef) b, c);
            case 15:
                return Read((MessageData.Data) b, c);
            case 16:
                return Read((MessageData.FrostStateData) b, c);
            case 17:
                return _17(b, c);
            case 18:
                return _18(b, c);
            case 19:
                return _19(b, c);
            case 20:
                return _20(b, c);
            case 21:
                return Read((MessageData.ProfileData) b, c);
            case 22:
                return _22(b, c);
            case 23:
                return _23(b, c);
            case 24:
                return _24(b, c);
            case 25:
                return _25(b, c);
            case 26:
                return Read((MessageData.SkillsNatureStackState) b, c);
            case 27:
                return Read((MessageData.SkinData) b, c);
            case 28:
                return _28(b, c);
            case 29:
                return _29(b, c);
            case 30:
                return Read((MessageData.SynchronizeData) b, c);
            case 31:
                return Read((MessageData.TalentManager) b, c);
            case 32:
                return _32(b, c);
            case 33:
                return Read((MessageData.Vector2) b, c);
            case 34:
                return Read((MessageData.Vector3) b, c);
            // An unmatched key yields null instead of throwing.
            default:
                return null;
        }
    }

    /// <summary>
    /// A null a means there is no existing value, so the enum's default (zero) value is passed
    /// instead of unboxing null. The same rule holds for every _NN helper below.
    /// </summary>
    internal static object _17(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.GoalData.AfterGoalAction) a, b);
        }

        return Read(default(MessageData.GoalData.AfterGoalAction), b);
    }

    internal static object _18(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.HeroLaunchData.LaunchType) a, b);
        }

        return Read(default(MessageData.HeroLaunchData.LaunchType), b);
    }

    internal static object _19(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.ModifierData.BallState) a, b);
        }

        return Read(default(MessageData.ModifierData.BallState), b);
    }

    internal static object _20(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.ModifierData.DestroyType) a, b);
        }

        return Read(default(MessageData.ModifierData.DestroyType), b);
    }

    internal static object _22(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.SkillData.DestroyType) a, b);
        }

        return Read(default(MessageData.SkillData.DestroyType), b);
    }

    internal static object _23(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.SkillData.EventType) a, b);
        }

        return Read(default(MessageData.SkillData.EventType), b);
    }

    internal static object _24(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.SkillData.SkillType) a, b);
        }

        return Read(default(MessageData.SkillData.SkillType), b);
    }

    internal static object _25(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.SkillModificatorRef.ModifierType) a, b);
        }

        return Read(default(MessageData.SkillModificatorRef.ModifierType), b);
    }

    internal static object _28(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.StateData.StateEvent) a, b);
        }

        return Read(default(MessageData.StateData.StateEvent), b);
    }

    internal static object _29(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.StateData.Type) a, b);
        }

        return Read(default(MessageData.StateData.Type), b);
    }

    internal static object _32(object a, ProtoReader b)
    {
        if (a != null)
        {
            return Read((MessageData.TalentManager.BuildType) a, b);
        }

        return Read(default(MessageData.TalentManager.BuildType), b);
    }
}
}

/*
 * Provides a protobuf-net TypeModel for the MessageData types: GetKeyImpl turns a runtime type
 * into an integer key through the knownTypes table, and Serialize and Deserialize switch on that
 * key to call the matching static Write or Read overload. The static constructor fills knownTypes
 * before any instance or static member is used, and nothing here modifies the table afterwards.
 * Several types share a key with another type, so the key found for them sends them into that
 * other type's Write and Read. Vector2 and Vector3 are encoded inline as fixed 32-bit floats. The
 * _NN helpers adapt a boxed object, which may be null, to the enum Read overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
    /// <summary>
    /// Runs once, before the first use of the class, so knownTypes is filled before the runtime can
    /// call GetKeyImpl.
    /// </summary>
    static MessageDataSerializer()
    {
        // The capacity of 35 equals the number of entries, so the dictionary never has to grow.
        // Keys are not unique: SkillRef and SkillModificatorRef share 14 with BaseRef, and twelve
        // types from ClearanceData to ServeData share 15 with Data. Keys 16 through 34 each belong
        // to one type. Lookup is by exact Type, so a class derived from a listed type gets no key
        // unless it is listed itself.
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
    /// Both fields are always written, even when they are zero, so the encoded size is fixed. Each
    /// header with field number 1 or 2 and wire type Fixed32 fits in one byte, for example (1
    /// &lt;&lt; 3) | 5 = 13. Each float takes 4 bytes, so a Vector2 takes 2 + 8 = 10 bytes.
    /// </summary>
    private static void Write(MessageData.Vector2 value, ProtoWriter dest)
    {
        // GetType gives the exact runtime type, so an instance of a class derived from Vector2
        // makes ThrowUnexpectedSubtype throw. A null value throws a NullReferenceException here,
        // before anything is written.
        if (value.GetType() != typeof(MessageData.Vector2))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.Vector2), value.GetType());
        }

        var x = value.x;
        // Field numbers 1 and 2 must match the case labels in Read. If only one side changes, Read
        // sends that field to the default branch and skips it.
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(x, dest);
        var y = value.y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(y, dest);
    }

    /// <summary>
    /// value is the instance to fill and may be null. The result is never null: a message with no
    /// fields still yields a new Vector2 with x and y left at 0.
    /// </summary>
    private static MessageData.Vector2 Read(MessageData.Vector2 value, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. Each
        // positive value it returns is the number of the next field.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            Single num;
            switch (fieldNumber)
            {
                case 1:
                    // Creation waits until the first field arrives, so an instance passed in is
                    // filled in place. Fields missing from the stream keep their earlier values:
                    // an existing (1, 2) read against a stream holding only field 2 = 5 becomes
                    // (1, 5).
                    if (value == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        // Registers the newly created instance with the reader, as protobuf-net
                        // expects for each object that a Read method constructs.
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    // If field 1 appears more than once, each later value overwrites the earlier
                    // one, so the last value wins.
                    num = source.ReadSingle();
                    value.x = num;
                    break;
                case 2:
                    if (value == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    num = source.ReadSingle();
                    value.y = num;
                    break;
                // An unknown field number still causes an instance to be created. SkipField then
                // consumes that field's payload according to its wire type, so the next header is
                // read from the right position.
                default:
                    if (value == null)
                    {
                        MessageData.Vector2 vector = new MessageData.Vector2();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    source.SkipField();
                    break;
            }
        }

        // Covers an empty message, or a null value when the loop never ran.
        if (value == null)
        {
            MessageData.Vector2 vector = new MessageData.Vector2();
            ProtoReader.NoteObject(vector, source);
            value = vector;
        }

        return value;
    }

    /// <summary>
    /// Follows the same exact-type rule as the Vector2 Write. Three one-byte headers and three
    /// 4-byte floats give a fixed 15 bytes.
    /// </summary>
    private static void Write(MessageData.Vector3 value, ProtoWriter dest)
    {
        if (value.GetType() != typeof(MessageData.Vector3))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.Vector3), value.GetType());
        }

        var x = value.x;
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(x, dest);
        var y = value.y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(y, dest);
        var z = value.z;
        // Field 3 carries z. It must stay in step with case 3 in the Vector3 Read.
        ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(z, dest);
    }

    /// <summary>
    /// Works like the Vector2 Read, with one more case for field 3. value may be null, and the
    /// result is never null. A supplied instance is filled in place, and any component absent from
    /// the stream keeps its old value.
    /// </summary>
    private static MessageData.Vector3 Read(MessageData.Vector3 value, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            Single num;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    num = source.ReadSingle();
                    value.x = num;
                    break;
                case 2:
                    if (value == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    num = source.ReadSingle();
                    value.y = num;
                    break;
                // Assigns z. A repeated field 3 overwrites the earlier value, just as cases 1 and
                // 2 do.
                case 3:
                    if (value == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    num = source.ReadSingle();
                    value.z = num;
                    break;
                // Unknown fields are skipped rather than rejected. This lets a stream that carries
                // extra fields still be read.
                default:
                    if (value == null)
                    {
                        MessageData.Vector3 vector = new MessageData.Vector3();
                        ProtoReader.NoteObject(vector, source);
                        value = vector;
                    }

                    source.SkipField();
                    break;
            }
        }

        // When the message is empty and no instance was passed in, the result is a new vector
        // whose three components are all 0.
        if (value == null)
        {
            MessageData.Vector3 vector = new MessageData.Vector3();
            ProtoReader.NoteObject(vector, source);
            value = vector;
        }

        return value;
    }

    /// <summary>
    /// Looks up the exact type. For example, typeof(MessageData.HeroLaunchData) gives 15 and
    /// typeof(MessageData.Vector3) gives 34. Any type not in knownTypes gives -1, which tells the
    /// protobuf-net runtime that this model has no serializer for it.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        int value;
        if (knownTypes.TryGetValue(type, out value))
        {
            return value;
        }

        return -1;
    }

    /// <summary>
    /// key is a key from knownTypes, and value must be an instance of the matching type, or the cast
    /// throws. An unmatched key writes nothing and raises no error.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // Each case casts value to one exact type before calling the matching Write overload.
        // Types that share key 14 or 15 in knownTypes therefore arrive here as BaseRef or Data. A
        // value that is not an instance of that type makes the cast throw an InvalidCastException.
        switch (key)
        {
            case 0:
                Write((MessageData.SkillRef) value, dest);
                break;
            case 1:
                Write((MessageData.SkillModificatorRef) value, dest);
                break;
            case 2:
                Write((MessageData.ClearanceData) value, dest);
                break;
            case 3:
                Write((MessageData.InitializeRemoteData) value, dest);
                break;
            case 4:
                Write((MessageData.HeroLaunchData) value, dest);
                break;
            case 5:
                Write((MessageData.HeroNormalLaunchData) value, dest);
                break;
            case 6:
                Write((MessageData.HeroEffectLaunchData) value, dest);
                break;
            case 7:
                Write((MessageData.HeroParabolicLaunchData) value, dest);
                break;
            case 8:
                Write((MessageData.StateData) value, dest);
                break;
            case 9:
                Write((MessageData.SkillData) value, dest);
                break;
            case 10:
                Write((MessageData.GoalData) value, dest);
                break;
            case 11:
                Write((MessageData.ModifierData) value, dest);
                break;
            case 12:
                Write((MessageData.HeroReceptionData) value, dest);
                break;
            case 13:
                Write((MessageData.ServeData) value, dest);
                break;
            case 14:
                // Reached for BaseRef, SkillRef and SkillModificatorRef, because all three map to
                // 14.
                Write((MessageData.BaseRef) value, dest);
                break;
            case 15:
                // Reached for Data and for the twelve types that knownTypes also maps to 15.
                Write((MessageData.Data) value, dest);
                break;
            case 16:
                Write((MessageData.FrostStateData) value, dest);
                break;
            case 17:
                Write((MessageData.GoalData.AfterGoalAction) value, dest);
                break;
            case 18:
                Write((MessageData.HeroLaunchData.LaunchType) value, dest);
                break;
            case 19:
                Write((MessageData.ModifierData.BallState) value, dest);
                break;
            case 20:
                Write((MessageData.ModifierData.DestroyType) value, dest);
                break;
            case 21:
                Write((MessageData.ProfileData) value, dest);
                break;
            case 22:
                Write((MessageData.SkillData.DestroyType) value, dest);
                break;
            case 23:
                Write((MessageData.SkillData.EventType) value, dest);
                break;
            case 24:
                Write((MessageData.SkillData.SkillType) value, dest);
                break;
            case 25:
                Write((MessageData.SkillModificatorRef.ModifierType) value, dest);
                break;
            case 26:
                Write((MessageData.SkillsNatureStackState) value, dest);
                break;
            case 27:
                Write((MessageData.SkinData) value, dest);
                break;
            case 28:
                Write((MessageData.StateData.StateEvent) value, dest);
                break;
            case 29:
                Write((MessageData.StateData.Type) value, dest);
                break;
            case 30:
                Write((MessageData.SynchronizeData) value, dest);
                break;
            case 31:
                Write((MessageData.TalentManager) value, dest);
                break;
            case 32:
                Write((MessageData.TalentManager.BuildType) value, dest);
                break;
            case 33:
                Write((MessageData.Vector2) value, dest);
                break;
            case 34:
                Write((MessageData.Vector3) value, dest);
                break;
        }
    }

    /// <summary>
    /// Reference types are cast directly, because a null value simply means there is no existing
    /// instance. Enum keys go through the _NN helpers, because unboxing null to an enum would
    /// throw.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // The returned object is the deserialized value, and the caller uses it in place of the
        // one passed in. Keys 17 to 20, 22 to 25, 28, 29 and 32 are enum types, and they are
        // routed through the _NN helpers.
        switch (key)
        {
            case 0:
                return Read((MessageData.SkillRef) value, source);
            case 1:
                return Read((MessageData.SkillModificatorRef) value, source);
            case 2:
                return Read((MessageData.ClearanceData) value, source);
            case 3:
                return Read((MessageData.InitializeRemoteData) value, source);
            case 4:
                return Read((MessageData.HeroLaunchData) value, source);
            case 5:
                return Read((MessageData.HeroNormalLaunchData) value, source);
            case 6:
                return Read((MessageData.HeroEffectLaunchData) value, source);
            case 7:
                return Read((MessageData.HeroParabolicLaunchData) value, source);
            case 8:
                return Read((MessageData.StateData) value, source);
            case 9:
                return Read((MessageData.SkillData) value, source);
            case 10:
                return Read((MessageData.GoalData) value, source);
            case 11:
                return Read((MessageData.ModifierData) value, source);
            case 12:
                return Read((MessageData.HeroReceptionData) value, source);
            case 13:
                return Read((MessageData.ServeData) value, source);
            case 14:
                return Read((MessageData.BaseRef) value, source);
            case 15:
                return Read((MessageData.Data) value, source);
            case 16:
                return Read((MessageData.FrostStateData) value, source);
            case 17:
                return _17(value, source);
            case 18:
                return _18(value, source);
            case 19:
                return _19(value, source);
            case 20:
                return _20(value, source);
            case 21:
                return Read((MessageData.ProfileData) value, source);
            case 22:
                return _22(value, source);
            case 23:
                return _23(value, source);
            case 24:
                return _24(value, source);
            case 25:
                return _25(value, source);
            case 26:
                return Read((MessageData.SkillsNatureStackState) value, source);
            case 27:
                return Read((MessageData.SkinData) value, source);
            case 28:
                return _28(value, source);
            case 29:
                return _29(value, source);
            case 30:
                return Read((MessageData.SynchronizeData) value, source);
            case 31:
                return Read((MessageData.TalentManager) value, source);
            case 32:
                return _32(value, source);
            case 33:
                return Read((MessageData.Vector2) value, source);
            case 34:
                return Read((MessageData.Vector3) value, source);
            // An unmatched key returns null instead of throwing, which mirrors the way Serialize
            // silently ignores an unmatched key.
            default:
                return null;
        }
    }

    /// <summary>
    /// A null value means there is no existing value, so the enum's default (zero) value is passed
    /// instead of unboxing null. The same rule holds for every _NN helper below.
    /// </summary>
    internal static object _17(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.GoalData.AfterGoalAction) value, source);
        }

        // default of an enum is the value 0, even if the enum has no named member with that value.
        return Read(default(MessageData.GoalData.AfterGoalAction), source);
    }

    /// <summary>
    /// Handles key 18, MessageData.HeroLaunchData.LaunchType. The enum result is boxed back to
    /// object for Deserialize.
    /// </summary>
    internal static object _18(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.HeroLaunchData.LaunchType) value, source);
        }

        return Read(default(MessageData.HeroLaunchData.LaunchType), source);
    }

    /// <summary>
    /// Handles key 19, MessageData.ModifierData.BallState.
    /// </summary>
    internal static object _19(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.ModifierData.BallState) value, source);
        }

        return Read(default(MessageData.ModifierData.BallState), source);
    }

    /// <summary>
    /// Handles key 20, MessageData.ModifierData.DestroyType. This is a different type from
    /// SkillData.DestroyType, which uses key 22.
    /// </summary>
    internal static object _20(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.ModifierData.DestroyType) value, source);
        }

        return Read(default(MessageData.ModifierData.DestroyType), source);
    }

    /// <summary>
    /// Handles key 22, MessageData.SkillData.DestroyType.
    /// </summary>
    internal static object _22(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.SkillData.DestroyType) value, source);
        }

        return Read(default(MessageData.SkillData.DestroyType), source);
    }

    /// <summary>
    /// Handles key 23, MessageData.SkillData.EventType.
    /// </summary>
    internal static object _23(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.SkillData.EventType) value, source);
        }

        return Read(default(MessageData.SkillData.EventType), source);
    }

    /// <summary>
    /// Handles key 24, MessageData.SkillData.SkillType.
    /// </summary>
    internal static object _24(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.SkillData.SkillType) value, source);
        }

        return Read(default(MessageData.SkillData.SkillType), source);
    }

    /// <summary>
    /// Handles key 25, MessageData.SkillModificatorRef.ModifierType.
    /// </summary>
    internal static object _25(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.SkillModificatorRef.ModifierType) value, source);
        }

        return Read(default(MessageData.SkillModificatorRef.ModifierType), source);
    }

    /// <summary>
    /// Handles key 28, MessageData.StateData.StateEvent.
    /// </summary>
    internal static object _28(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.StateData.StateEvent) value, source);
        }

        return Read(default(MessageData.StateData.StateEvent), source);
    }

    /// <summary>
    /// Handles key 29, MessageData.StateData.Type.
    /// </summary>
    internal static object _29(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.StateData.Type) value, source);
        }

        return Read(default(MessageData.StateData.Type), source);
    }

    /// <summary>
    /// Handles key 32, MessageData.TalentManager.BuildType, the last enum key in knownTypes.
    /// </summary>
    internal static object _32(object value, ProtoReader source)
    {
        if (value != null)
        {
            return Read((MessageData.TalentManager.BuildType) value, source);
        }

        return Read(default(MessageData.TalentManager.BuildType), source);
    }
}
}

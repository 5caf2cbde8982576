/*
 * Serializes a MessageData.SkillData object into a protobuf stream through protobuf-net's
 * ProtoWriter, emitting fields 1 to 40 in ascending order. Enum fields go through explicit switch
 * tables that accept only listed values. Int and bool fields are written on every call, even when
 * zero or false. Nested messages are written only when non-null, each wrapped in a
 * StartSubItem/EndSubItem pair and handed to another Write overload of this partial class.
 * Repeated fields emit one header per element, and every WriteFieldHeader call is followed by
 * exactly one value write or sub-item.
 */
using MessageData;
using scg = global::System.Collections.Generic;
namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : global::ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Calls obj.GetType() before anything else, so a null obj fails with a NullReferenceException
  /// before any bytes are written for it.
  /// </summary>
  private static void Write(MessageData.SkillData obj, global::ProtoBuf.ProtoWriter dest) {
    // Requires the exact runtime type SkillData: an instance of a derived class is rejected here
    // instead of being written with only the base fields.
    if (obj.GetType() != typeof(MessageData.SkillData)) {
      global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SkillData), obj.GetType());
    }
    // The header for field 1 is written before the enum is checked, so if the value is rejected
    // below, the header is already in dest when the exception is thrown.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    MessageData.SkillData.SkillType val1 = obj.skillType;
    // Each accepted SkillType value is written as the same int. Any value not listed, such as 11
    // or 15, reaches default and throws. Because -1 goes out as a negative Int32 varint, the
    // protobuf encoding sign-extends it and it takes ten bytes.
    switch((int)val1) {
      case -1:
        global::ProtoBuf.ProtoWriter.WriteInt32(-1, dest);
        break;
      case 0:
        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
        break;
      case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
      case 2:
        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
        break;
      case 3:
        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
        break;
      case 4:
        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
        break;
      case 5:
        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
        break;
      case 6:
        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
        break;
      case 7:
        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
        break;
      case 8:
        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
        break;
      case 9:
        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
        break;
      case 10:
        global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
        break;
      // 20 is the only value accepted above 10, so values 11 through 19 throw for SkillType.
      case 20:
        global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val1);
        break;
    }
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
    MessageData.SkillData.EventType val2 = obj.eventType;
    // EventType accepts 1 through 19 only. A value of 0 has no case, so it reaches default and
    // throws after the field 2 header is written.
    switch((int)val2) {
      case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
      case 2:
        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
        break;
      case 3:
        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
        break;
      case 4:
        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
        break;
      case 5:
        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
        break;
      case 6:
        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
        break;
      case 7:
        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
        break;
      case 8:
        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
        break;
      case 9:
        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
        break;
      case 10:
        global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
        break;
      case 11:
        global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
        break;
      case 12:
        global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
        break;
      case 13:
        global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
        break;
      case 14:
        global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
        break;
      case 15:
        global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
        break;
      case 16:
        global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
        break;
      case 17:
        global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
        break;
      case 18:
        global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
        break;
      case 19:
        global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val2);
        break;
    }
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
    MessageData.SkillData.DestroyType val3 = obj.destroyType;
    // DestroyType accepts only 0 and 1. Every other value throws through ThrowEnumException.
    switch((int)val3) {
      case 0:
        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
        break;
      case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val3);
        break;
    }
    // Plain ints are written without a default-value check, so an index of 0 still costs one
    // header byte plus one value byte in the output.
    int val4 = obj.index;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
    int val5 = obj.characterNumber;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
    int val6 = obj.playerOwner;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
    int val7 = obj.teamOwner;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val7, dest);
    int val8 = obj.playerAffected;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val8, dest);
    int val9 = obj.teamAffected;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val9, dest);
    // Booleans go out as varints holding 0 or 1. Like the ints, they are always present in the
    // output.
    bool val10 = obj.channeling;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val10, dest);
    bool val11 = obj.customActivated;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val11, dest);
    bool val12 = obj.customTalent;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val12, dest);
    MessageData.StateData val13 = obj.fromState;
    // A null fromState writes no header at all, so a reader sees field 13 as absent rather than as
    // an empty message.
    if (val13 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
      // StartSubItem and EndSubItem bracket the nested message so that ProtoWriter can emit its
      // length prefix. Each token has to be closed by its own EndSubItem before the next field
      // header is written.
      global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(val13, dest);
      // The cast picks the Write overload that takes MessageData.Data, rather than one specific to
      // StateData.
      Write((MessageData.Data)val13, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
    }
    // Field 14 comes after the optional field 13, so its position in the stream does not depend on
    // whether fromState was null.
    int val14 = obj.targetID;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val14, dest);
    bool val15 = obj.isBlocking;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val15, dest);
    bool val16 = obj.isDashing;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val16, dest);
    bool val17 = obj.isUnstoppable;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val17, dest);
    bool val18 = obj.isStun;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val18, dest);
    bool val19 = obj.isBallPierce;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val19, dest);
    MessageData.Vector3 val20 = obj.sourcePosition;
    if (val20 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(val20, dest);
      // Vector3 has its own Write overload, so no cast is needed here, unlike the Data-derived
      // fields.
      Write(val20, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
    }
    MessageData.Vector3 val21 = obj.targetPosition;
    if (val21 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(val21, dest);
      Write(val21, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
    }
    MessageData.Vector3 val22 = obj.sourceVelocity;
    if (val22 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(val22, dest);
      Write(val22, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
    }
    MessageData.Vector3 val23 = obj.singleVector3;
    if (val23 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoWriter.StartSubItem(val23, dest);
      Write(val23, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
    }
    MessageData.HeroNormalLaunchData val24 = obj.normalLaunchData;
    if (val24 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoWriter.StartSubItem(val24, dest);
      // The three launch-data fields, 24 to 26, are each cast to MessageData.Data in the same way
      // as fromState. Each one is skipped independently when null.
      Write((MessageData.Data)val24, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
    }
    MessageData.HeroParabolicLaunchData val25 = obj.parabolicLaunchData;
    if (val25 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(val25, dest);
      Write((MessageData.Data)val25, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
    }
    MessageData.HeroEffectLaunchData val26 = obj.effectLaunchData;
    if (val26 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token8 = global::ProtoBuf.ProtoWriter.StartSubItem(val26, dest);
      Write((MessageData.Data)val26, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token8, dest);
    }
    scg::List<int> val27 = obj.groupIndex;
    if (val27 != null) {
      // Repeated ints are written unpacked, with one field-27 header per element. A list {3, 5}
      // gives header, 3, header, 5. An empty list writes nothing, which on the wire looks the same
      // as a null list.
      foreach (int val28 in val27) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val28, dest);
      }
    }
    scg::List<MessageData.Vector3> val29 = obj.groupPositions;
    if (val29 != null) {
      // Each position in the list gets its own header and its own length-prefixed sub-item, so a
      // list of n vectors produces n separate field-28 entries.
      foreach (MessageData.Vector3 val30 in val29) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoWriter.StartSubItem(val30, dest);
        Write(val30, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
      }
    }
    // Field 29 follows the same per-element pattern as field 28, with its own token for each
    // element.
    scg::List<MessageData.Vector3> val31 = obj.groupTargetsPositions;
    if (val31 != null) {
      foreach (MessageData.Vector3 val32 in val31) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoWriter.StartSubItem(val32, dest);
        Write(val32, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
      }
    }
    // Field 30 follows the same per-element pattern as fields 28 and 29.
    scg::List<MessageData.Vector3> val33 = obj.groupTargetsDirections;
    if (val33 != null) {
      foreach (MessageData.Vector3 val34 in val33) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoWriter.StartSubItem(val34, dest);
        Write(val34, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token11, dest);
      }
    }
    // Fields 31 and 32 repeat the unpacked int pattern of field 27.
    scg::List<int> val35 = obj.groupTargetPlayerNumber;
    if (val35 != null) {
      foreach (int val36 in val35) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val36, dest);
      }
    }
    scg::List<int> val37 = obj.groupIdBalls;
    if (val37 != null) {
      foreach (int val38 in val37) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val38, dest);
      }
    }
    scg::List<float> val39 = obj.groupFloats;
    if (val39 != null) {
      // Floats use wire type Fixed32, so each element costs its header plus exactly four bytes. A
      // list of three floats is three headers and twelve value bytes.
      foreach (float val40 in val39) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(val40, dest);
      }
    }
    scg::List<MessageData.SkillModificatorRef> val41 = obj.modifiers;
    if (val41 != null) {
      foreach (MessageData.SkillModificatorRef val42 in val41) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token12 = global::ProtoBuf.ProtoWriter.StartSubItem(val42, dest);
        // Each modifier is cast to MessageData.BaseRef, so it is serialized by the BaseRef
        // overload inside its own sub-item.
        Write((MessageData.BaseRef)val42, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token12, dest);
      }
    }
    MessageData.ModifierData val43 = obj.modifierData;
    // modifierData is optional like the other nested messages. It is cast to MessageData.Data for
    // the shared overload.
    if (val43 != null) {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoWriter.StartSubItem(val43, dest);
      Write((MessageData.Data)val43, dest);
      global::ProtoBuf.ProtoWriter.EndSubItem(token13, dest);
    }
    // The trailing scalars, fields 36 to 40, are written after all repeated fields and, like the
    // earlier scalars, are always present.
    int val44 = obj.idBall;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val44, dest);
    int val45 = obj.numLaunchs;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(val45, dest);
    bool val46 = obj.isLastBallToLaunch;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val46, dest);
    bool val47 = obj.needCreateBall;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val47, dest);
    bool val48 = obj.appliedStopSkill;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteBoolean(val48, dest);
  }
}
}

/*
 * Decodes and encodes protobuf messages by hand for a modifier record, a hero reception record and
 * a serve record, reading field headers from a ProtoReader and writing them to a ProtoWriter. Each
 * Read loops over field headers until the reader reports none left and switches on the field
 * number. It creates the target object the first time any field arrives, registers it with the
 * reader, and skips unknown numbers. Nested Vector3 values and nested records are handled as
 * length-delimited sub-items bracketed by StartSubItem and EndSubItem tokens. Each Write shown
 * emits fields in ascending number order, and the Write and Read for one type must agree on field
 * numbers and wire types for data to round-trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel {
  /// <summary>
  /// Fills obj, or a new ModifierData when obj is null, from the fields of the current message.
  /// Passing an existing instance merges into it, so members whose fields are absent from the
  /// stream keep their prior values. Scalars overwrite, enums are checked against explicit case
  /// lists, and sub-messages are read into the current member values.
  /// </summary>
  private static MessageData.ModifierData Read(MessageData.ModifierData obj, ProtoReader source) {
    // Declared before the loop so each enum switch can assign its result and store it on obj after
    // the switch ends.
    MessageData.ModifierData.DestroyType dest;
    MessageData.SkillData.SkillType dest1;
    MessageData.ModifierData.BallState dest2;
    int fieldNumber;
    // ReadFieldHeader returns 0 at the end of the message or of the current sub-item, which ends
    // the loop. A stream with no fields still yields an object through the block after the loop.
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
      switch (fieldNumber) {
      case 1:
       // The object is created only when a field arrives, and NoteObject runs right after creation
       // so the reader knows the instance before any nested reads. Every case repeats this block,
       // so whichever field comes first does the creation.
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // A repeated field 1 overwrites the earlier value, so the last occurrence in the stream
       // wins; the same holds for every scalar case below.
       int int32 = source.ReadInt32();
       obj.playerOwner = int32;
       break;
      case 2:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.teamOwner = int32;
       break;
      case 3:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.index = int32;
       break;
      case 4:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.idBall = int32;
       break;
      case 5:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       bool boolean = source.ReadBoolean();
       obj.isNextToLastBall = boolean;
       break;
      case 6:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.needConvertReal = boolean;
       break;
      case 7:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.confirmDestroy = boolean;
       break;
      case 8:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // DestroyType is mapped case by case instead of cast, so only 0 to 3 are accepted. For
       // example, 4 reaches the default and raises an error through ThrowEnumException.
       int32 = source.ReadInt32();
       switch (int32) {
        
        case 0:
         dest = MessageData.ModifierData.DestroyType.Goal;
         break;
        
        case 1:
         dest = MessageData.ModifierData.DestroyType.Reception;
         break;
        
        case 2:
         dest = MessageData.ModifierData.DestroyType.Cleareance;
         break;
        
        case 3:
         dest = MessageData.ModifierData.DestroyType.Reflect;
         break;
        
        default:
         source.ThrowEnumException(typeof (MessageData.ModifierData.DestroyType), int32);
         // ThrowEnumException raises the error itself; this return only gives the path a value so
         // the method compiles.
         return null;
       }
       obj.destroyType = dest;
       break;
      case 9:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       // SkillType uses -1 for Disabled and skips from 10 to 20 for Arena. An unlisted value such as
       // 11 throws instead of being stored. Adding a skill means adding a case here, or older
       // readers will reject it.
       switch (int32) {
        
        case -1:
         dest1 = MessageData.SkillData.SkillType.Disabled;
         break;
        
        case 0:
         dest1 = MessageData.SkillData.SkillType.All;
         break;
        
        case 1:
         dest1 = MessageData.SkillData.SkillType.BasicOffensive;
         break;
        
        case 2:
         dest1 = MessageData.SkillData.SkillType.BasicDefensive;
         break;
        
        case 3:
         dest1 = MessageData.SkillData.SkillType.UltimateOffensive;
         break;
        
        case 4:
         dest1 = MessageData.SkillData.SkillType.UltimateDefensive;
         break;
        
        case 5:
         dest1 = MessageData.SkillData.SkillType.Special1;
         break;
        
        case 6:
         dest1 = MessageData.SkillData.SkillType.Special2;
         break;
        
        case 7:
         dest1 = MessageData.SkillData.SkillType.Aux1;
         break;
        
        case 8:
         dest1 = MessageData.SkillData.SkillType.Aux2;
         break;
        
        case 9:
         dest1 = MessageData.SkillData.SkillType.Aux3;
         break;
        
        case 10:
         dest1 = MessageData.SkillData.SkillType.Aux4;
         break;
        
        case 20:
         dest1 = MessageData.SkillData.SkillType.Arena;
         break;
        
        default:
         source.ThrowEnumException(typeof (MessageData.SkillData.SkillType), int32);
         return null;
       }
       // Reached only with a mapped value, so skillType never holds a number outside the listed
       // cases.
       obj.skillType = dest1;
       break;
      case 10:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // BallState accepts 0 to 4 and 6 to 9. The value 5 has no case, so a stream carrying 5
       // throws just like an out-of-range 12.
       int32 = source.ReadInt32();
       switch (int32) {
        
        case 0:
         dest2 = MessageData.ModifierData.BallState.Pass;
         break;
        
        case 1:
         dest2 = MessageData.ModifierData.BallState.Normal;
         break;
        
        case 2:
         dest2 = MessageData.ModifierData.BallState.Effect;
         break;
        
        case 3:
         dest2 = MessageData.ModifierData.BallState.Parabolic;
         break;
        
        case 4:
         dest2 = MessageData.ModifierData.BallState.Hero;
         break;
        
        case 6:
         dest2 = MessageData.ModifierData.BallState.SkillOfensive;
         break;
        
        case 7:
         dest2 = MessageData.ModifierData.BallState.SkillDefensive;
         break;
        
        case 8:
         dest2 = MessageData.ModifierData.BallState.Serve;
         break;
        
        case 9:
         dest2 = MessageData.ModifierData.BallState.Clearance;
         break;
        
        default:
         source.ThrowEnumException(typeof (MessageData.ModifierData.BallState), int32);
         return null;
       }
       obj.ballState = dest2;
       break;
      case 11:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // When obj already holds a list, new entries are appended to it, so merging into an
       // existing instance adds to its entries instead of replacing them.
       List<MessageData.SkillsNatureStackState> list = obj.listSpeedCoefModification;
       if (list == null)
        list = new List<MessageData.SkillsNatureStackState>();
       // The current field number is saved so TryReadFieldHeader below consumes a following header
       // only when it carries the same number; any other header stays for the outer loop.
       fieldNumber = source.FieldNumber;
       do {
        // Each list entry is its own length-delimited sub-message. The token from StartSubItem
        // must go back to EndSubItem so the reader resumes exactly after that entry's bytes.
        SubItemToken itemToken = ProtoReader.StartSubItem(source);
        // Passing null makes the entry reader build a fresh SkillsNatureStackState for every
        // element.
        MessageData.SkillsNatureStackState item = Read((MessageData.SkillsNatureStackState) null, source);
        ProtoReader.EndSubItem(itemToken, source);
        list.Add(item);
       }
       while (source.TryReadFieldHeader(fieldNumber));
       break;
      case 12:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // A later, non-adjacent run of field 12 comes back into this case and appends again when
       // obj holds a list.
       list = obj.listDamageCoefModification;
       if (list == null)
        list = new List<MessageData.SkillsNatureStackState>();
       fieldNumber = source.FieldNumber;
       do {
        SubItemToken itemToken = ProtoReader.StartSubItem(source);
        MessageData.SkillsNatureStackState item = Read((MessageData.SkillsNatureStackState) null, source);
        ProtoReader.EndSubItem(itemToken, source);
        list.Add(item);
       }
       while (source.TryReadFieldHeader(fieldNumber));
       break;
      case 13:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // Floats arrive as four-byte Fixed32 values.
       float single = source.ReadSingle();
       obj.currentAngleMove = single;
       break;
      case 14:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // The current position goes to the Vector3 reader, and its result replaces obj.position
       // only when non-null, so a null result leaves the old reference in place. Fields 15, 16 and
       // 20 follow the same steps for velocity, gravity and direction.
       MessageData.Vector3 val1 = obj.position;
       SubItemToken subItemToken1 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val2 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken1, source);
       MessageData.Vector3 val3 = val2;
       if (val3 != null)
        obj.position = val3;
       break;
      case 15:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       val1 = obj.velocity;
       SubItemToken subItemToken2 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val4 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken2, source);
       MessageData.Vector3 val5 = val4;
       if (val5 != null)
        obj.velocity = val5;
       break;
      case 16:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       val1 = obj.gravity;
       SubItemToken subItemToken3 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val6 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken3, source);
       MessageData.Vector3 val7 = val6;
       if (val7 != null)
        obj.gravity = val7;
       break;
      case 17:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.confirmationDelayFrames = int32;
       break;
      case 18:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.launchApplyFrameDelay = int32;
       break;
      case 19:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.isBallUp = boolean;
       break;
      case 20:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       val1 = obj.direction;
       SubItemToken subItemToken4 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val8 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken4, source);
       MessageData.Vector3 val9 = val8;
       if (val9 != null)
        obj.direction = val9;
       break;
      case 21:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       single = source.ReadSingle();
       obj.decreasingAngle = single;
       break;
      case 22:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // Nested records go through the overload taking MessageData.Data, and the result is cast
       // back. If that overload returned another Data subtype, the cast would throw
       // InvalidCastException. Fields 23 to 25 follow the same steps.
       MessageData.ServeData val10 = obj.serveData;
       SubItemToken subItemToken5 = ProtoReader.StartSubItem(source);
       MessageData.ServeData val11 = (MessageData.ServeData) Read((MessageData.Data) val10, source);
       ProtoReader.EndSubItem(subItemToken5, source);
       MessageData.ServeData val12 = val11;
       if (val12 != null)
        obj.serveData = val12;
       break;
      case 23:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       MessageData.ClearanceData val13 = obj.clearanceData;
       SubItemToken subItemToken6 = ProtoReader.StartSubItem(source);
       MessageData.ClearanceData val14 = (MessageData.ClearanceData) Read((MessageData.Data) val13, source);
       ProtoReader.EndSubItem(subItemToken6, source);
       MessageData.ClearanceData val15 = val14;
       if (val15 != null)
        obj.clearanceData = val15;
       break;
      case 24:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       MessageData.HeroReceptionData val16 = obj.heroReceptionData;
       SubItemToken subItemToken7 = ProtoReader.StartSubItem(source);
       MessageData.HeroReceptionData val17 = (MessageData.HeroReceptionData) Read((MessageData.Data) val16, source);
       ProtoReader.EndSubItem(subItemToken7, source);
       MessageData.HeroReceptionData val18 = val17;
       if (val18 != null)
        obj.heroReceptionData = val18;
       break;
      case 25:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       MessageData.GoalData val19 = obj.goalData;
       SubItemToken subItemToken8 = ProtoReader.StartSubItem(source);
       MessageData.GoalData val20 = (MessageData.GoalData) Read((MessageData.Data) val19, source);
       ProtoReader.EndSubItem(subItemToken8, source);
       MessageData.GoalData val21 = val20;
       if (val21 != null)
        obj.goalData = val21;
       break;
      // Unknown field numbers still create the object and are skipped according to their wire
      // type, so messages carrying extra fields still decode.
      default:
       if (obj == null) {
        MessageData.ModifierData val = new MessageData.ModifierData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       source.SkipField();
       break;
      }
    // Reached when the message had no fields, for example an empty sub-item. A default-constructed
    // object is returned then, so a normal return is never null.
    if (obj == null) {
      MessageData.ModifierData val = new MessageData.ModifierData();
      ProtoReader.NoteObject(val, source);
      obj = val;
    }
    return obj;
  }
  
  /// <summary>
  /// Writes every HeroReceptionData field in order. Scalars are always written, even when zero or
  /// false, while the three Vector3 fields are omitted when null. obj must not be null, since
  /// GetType is called on it first.
  /// </summary>
  private static void Write(MessageData.HeroReceptionData obj, ProtoWriter dest) {
    // Only the exact type is accepted; a derived instance throws through ThrowUnexpectedSubtype
    // instead of being written as this type.
    if (obj.GetType() != typeof (MessageData.HeroReceptionData))
      TypeModel.ThrowUnexpectedSubtype(typeof (MessageData.HeroReceptionData), obj.GetType());
    int int32 = obj.team;
    // Worked example: team 2 becomes key byte 0x08, which is field 1 shifted left by 3 with wire
    // type 0, followed by the varint byte 0x02.
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    int32 = obj.playerNumber;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    MessageData.Vector3 val1 = obj.ballPosition;
    if (null != val1) {
      // Wire type String means length-delimited. StartSubItem opens the nested message, Write
      // fills its body, and EndSubItem completes its length, so the three calls must stay paired
      // and in this order.
      ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
      SubItemToken subItemToken = ProtoWriter.StartSubItem(val1, dest);
      Write(val1, dest);
      ProtoWriter.EndSubItem(subItemToken, dest);
    }
    MessageData.Vector3 val2 = obj.ballVelocity;
    if (null != val2) {
      ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
      SubItemToken subItemToken = ProtoWriter.StartSubItem(val2, dest);
      Write(val2, dest);
      ProtoWriter.EndSubItem(subItemToken, dest);
    }
    MessageData.Vector3 val3 = obj.heroPosition;
    if (null != val3) {
      ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
      SubItemToken subItemToken = ProtoWriter.StartSubItem(val3, dest);
      Write(val3, dest);
      ProtoWriter.EndSubItem(subItemToken, dest);
    }
    bool boolean = obj.fixedPosition;
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
    ProtoWriter.WriteBoolean(boolean, dest);
    boolean = obj.needConfirm;
    ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
    ProtoWriter.WriteBoolean(boolean, dest);
    boolean = obj.jumping;
    ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
    ProtoWriter.WriteBoolean(boolean, dest);
    float single = obj.recoil;
    // Floats go out as four-byte Fixed32 values. For field 9 the key is 0x4D: 9 shifted left by 3
    // gives 0x48, plus wire type 5.
    ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    single = obj.delayExpected;
    ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    int32 = obj.launchApplyFrameDelay;
    ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    int32 = obj.otherLaunchApplyDelay;
    ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    int32 = obj.confirmationDelay;
    ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    int32 = obj.idBall;
    // Field 14 carries idBall here and must match case 14 in the HeroReceptionData reader below;
    // its key byte is 0x70, which is 14 shifted left by 3 with wire type 0.
    ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
  }
  
  /// <summary>
  /// Reverses the writer above. Field numbers map to the same members, the existing Vector3 members
  /// are handed to the Vector3 reader, and any other number is skipped. As in the ModifierData
  /// reader, the object is created on the first field and a normal exit never returns null.
  /// </summary>
  private static MessageData.HeroReceptionData Read(MessageData.HeroReceptionData obj, ProtoReader source) {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
      switch (fieldNumber) {
      case 1:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int int32 = source.ReadInt32();
       obj.team = int32;
       break;
      case 2:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.playerNumber = int32;
       break;
      case 3:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // The existing ballPosition goes to the Vector3 reader, and the result is stored only when
       // non-null. Cases 4 and 5 do the same for ballVelocity and heroPosition.
       MessageData.Vector3 val1 = obj.ballPosition;
       SubItemToken subItemToken1 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val2 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken1, source);
       MessageData.Vector3 val3 = val2;
       if (val3 != null)
        obj.ballPosition = val3;
       break;
      case 4:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       val1 = obj.ballVelocity;
       SubItemToken subItemToken2 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val4 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken2, source);
       MessageData.Vector3 val5 = val4;
       if (val5 != null)
        obj.ballVelocity = val5;
       break;
      case 5:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       val1 = obj.heroPosition;
       SubItemToken subItemToken3 = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val6 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken3, source);
       MessageData.Vector3 val7 = val6;
       if (val7 != null)
        obj.heroPosition = val7;
       break;
      case 6:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       bool boolean = source.ReadBoolean();
       obj.fixedPosition = boolean;
       break;
      case 7:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.needConfirm = boolean;
       break;
      case 8:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.jumping = boolean;
       break;
      case 9:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // Expects the same four-byte Fixed32 encoding the writer uses for recoil at field 9.
       float single = source.ReadSingle();
       obj.recoil = single;
       break;
      case 10:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       single = source.ReadSingle();
       obj.delayExpected = single;
       break;
      case 11:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.launchApplyFrameDelay = int32;
       break;
      case 12:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.otherLaunchApplyDelay = int32;
       break;
      case 13:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.confirmationDelay = int32;
       break;
      case 14:
       if (obj == null) {
        MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.idBall = int32;
       break;
		// Skipped fields still create the object, so a message with only unknown fields returns an
		// empty HeroReceptionData.
		default:
		  if (obj == null) {
		    MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
		    ProtoReader.NoteObject(val, source);
		    obj = val;
		  }
		  source.SkipField();
		  break;
      }
    if (obj == null) {
      MessageData.HeroReceptionData val = new MessageData.HeroReceptionData();
      ProtoReader.NoteObject(val, source);
      obj = val;
    }
    return obj;
  }
  
  /// <summary>
  /// Writes a ServeData as fields 1 to 9. Integers and bools are varints and the four floats are
  /// Fixed32. initialPosition is a length-delimited sub-item written only when non-null. A null obj
  /// fails at GetType, and the exact-type check rejects subclasses.
  /// </summary>
  private static void Write(MessageData.ServeData obj, ProtoWriter dest) {
    if (obj.GetType() != typeof (MessageData.ServeData))
      TypeModel.ThrowUnexpectedSubtype(typeof (MessageData.ServeData), obj.GetType());
    int int32 = obj.goal;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    // A bool costs two bytes: key 0x10 for field 2, then 0x01 for true or 0x00 for false. False is
    // still written, not left out.
    bool boolean = obj.firstServe;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
    ProtoWriter.WriteBoolean(boolean, dest);
    MessageData.Vector3 val = obj.initialPosition;
    if (null != val) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
      SubItemToken subItemToken = ProtoWriter.StartSubItem(val, dest);
      Write(val, dest);
      ProtoWriter.EndSubItem(subItemToken, dest);
    }
    float single = obj.initialSpeed;
    ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    single = obj.initialDamage;
    ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    single = obj.distance;
    ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    single = obj.angle;
    ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
    ProtoWriter.WriteSingle(single, dest);
    // idBall sits at field 8 here, at 14 in HeroReceptionData and at 4 in ModifierData. Each
    // reader uses its own type's numbering, so the numbers cannot be shared across types.
    int32 = obj.idBall;
    ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
    ProtoWriter.WriteInt32(int32, dest);
    boolean = obj.reset;
    ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
    ProtoWriter.WriteBoolean(boolean, dest);
  }
  
  /// <summary>
  /// Reverses the ServeData writer field by field. When reading into an existing instance, any
  /// member whose field is absent from the stream keeps its value.
  /// </summary>
  private static MessageData.ServeData Read(MessageData.ServeData obj, ProtoReader source) {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
      switch (fieldNumber) {
      case 1:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int int32 = source.ReadInt32();
       obj.goal = int32;
       break;
      case 2:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       bool boolean = source.ReadBoolean();
       obj.firstServe = boolean;
       break;
      case 3:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       // The current initialPosition goes to the Vector3 reader, and the result is stored only
       // when non-null.
       MessageData.Vector3 val1 = obj.initialPosition;
       SubItemToken subItemToken = ProtoReader.StartSubItem(source);
       MessageData.Vector3 val2 = Read(val1, source);
       ProtoReader.EndSubItem(subItemToken, source);
       MessageData.Vector3 val3 = val2;
       if (val3 != null)
        obj.initialPosition = val3;
       break;
      case 4:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       float single = source.ReadSingle();
       obj.initialSpeed = single;
       break;
      case 5:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       single = source.ReadSingle();
       obj.initialDamage = single;
       break;
      case 6:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       single = source.ReadSingle();
       obj.distance = single;
       break;
      case 7:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       single = source.ReadSingle();
       obj.angle = single;
       break;
      case 8:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       int32 = source.ReadInt32();
       obj.idBall = int32;
       break;
      case 9:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       boolean = source.ReadBoolean();
       obj.reset = boolean;
       break;
      // Unknown numbers are skipped after the object exists, so newer fields in a serve message do
      // not stop decoding.
      default:
       if (obj == null) {
        MessageData.ServeData val = new MessageData.ServeData();
        ProtoReader.NoteObject(val, source);
        obj = val;
       }
       source.SkipField();
       break;
      }
    // With no fields read, a fresh ServeData is returned so callers always get an instance on a
    // normal exit.
    if (obj == null) {
      MessageData.ServeData val = new MessageData.ServeData();
      ProtoReader.NoteObject(val, source);
      obj = val;
    }
    return obj;
  }
}
}

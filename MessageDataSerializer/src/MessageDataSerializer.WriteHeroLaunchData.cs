/*
 * Writes a HeroLaunchData object as a protocol buffer message through protobuf-net's ProtoWriter,
 * emitting a field header and then a value for each field. If the object is one of three derived
 * launch types, a nested message for that subtype goes out first under field 100, 200 or 300, and
 * the shared fields 1 to 54 follow in ascending order. Nested values such as vectors, frost state,
 * goal data and SkillsNatureStackState entries go to other Write overloads of this partial class.
 * Each is bracketed by StartSubItem and EndSubItem so the writer can frame it. Two enums map to
 * explicit wire numbers, and any value outside the listed members makes the writer throw.
 */
#pragma warning disable CS1591, CS0612, CS3021

namespace MessageDataSerializer
{
  public sealed partial class MessageDataSerializer : global::ProtoBuf.Meta.TypeModel
  {

    /// <summary>
    /// Expects a non-null source, because GetType and the field reads would throw on null. Only
    /// fields are emitted, with no outer header or length, so the caller must already have opened
    /// the enclosing message or sub-item. Integers, floats and most booleans are written even when
    /// zero or false, so nearly every field is present on the wire.
    /// </summary>
    private static void Write(global::MessageData.HeroLaunchData source, global::ProtoBuf.ProtoWriter writer)
    {
      // Each subtype branch pairs an as cast with an is test on the same type, so the cast result
      // is used only inside its matching branch, where it is never null.
      global::MessageData.HeroNormalLaunchData normalLaunchData = source as global::MessageData.HeroNormalLaunchData;
      if(source is global::MessageData.HeroNormalLaunchData) {
        // The key combines field number and wire type: (100 << 3) | 2 = 802, which encodes as the
        // two-byte varint A2 06.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, writer);
        // This token is handed back to EndSubItem once the subtype's fields are written. The
        // nested message must be closed this way before any field of the outer message follows.
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
        // The overload is chosen from the static type of normalLaunchData, which is the derived
        // type, not HeroLaunchData.
        MessageDataSerializer.Write(normalLaunchData, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      else {
        global::MessageData.HeroEffectLaunchData effectLaunchData = source as global::MessageData.HeroEffectLaunchData;
        if(source is global::MessageData.HeroEffectLaunchData) {
          // Same layout as field 100, with 200 marking HeroEffectLaunchData.
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
          MessageDataSerializer.Write(effectLaunchData, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
        else {
          global::MessageData.HeroParabolicLaunchData parabolicLaunchData = source as global::MessageData.HeroParabolicLaunchData;
          // If none of the three tests match, a plain HeroLaunchData writes no subtype field. Any
          // other derived type makes ThrowUnexpectedSubtype fail before a single base field is
          // written.
          if(source is global::MessageData.HeroParabolicLaunchData) {
            // Field 300 marks HeroParabolicLaunchData and follows the same pattern as fields 100
            // and 200.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(300, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            MessageDataSerializer.Write(parabolicLaunchData, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
          }
          else if(!object.ReferenceEquals(source.GetType(), typeof(global::MessageData.HeroLaunchData)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MessageData.HeroLaunchData), source.GetType());
        }
      }
      // Base fields follow the subtype block whichever branch ran, so a HeroNormalLaunchData
      // produces field 100 first and then fields 1 to 54. Keys for fields 1 to 15 fit in one byte,
      // and field 1 as Variant is the single byte 08.
      int num1 = source.player;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num1, writer);
      int num2 = source.team;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num2, writer);
      global::MessageData.Vector3 vector3 = source.position;
      // A null position is skipped entirely, so a reader sees field 3 as absent. A non-null one
      // always produces field 3, even if its own Write emits nothing inside the sub-item.
      if(vector3 != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        // Nested messages pass their own instance to StartSubItem, whereas the subtype block above
        // passes null.
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(vector3, writer);
        MessageDataSerializer.Write(vector3, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      global::MessageData.Vector2 vector2 = source.direction;
      // Direction is optional in the same way as position: a null value emits no field 4.
      if(vector2 != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(vector2, writer);
        MessageDataSerializer.Write(vector2, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      global::MessageData.HeroLaunchData.LaunchType launchType = source.type;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
      // Wire values are fixed per enum member, not taken from the member's ordinal. Wire value 4
      // is unused, and breakLaunch is 5. Changing any of these numbers breaks messages from peers built
      // with the old mapping.
      switch(launchType)
      {
        case global::MessageData.HeroLaunchData.LaunchType.none:
          // none goes out as -1, which as a negative int32 is a ten-byte varint.
          global::ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
          break;
        case global::MessageData.HeroLaunchData.LaunchType.pass:
          global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
          break;
        case global::MessageData.HeroLaunchData.LaunchType.normal:
          global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
          break;
        case global::MessageData.HeroLaunchData.LaunchType.effect:
          global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
          break;
        case global::MessageData.HeroLaunchData.LaunchType.parabolic:
          global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
          break;
        case global::MessageData.HeroLaunchData.LaunchType.breakLaunch:
          global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
          break;
        default:
          // An undefined LaunchType value, such as one cast from an integer, lands here. The field
          // 5 header was already written before the switch, so the exception leaves a partial
          // message in the writer.
          global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, launchType);
          break;
      }
      bool flag1 = source.isJumping;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
      // A boolean goes out as a one-byte varint, 0 or 1, and isJumping is written even when false.
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag1, writer);
      bool flag2 = source.isLaunchHero;
      // isLaunchHero is written only when false, and a true value emits nothing for field 7. A
      // reader therefore has to treat a missing field 7 as true. For example, false produces 38
      // 00, while true produces no bytes.
      if(!flag2) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag2, writer);
      }
      bool flag3 = source.isImproved;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag3, writer);
      int num3 = source.bonusType;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num3, writer);
      bool flag4 = source.isPass;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag4, writer);
      bool flag5 = source.isSkill;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag5, writer);
      bool flag6 = source.haveEffect;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag6, writer);
      bool flag7 = source.withAnimation;
      // withAnimation follows the same rule as field 7. Only false is sent, as 68 00, and true is
      // left implicit.
      if(!flag7) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag7, writer);
      }
      float num4 = source.animationDuration;
      // A Fixed32 float always takes four bytes after its key, whatever the value, and is written
      // even when it is 0.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num4, writer);
      bool flag8 = source.playSound;
      // playSound is the third field written only when false, as 78 00. It is also the last
      // single-byte key among the omitted-when-true fields.
      if(!flag8) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag8, writer);
      }
      float num5 = source.normalDistance;
      // From field 16 on, keys need two bytes. Field 16 with Fixed32 gives (16 << 3) | 5 = 133,
      // which encodes as 85 01.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num5, writer);
      float num6 = source.criticDistance;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num6, writer);
      bool flag9 = source.isCritic;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag9, writer);
      float num7 = source.criticalFactor;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num7, writer);
      float num8 = source.basicCriticProbability;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num8, writer);
      // Each list entry becomes its own field 21 record with the same key, which is the
      // repeated-field layout. Entries appear in list order. A null list and an empty list both
      // write nothing, so a reader cannot tell them apart.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states1 = source.criticProbabilityModificator;
      if(states1 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states1)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      // Same repeated layout as field 21, written under field 22.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states2 = source.criticDamageModificator;
      if(states2 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states2)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      float num9 = source.speed;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num9, writer);
      float num10 = source.speedBonificationCombo;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num10, writer);
      // Speed modifiers use field 25, placed after the scalar speed fields 23 and 24 and written
      // with the same per-entry framing.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states3 = source.listSpeedModificatorSkill;
      if(states3 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states3)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      float num11 = source.damage;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num11, writer);
      float num12 = source.damageBonificationCombo;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num12, writer);
      // Damage modifiers use field 28 in the same way, after the damage scalars in fields 26 and
      // 27.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states4 = source.listDamageModificatorSkill;
      if(states4 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states4)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      // Field 29 follows the same repeated layout. A null listSlowSkill is skipped, exactly like
      // an empty one.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states5 = source.listSlowSkill;
      if(states5 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states5)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      // Field 30 is the last repeated list. Its entries are written one by one under the same key.
      System.Collections.Generic.List<global::MessageData.SkillsNatureStackState> states6 = source.listLifeStealSkill;
      if(states6 != null)
      {
        foreach(global::MessageData.SkillsNatureStackState state in states6)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(state, writer);
          MessageDataSerializer.Write(state, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
        }
      }
      global::MessageData.FrostStateData frostStateData = source.frostState;
      // When frostState is null, field 31 is left out. A non-null value is framed like the other
      // nested messages.
      if(frostStateData != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(frostStateData, writer);
        MessageDataSerializer.Write(frostStateData, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      bool flag10 = source.stun;
      // The four flags in fields 32 to 35 are always written, each as a header followed by 00 or
      // 01.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag10, writer);
      bool flag11 = source.pierce;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag11, writer);
      bool flag12 = source.unblockable;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag12, writer);
      bool flag13 = source.unstoppable;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag13, writer);
      int num13 = source.currentCountPass;
      // The two counters are written as plain int32 varints. A negative count would therefore take
      // ten bytes, like the -1 used for none.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num13, writer);
      int num14 = source.currentStreak;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num14, writer);
      bool flag14 = source.isSend;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag14, writer);
      float num15 = source.yVelocity;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num15, writer);
      global::MessageData.Vector2 defaultDirection = source.defaultDirection;
      // defaultDirection is independent of direction in field 4. Either one can be null and be
      // omitted while the other is present.
      if(defaultDirection != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(defaultDirection, writer);
        MessageDataSerializer.Write(defaultDirection, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      float num16 = source.baseAnimationTime;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(41, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num16, writer);
      bool flag15 = source.increaseStreak;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag15, writer);
      float num17 = source.correctLaunchHeight;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(43, global::ProtoBuf.WireType.Fixed32, writer);
      global::ProtoBuf.ProtoWriter.WriteSingle(num17, writer);
      int num18 = source.confirmationCompensation;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(44, global::ProtoBuf.WireType.Variant, writer);
      // confirmationCompensation is written even when it is 0, so field 44 is always present.
      global::ProtoBuf.ProtoWriter.WriteInt32(num18, writer);
      bool flag16 = source.isMultishot;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(45, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag16, writer);
      int num19 = source.index;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(46, global::ProtoBuf.WireType.Variant, writer);
      // index and count in fields 46 and 48 are written with WriteInt32, so zero still produces a
      // header and a 00 byte.
      global::ProtoBuf.ProtoWriter.WriteInt32(num19, writer);
      bool flag17 = source.lastBall;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(47, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(flag17, writer);
      int num20 = source.count;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(48, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num20, writer);
      global::MessageData.SkillData.SkillType skillType = source.multishotSkillType;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(49, global::ProtoBuf.WireType.Variant, writer);
      // SkillType wire values are listed explicitly. Disabled is -1, values 0 to 10 follow the member
      // order shown, and Arena jumps to 20. The numbers 11 to 19 are not produced by this
      // writer.
      switch(skillType)
      {
        case global::MessageData.SkillData.SkillType.Disabled:
          global::ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
          break;
        case global::MessageData.SkillData.SkillType.All:
          global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
          break;
        case global::MessageData.SkillData.SkillType.BasicOffensive:
          global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
          break;
        case global::MessageData.SkillData.SkillType.BasicDefensive:
          global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
          break;
        case global::MessageData.SkillData.SkillType.UltimateOffensive:
          global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
          break;
        case global::MessageData.SkillData.SkillType.UltimateDefensive:
          global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
          break;
        case global::MessageData.SkillData.SkillType.Special1:
          global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
          break;
        case global::MessageData.SkillData.SkillType.Special2:
          global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
          break;
        case global::MessageData.SkillData.SkillType.Aux1:
          global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
          break;
        case global::MessageData.SkillData.SkillType.Aux2:
          global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
          break;
        case global::MessageData.SkillData.SkillType.Aux3:
          global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
          break;
        case global::MessageData.SkillData.SkillType.Aux4:
          global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
          break;
        case global::MessageData.SkillData.SkillType.Arena:
          global::ProtoBuf.ProtoWriter.WriteInt32(20, writer);
          break;
        default:
          // As with field 5, the field 49 header is already in the stream when this exception is
          // thrown.
          global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, skillType);
          break;
      }
      bool recoilGoal = source.isRecoilGoal;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(recoilGoal, writer);
      bool recoilGoalCritic = source.isRecoilGoalCritic;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(recoilGoalCritic, writer);
      bool rareLaunch = source.rareLaunch;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(52, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(rareLaunch, writer);
      global::MessageData.GoalData goalData = source.goalData;
      if(goalData != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(53, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(goalData, writer);
        // The cast makes the compiler pick the Write overload that takes Data, so goal data is
        // written through that overload. StartSubItem still receives the GoalData instance itself.
        MessageDataSerializer.Write((global::MessageData.Data) goalData, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
      }
      // idBall in field 54 is the last field written. Its key, 54 << 3 = 432, encodes as B0 03.
      int num21 = source.idBall;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(54, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num21, writer);
    }
  }
}

#pragma warning restore CS1591, CS0612, CS3021

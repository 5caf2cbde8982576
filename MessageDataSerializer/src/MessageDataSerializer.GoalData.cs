/*
 * Hand-written protobuf-net routines that decode a GoalData message and encode a ModifierData
 * message for this TypeModel subclass. Read loops over field headers, creates the target object
 * only when it first needs it, converts wire integers into enum members and recurses into nested
 * Vector3 messages. Write emits ModifierData fields in ascending field-number order, converts
 * enums into explicit wire integers, and wraps each nested message in StartSubItem/EndSubItem.
 * Both methods call the Read and Write overloads for nested types, such as Vector3,
 * SkillsNatureStackState and Data.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
	/// <summary>
	/// value is either null or an existing instance to merge into. Fields found in the stream
	/// overwrite its members, and fields absent from the stream keep their current values.
	/// </summary>
	private static MessageData.GoalData Read(MessageData.GoalData value, ProtoReader source)
	{
		int num;
		// This local is declared outside the loop, but only field 1 sets it, and each occurrence
		// of field 1 assigns it fresh before copying it into value.
		MessageData.GoalData.AfterGoalAction afterGoalAction = MessageData.GoalData.AfterGoalAction.None;
		// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
		// ends the loop. Each case ends with continue, so only unmatched field numbers fall
		// through to the skip below.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				// Every case repeats this lazy creation, so the object is built on the first field
				// read. NoteObject registers the new instance with the reader before any of its
				// members are filled.
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				// Wire values 0 to 3 map in order to None, Serve, NextRound and EndGame. For
				// example, 2 becomes NextRound, while 4 or -1 goes to ThrowEnumException instead
				// of being stored.
				int actionValue = source.ReadInt32();
				switch (actionValue)
				{
				case 0:
					afterGoalAction = MessageData.GoalData.AfterGoalAction.None;
					break;
				case 1:
					afterGoalAction = MessageData.GoalData.AfterGoalAction.Serve;
					break;
				case 2:
					afterGoalAction = MessageData.GoalData.AfterGoalAction.NextRound;
					break;
				case 3:
					afterGoalAction = MessageData.GoalData.AfterGoalAction.EndGame;
					break;
				default:
					source.ThrowEnumException(typeof(MessageData.GoalData.AfterGoalAction), actionValue);
					break;
				}
				// If field 1 appears more than once, the last occurrence wins.
				value.afterGoalAction = afterGoalAction;
				continue;
			case 2:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.idRpcGoal = source.ReadInt32();
				continue;
			case 3:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.goalNumber = source.ReadInt32();
				continue;
			case 4:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.playerNumber = source.ReadInt32();
				continue;
			case 5:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.teamNumber = source.ReadInt32();
				continue;
			case 6:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.islastLaunchBlock = source.ReadBoolean();
				continue;
			case 7:
			{
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				// Passing the current position lets the nested Read merge into the existing
				// Vector3 rather than always building a new one. StartSubItem and EndSubItem bound
				// the length-delimited sub-message, so the nested loop stops at its end instead of
				// consuming the rest of GoalData.
				MessageData.Vector3 value2 = value.position;
				SubItemToken token = ProtoReader.StartSubItem(source);
				MessageData.Vector3 vector = Read(value2, source);
				ProtoReader.EndSubItem(token, source);
				MessageData.Vector3 vector2 = vector;
				// The result is assigned only when it is non-null, so a null from the nested Read
				// leaves the existing position in place.
				if (vector2 != null)
				{
					value.position = vector2;
				}
				continue;
			}
			case 8:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				// Fields 8 to 11 and 17 to 19 are read as 32-bit floats with ReadSingle. The
				// others are Int32 or Boolean varints.
				value.hp = source.ReadSingle();
				continue;
			case 9:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.shield = source.ReadSingle();
				continue;
			case 10:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.damage = source.ReadSingle();
				continue;
			case 11:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.damageCoef = source.ReadSingle();
				continue;
			case 12:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.isCritic = source.ReadBoolean();
				continue;
			case 13:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.isServe = source.ReadBoolean();
				continue;
			case 14:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.isFake = source.ReadBoolean();
				continue;
			case 15:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.isScorer = source.ReadBoolean();
				continue;
			case 16:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.preventFinish = source.ReadBoolean();
				continue;
			case 17:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.wasLifeSteal = source.ReadSingle();
				continue;
			case 18:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.newLifeStealHP = source.ReadSingle();
				continue;
			case 19:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.lifeStealModifier = source.ReadSingle();
				continue;
			case 20:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.currentStreak = source.ReadInt32();
				continue;
			case 21:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.index = source.ReadInt32();
				continue;
			case 22:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.idBall = source.ReadInt32();
				continue;
			case 23:
				if (value == null)
				{
					value = new MessageData.GoalData();
					ProtoReader.NoteObject(value, source);
				}
				value.launchApplyFrameDelay = source.ReadInt32();
				continue;
			}
			// Field numbers with no matching case, such as 24 and above, are skipped with
			// SkipField. The object is still created first, so a message holding only unknown
			// fields yields an instance.
			if (value == null)
			{
				value = new MessageData.GoalData();
				ProtoReader.NoteObject(value, source);
			}
			source.SkipField();
		}
		// For an empty message with a null value passed in, a default GoalData is returned rather
		// than null. A non-null value passed in is returned unchanged.
		if (value == null)
		{
			value = new MessageData.GoalData();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Only the exact ModifierData type is accepted; an instance of a derived type goes to
	/// ThrowUnexpectedSubtype. Int, bool, float and enum fields are written every time, even when
	/// they hold 0 or false, while reference-typed fields are written only when non-null.
	/// </summary>
	private static void Write(MessageData.ModifierData msg, ProtoWriter dest)
	{
		if (msg.GetType() != typeof(MessageData.ModifierData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.ModifierData), msg.GetType());
		}
		int playerOwner = msg.playerOwner;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(playerOwner, dest);
		int teamOwner = msg.teamOwner;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(teamOwner, dest);
		int index = msg.index;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(index, dest);
		int idBall = msg.idBall;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteInt32(idBall, dest);
		bool isNextToLastBall = msg.isNextToLastBall;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isNextToLastBall, dest);
		bool needConvertReal = msg.needConvertReal;
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(needConvertReal, dest);
		bool confirmDestroy = msg.confirmDestroy;
		ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(confirmDestroy, dest);
		// DestroyType members map to wire values 0 to 3: Goal, Reception, Cleareance, Reflect. Any
		// other value goes to ThrowEnumException after the field header for 8 has already been
		// written.
		MessageData.ModifierData.DestroyType destroyType = msg.destroyType;
		ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
		switch (destroyType)
		{
		case MessageData.ModifierData.DestroyType.Goal:
			ProtoWriter.WriteInt32(0, dest);
			break;
		case MessageData.ModifierData.DestroyType.Reception:
			ProtoWriter.WriteInt32(1, dest);
			break;
		case MessageData.ModifierData.DestroyType.Cleareance:
			ProtoWriter.WriteInt32(2, dest);
			break;
		case MessageData.ModifierData.DestroyType.Reflect:
			ProtoWriter.WriteInt32(3, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, destroyType);
			break;
		}
		// Disabled is written as -1. As an Int32 varint, a negative number is sign-extended to 64
		// bits and takes ten bytes. Wire values 11 to 19 are unused, because Arena jumps to 20.
		MessageData.SkillData.SkillType skillType = msg.skillType;
		ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
		switch (skillType)
		{
		case MessageData.SkillData.SkillType.Disabled:
			ProtoWriter.WriteInt32(-1, dest);
			break;
		case MessageData.SkillData.SkillType.All:
			ProtoWriter.WriteInt32(0, dest);
			break;
		case MessageData.SkillData.SkillType.BasicOffensive:
			ProtoWriter.WriteInt32(1, dest);
			break;
		case MessageData.SkillData.SkillType.BasicDefensive:
			ProtoWriter.WriteInt32(2, dest);
			break;
		case MessageData.SkillData.SkillType.UltimateOffensive:
			ProtoWriter.WriteInt32(3, dest);
			break;
		case MessageData.SkillData.SkillType.UltimateDefensive:
			ProtoWriter.WriteInt32(4, dest);
			break;
		case MessageData.SkillData.SkillType.Special1:
			ProtoWriter.WriteInt32(5, dest);
			break;
		case MessageData.SkillData.SkillType.Special2:
			ProtoWriter.WriteInt32(6, dest);
			break;
		case MessageData.SkillData.SkillType.Aux1:
			ProtoWriter.WriteInt32(7, dest);
			break;
		case MessageData.SkillData.SkillType.Aux2:
			ProtoWriter.WriteInt32(8, dest);
			break;
		case MessageData.SkillData.SkillType.Aux3:
			ProtoWriter.WriteInt32(9, dest);
			break;
		case MessageData.SkillData.SkillType.Aux4:
			ProtoWriter.WriteInt32(10, dest);
			break;
		case MessageData.SkillData.SkillType.Arena:
			ProtoWriter.WriteInt32(20, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, skillType);
			break;
		}
		MessageData.ModifierData.BallState ballState = msg.ballState;
		ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
		switch (ballState)
		{
		case MessageData.ModifierData.BallState.Pass:
			ProtoWriter.WriteInt32(0, dest);
			break;
		case MessageData.ModifierData.BallState.Normal:
			ProtoWriter.WriteInt32(1, dest);
			break;
		case MessageData.ModifierData.BallState.Effect:
			ProtoWriter.WriteInt32(2, dest);
			break;
		case MessageData.ModifierData.BallState.Parabolic:
			ProtoWriter.WriteInt32(3, dest);
			break;
		case MessageData.ModifierData.BallState.Hero:
			ProtoWriter.WriteInt32(4, dest);
			break;
		// Wire value 5 has no BallState here. SkillOfensive is 6, so the values are not
		// consecutive.
		case MessageData.ModifierData.BallState.SkillOfensive:
			ProtoWriter.WriteInt32(6, dest);
			break;
		case MessageData.ModifierData.BallState.SkillDefensive:
			ProtoWriter.WriteInt32(7, dest);
			break;
		case MessageData.ModifierData.BallState.Serve:
			ProtoWriter.WriteInt32(8, dest);
			break;
		case MessageData.ModifierData.BallState.Clearance:
			ProtoWriter.WriteInt32(9, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, ballState);
			break;
		}
		// Each element is written as its own field 11 entry rather than as one packed block. A
		// null list and an empty list both write nothing, so a reader cannot tell them apart.
		List<MessageData.SkillsNatureStackState> listSpeedCoefModification = msg.listSpeedCoefModification;
		if (listSpeedCoefModification != null)
		{
			List<MessageData.SkillsNatureStackState>.Enumerator enumerator = listSpeedCoefModification.GetEnumerator();
			while (enumerator.MoveNext())
			{
				MessageData.SkillsNatureStackState value = enumerator.Current;
				ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
				// StartSubItem and EndSubItem frame the nested SkillsNatureStackState so that its
				// length prefix covers exactly what the inner Write emits.
				SubItemToken token = ProtoWriter.StartSubItem(value, dest);
				Write(value, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		// Field 12 follows the same per-element, non-packed layout as field 11.
		List<MessageData.SkillsNatureStackState> listDamageCoefModification = msg.listDamageCoefModification;
		if (listDamageCoefModification != null)
		{
			List<MessageData.SkillsNatureStackState>.Enumerator enumerator = listDamageCoefModification.GetEnumerator();
			while (enumerator.MoveNext())
			{
				MessageData.SkillsNatureStackState value2 = enumerator.Current;
				ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
				SubItemToken token2 = ProtoWriter.StartSubItem(value2, dest);
				Write(value2, dest);
				ProtoWriter.EndSubItem(token2, dest);
			}
		}
		float currentAngleMove = msg.currentAngleMove;
		// Fixed32 stores the float as exactly 4 bytes regardless of its value, which matches
		// ReadSingle on the decoding side.
		ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, dest);
		ProtoWriter.WriteSingle(currentAngleMove, dest);
		// Unlike the scalar fields, nested Vector3 values are omitted entirely when null. A reader
		// that merges into an existing object therefore keeps its previous position.
		if (msg.position != null)
		{
			MessageData.Vector3 position = msg.position;
			ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
			SubItemToken token3 = ProtoWriter.StartSubItem(position, dest);
			Write(position, dest);
			ProtoWriter.EndSubItem(token3, dest);
		}
		if (msg.velocity != null)
		{
			MessageData.Vector3 velocity = msg.velocity;
			ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
			SubItemToken token4 = ProtoWriter.StartSubItem(velocity, dest);
			Write(velocity, dest);
			ProtoWriter.EndSubItem(token4, dest);
		}
		if (msg.gravity != null)
		{
			MessageData.Vector3 gravity = msg.gravity;
			ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
			SubItemToken token5 = ProtoWriter.StartSubItem(gravity, dest);
			Write(gravity, dest);
			ProtoWriter.EndSubItem(token5, dest);
		}
		// Fields 17 to 19 go back to always-written scalars, placed between the optional nested
		// fields 14 to 16 and 20, which keeps field numbers in ascending order.
		int confirmationDelayFrames = msg.confirmationDelayFrames;
		ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
		ProtoWriter.WriteInt32(confirmationDelayFrames, dest);
		int launchApplyFrameDelay = msg.launchApplyFrameDelay;
		ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
		ProtoWriter.WriteInt32(launchApplyFrameDelay, dest);
		bool isBallUp = msg.isBallUp;
		ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isBallUp, dest);
		if (msg.direction != null)
		{
			MessageData.Vector3 direction = msg.direction;
			ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
			SubItemToken token6 = ProtoWriter.StartSubItem(direction, dest);
			Write(direction, dest);
			ProtoWriter.EndSubItem(token6, dest);
		}
		// Field 21 is a Fixed32 float like field 13, written even when it is 0.
		float decreasingAngle = msg.decreasingAngle;
		ProtoWriter.WriteFieldHeader(21, WireType.Fixed32, dest);
		ProtoWriter.WriteSingle(decreasingAngle, dest);
		if (msg.serveData != null)
		{
			MessageData.ServeData serveData = msg.serveData;
			ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
			SubItemToken token7 = ProtoWriter.StartSubItem(serveData, dest);
			// The cast selects the Write overload that takes MessageData.Data rather than one for
			// ServeData itself. Fields 23 to 25 use the same cast.
			Write((MessageData.Data)serveData, dest);
			ProtoWriter.EndSubItem(token7, dest);
		}
		if (msg.clearanceData != null)
		{
			MessageData.ClearanceData clearanceData = msg.clearanceData;
			ProtoWriter.WriteFieldHeader(23, WireType.String, dest);
			SubItemToken token8 = ProtoWriter.StartSubItem(clearanceData, dest);
			Write((MessageData.Data)clearanceData, dest);
			ProtoWriter.EndSubItem(token8, dest);
		}
		if (msg.heroReceptionData != null)
		{
			MessageData.HeroReceptionData heroReceptionData = msg.heroReceptionData;
			ProtoWriter.WriteFieldHeader(24, WireType.String, dest);
			SubItemToken token9 = ProtoWriter.StartSubItem(heroReceptionData, dest);
			Write((MessageData.Data)heroReceptionData, dest);
			ProtoWriter.EndSubItem(token9, dest);
		}
		// Field 25 nests a GoalData, which is the type decoded by Read above, but it is written
		// here through the MessageData.Data overload.
		if (msg.goalData != null)
		{
			MessageData.GoalData goalData = msg.goalData;
			ProtoWriter.WriteFieldHeader(25, WireType.String, dest);
			SubItemToken token10 = ProtoWriter.StartSubItem(goalData, dest);
			Write((MessageData.Data)goalData, dest);
			ProtoWriter.EndSubItem(token10, dest);
		}
	}
}
}

/*
 * Turns a protobuf stream into a HeroLaunchData object and writes the fields of two of its
 * subtypes. The reader loops over field headers until the current message or sub-message ends, and
 * picks a branch by field number. Most branches first create the target object if there is none
 * yet, then read one value into it. Nested messages are read between a StartSubItem/EndSubItem
 * pair, and repeated fields are read in runs of the same field number. Fields 100, 200 and 300
 * hold subtype data. Reading one switches the object being built to that subtype, and the subtype
 * readers below are used for this.
 */
using System.Collections.Generic;
using MessageData;
using ProtoBuf;
using ProtoBuf.Meta;
namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
	/// <summary>
	/// Fills the given value, or a new object when value is null, from the fields of the current
	/// message. Fields keep their values unless the stream sets them, so a non-null argument is
	/// merged into, not cleared. The returned object may be a subtype of HeroLaunchData rather than
	/// the instance passed in.
	/// </summary>
	private static HeroLaunchData Read(HeroLaunchData value, ProtoReader source)
	{
		// Holds the enum decoded for field 5 and is then copied into value.type.
		// default(LaunchType) is the enum's zero value.
		HeroLaunchData.LaunchType defaultValue = default(HeroLaunchData.LaunchType);
		SkillData.SkillType skillValue = default(SkillData.SkillType);
		// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
		// Fields can come in any order, and a scalar field seen twice keeps the later value.
		while (source.ReadFieldHeader() > 0)
		{
			if (source.FieldNumber == 1)
			{
				// Every branch that writes a base field creates the object lazily and registers it
				// with NoteObject before reading the payload, so the object is known to the reader
				// before any nested read starts.
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Int32 fields such as player are read as varints, so a value such as 3 on the
				// wire becomes player = 3.
				int player = source.ReadInt32();
				value.player = player;
			}
			else if (source.FieldNumber == 2)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int team = source.ReadInt32();
				value.team = team;
			}
			else if (source.FieldNumber == 3)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// The current position is handed to the Vector3 reader so it has the existing
				// object to work with. The result is stored only when it is non-null, so an
				// existing position is never replaced by null.
				Vector3 vector = value.position;
				// StartSubItem limits reading to the nested message's bytes. EndSubItem with the
				// same token must follow the nested read so the outer loop resumes right after the
				// nested message.
				SubItemToken token = ProtoReader.StartSubItem(source);
				Vector3 vector2 = Read(vector, source);
				ProtoReader.EndSubItem(token, source);
				if (vector2 != null)
				{
					value.position = vector2;
				}
			}
			else if (source.FieldNumber == 4)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same nested-read pattern as position, applied to the Vector2 direction.
				Vector2 vector4 = value.direction;
				SubItemToken token2 = ProtoReader.StartSubItem(source);
				Vector2 vector5 = Read(vector4, source);
				ProtoReader.EndSubItem(token2, source);
				if (vector5 != null)
				{
					value.direction = vector5;
				}
			}
			else if (source.FieldNumber == 5)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// The raw int is mapped to LaunchType explicitly. Wire values -1, 0, 1, 2, 3 and 5
				// are accepted, so a 4 or any other value reaches ThrowEnumException. For example,
				// 5 gives breakLaunch and 3 gives parabolic.
				int num = source.ReadInt32();
				switch (num)
				{
				case -1:
					defaultValue = HeroLaunchData.LaunchType.none;
					break;
				case 0:
					defaultValue = HeroLaunchData.LaunchType.pass;
					break;
				case 1:
					defaultValue = HeroLaunchData.LaunchType.normal;
					break;
				case 2:
					defaultValue = HeroLaunchData.LaunchType.effect;
					break;
				case 3:
					defaultValue = HeroLaunchData.LaunchType.parabolic;
					break;
				case 5:
					defaultValue = HeroLaunchData.LaunchType.breakLaunch;
					break;
				default:
					source.ThrowEnumException(typeof(HeroLaunchData.LaunchType), num);
					break;
				}
				// value.type is assigned only after the switch, so an unknown wire value reaches
				// ThrowEnumException before this assignment.
				HeroLaunchData.LaunchType type = defaultValue;
				value.type = type;
			}
			else if (source.FieldNumber == 6)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Booleans are varints on the wire, with 0 read as false and any other value as
				// true.
				bool isJumping = source.ReadBoolean();
				value.isJumping = isJumping;
			}
			else if (source.FieldNumber == 7)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isLaunchHero = source.ReadBoolean();
				value.isLaunchHero = isLaunchHero;
			}
			else if (source.FieldNumber == 8)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isImproved = source.ReadBoolean();
				value.isImproved = isImproved;
			}
			else if (source.FieldNumber == 9)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int bonusType = source.ReadInt32();
				value.bonusType = bonusType;
			}
			else if (source.FieldNumber == 10)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isPass = source.ReadBoolean();
				value.isPass = isPass;
			}
			else if (source.FieldNumber == 11)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isSkill = source.ReadBoolean();
				value.isSkill = isSkill;
			}
			else if (source.FieldNumber == 12)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool haveEffect = source.ReadBoolean();
				value.haveEffect = haveEffect;
			}
			else if (source.FieldNumber == 13)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool withAnimation = source.ReadBoolean();
				value.withAnimation = withAnimation;
			}
			else if (source.FieldNumber == 14)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Float fields use ReadSingle, which reads a 32-bit float.
				float animationDuration = source.ReadSingle();
				value.animationDuration = animationDuration;
			}
			else if (source.FieldNumber == 15)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool playSound = source.ReadBoolean();
				value.playSound = playSound;
			}
			else if (source.FieldNumber == 16)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float normalDistance = source.ReadSingle();
				value.normalDistance = normalDistance;
			}
			else if (source.FieldNumber == 17)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float criticDistance = source.ReadSingle();
				value.criticDistance = criticDistance;
			}
			else if (source.FieldNumber == 18)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isCritic = source.ReadBoolean();
				value.isCritic = isCritic;
			}
			else if (source.FieldNumber == 19)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float criticalFactor = source.ReadSingle();
				value.criticalFactor = criticalFactor;
			}
			else if (source.FieldNumber == 20)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float basicCriticProbability = source.ReadSingle();
				value.basicCriticProbability = basicCriticProbability;
			}
			else if (source.FieldNumber == 21)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Repeated field. The entries are added to the list already on value, or to a new
				// list when that property is null.
				List<SkillsNatureStackState> list = value.criticProbabilityModificator ?? new List<SkillsNatureStackState>();
				// The field number is saved so the loop below knows which header to look for after
				// each entry.
				int fieldNumber = source.FieldNumber;
				// Each pass reads one length-prefixed entry. TryReadFieldHeader consumes the next
				// header only when it carries the same field number. Otherwise it leaves the
				// header for the outer loop. For example, three field-21 entries in a row are
				// added in one run of this loop.
				do
				{
					List<SkillsNatureStackState> list2 = list;
					SubItemToken token3 = ProtoReader.StartSubItem(source);
					// Null is passed so each entry is read into a fresh SkillsNatureStackState,
					// not merged into an earlier one.
					SkillsNatureStackState item = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token3, source);
					list2.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
			}
			else if (source.FieldNumber == 22)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same repeated-entry pattern as field 21, for criticDamageModificator.
				List<SkillsNatureStackState> list3 = value.criticDamageModificator ?? new List<SkillsNatureStackState>();
				int fieldNumber2 = source.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list4 = list3;
					SubItemToken token4 = ProtoReader.StartSubItem(source);
					SkillsNatureStackState item2 = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token4, source);
					list4.Add(item2);
				}
				while (source.TryReadFieldHeader(fieldNumber2));
			}
			else if (source.FieldNumber == 23)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float speed = source.ReadSingle();
				value.speed = speed;
			}
			else if (source.FieldNumber == 24)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float speedBonificationCombo = source.ReadSingle();
				value.speedBonificationCombo = speedBonificationCombo;
			}
			else if (source.FieldNumber == 25)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same repeated-entry pattern, for listSpeedModificatorSkill.
				List<SkillsNatureStackState> list5 = value.listSpeedModificatorSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber3 = source.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list6 = list5;
					SubItemToken token5 = ProtoReader.StartSubItem(source);
					SkillsNatureStackState item3 = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token5, source);
					list6.Add(item3);
				}
				while (source.TryReadFieldHeader(fieldNumber3));
			}
			else if (source.FieldNumber == 26)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float damage = source.ReadSingle();
				value.damage = damage;
			}
			else if (source.FieldNumber == 27)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float damageBonificationCombo = source.ReadSingle();
				value.damageBonificationCombo = damageBonificationCombo;
			}
			else if (source.FieldNumber == 28)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same repeated-entry pattern, for listDamageModificatorSkill.
				List<SkillsNatureStackState> list7 = value.listDamageModificatorSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber4 = source.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list8 = list7;
					SubItemToken token6 = ProtoReader.StartSubItem(source);
					SkillsNatureStackState item4 = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token6, source);
					list8.Add(item4);
				}
				while (source.TryReadFieldHeader(fieldNumber4));
			}
			else if (source.FieldNumber == 29)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same repeated-entry pattern, for listSlowSkill.
				List<SkillsNatureStackState> list9 = value.listSlowSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber5 = source.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list10 = list9;
					SubItemToken token7 = ProtoReader.StartSubItem(source);
					SkillsNatureStackState item5 = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token7, source);
					list10.Add(item5);
				}
				while (source.TryReadFieldHeader(fieldNumber5));
			}
			else if (source.FieldNumber == 30)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// Same repeated-entry pattern, for listLifeStealSkill.
				List<SkillsNatureStackState> list11 = value.listLifeStealSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber6 = source.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list12 = list11;
					SubItemToken token8 = ProtoReader.StartSubItem(source);
					SkillsNatureStackState item6 = Read((SkillsNatureStackState)null, source);
					ProtoReader.EndSubItem(token8, source);
					list12.Add(item6);
				}
				while (source.TryReadFieldHeader(fieldNumber6));
			}
			else if (source.FieldNumber == 31)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// The existing frostState is handed to its reader, and the result replaces it only
				// when non-null, the same as for position.
				FrostStateData frostState = value.frostState;
				SubItemToken token9 = ProtoReader.StartSubItem(source);
				FrostStateData frostStateData = Read(frostState, source);
				ProtoReader.EndSubItem(token9, source);
				if (frostStateData != null)
				{
					value.frostState = frostStateData;
				}
			}
			else if (source.FieldNumber == 32)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool stun = source.ReadBoolean();
				value.stun = stun;
			}
			else if (source.FieldNumber == 33)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool pierce = source.ReadBoolean();
				value.pierce = pierce;
			}
			else if (source.FieldNumber == 34)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool unblockable = source.ReadBoolean();
				value.unblockable = unblockable;
			}
			else if (source.FieldNumber == 35)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool unstoppable = source.ReadBoolean();
				value.unstoppable = unstoppable;
			}
			else if (source.FieldNumber == 36)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int currentCountPass = source.ReadInt32();
				value.currentCountPass = currentCountPass;
			}
			else if (source.FieldNumber == 37)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int currentStreak = source.ReadInt32();
				value.currentStreak = currentStreak;
			}
			else if (source.FieldNumber == 38)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isSend = source.ReadBoolean();
				value.isSend = isSend;
			}
			else if (source.FieldNumber == 39)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float yVelocity = source.ReadSingle();
				value.yVelocity = yVelocity;
			}
			else if (source.FieldNumber == 40)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// defaultDirection is read the same way as direction: merged with the current
				// value and kept only when non-null.
				Vector2 defaultDirection = value.defaultDirection;
				SubItemToken token10 = ProtoReader.StartSubItem(source);
				Vector2 vector8 = Read(defaultDirection, source);
				ProtoReader.EndSubItem(token10, source);
				if (vector8 != null)
				{
					value.defaultDirection = vector8;
				}
			}
			else if (source.FieldNumber == 41)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float baseAnimationTime = source.ReadSingle();
				value.baseAnimationTime = baseAnimationTime;
			}
			else if (source.FieldNumber == 42)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool increaseStreak = source.ReadBoolean();
				value.increaseStreak = increaseStreak;
			}
			else if (source.FieldNumber == 43)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				float correctLaunchHeight = source.ReadSingle();
				value.correctLaunchHeight = correctLaunchHeight;
			}
			else if (source.FieldNumber == 44)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int confirmationCompensation = source.ReadInt32();
				value.confirmationCompensation = confirmationCompensation;
			}
			else if (source.FieldNumber == 45)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isMultishot = source.ReadBoolean();
				value.isMultishot = isMultishot;
			}
			else if (source.FieldNumber == 46)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int index = source.ReadInt32();
				value.index = index;
			}
			else if (source.FieldNumber == 47)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool lastBall = source.ReadBoolean();
				value.lastBall = lastBall;
			}
			else if (source.FieldNumber == 48)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int count = source.ReadInt32();
				value.count = count;
			}
			else if (source.FieldNumber == 49)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// The decoded value is stored in skillValue and copied to multishotSkillType after
				// the switch.
				int num2 = source.ReadInt32();
				// Wire values for SkillType cover 0 to 10, then jump to 20, with -1 for Disabled.
				// Values 11 to 19 and any other unlisted value throw.
				switch (num2)
				{
				case -1:
					skillValue = SkillData.SkillType.Disabled;
					break;
				case 0:
					skillValue = SkillData.SkillType.All;
					break;
				case 1:
					skillValue = SkillData.SkillType.BasicOffensive;
					break;
				case 2:
					skillValue = SkillData.SkillType.BasicDefensive;
					break;
				case 3:
					skillValue = SkillData.SkillType.UltimateOffensive;
					break;
				case 4:
					skillValue = SkillData.SkillType.UltimateDefensive;
					break;
				case 5:
					skillValue = SkillData.SkillType.Special1;
					break;
				case 6:
					skillValue = SkillData.SkillType.Special2;
					break;
				case 7:
					skillValue = SkillData.SkillType.Aux1;
					break;
				case 8:
					skillValue = SkillData.SkillType.Aux2;
					break;
				case 9:
					skillValue = SkillData.SkillType.Aux3;
					break;
				case 10:
					skillValue = SkillData.SkillType.Aux4;
					break;
				case 20:
					skillValue = SkillData.SkillType.Arena;
					break;
				default:
					source.ThrowEnumException(typeof(SkillData.SkillType), num2);
					break;
				}
				// Assigned only after a wire value has matched a case.
				SkillData.SkillType multishotSkillType = skillValue;
				value.multishotSkillType = multishotSkillType;
			}
			else if (source.FieldNumber == 50)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isRecoilGoal = source.ReadBoolean();
				value.isRecoilGoal = isRecoilGoal;
			}
			else if (source.FieldNumber == 51)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool isRecoilGoalCritic = source.ReadBoolean();
				value.isRecoilGoalCritic = isRecoilGoalCritic;
			}
			else if (source.FieldNumber == 52)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				bool rareLaunch = source.ReadBoolean();
				value.rareLaunch = rareLaunch;
			}
			else if (source.FieldNumber == 53)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// goalData is read through the reader for the Data base type and then cast back.
				// If that reader returns some other Data subtype, the explicit cast throws an
				// InvalidCastException.
				GoalData currentGoalData = value.goalData;
				SubItemToken token11 = ProtoReader.StartSubItem(source);
				GoalData goalData = (GoalData)Read((Data)currentGoalData, source);
				ProtoReader.EndSubItem(token11, source);
				if (goalData != null)
				{
					value.goalData = goalData;
				}
			}
			else if (source.FieldNumber == 54)
			{
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				int idBall = source.ReadInt32();
				value.idBall = idBall;
			}
			else if (source.FieldNumber == 100)
			{
				// A base-class instance read so far is swapped for the subtype by Merge, which
				// carries the fields already read into the new object. Without this, the cast on
				// the next line would fail for a base HeroLaunchData. When value is null, the cast
				// passes null and the subtype reader creates the object.
				if (value != null && !(value is HeroNormalLaunchData))
				{
					HeroNormalLaunchData heroNormalLaunchData = new HeroNormalLaunchData();
					ProtoReader.NoteObject(heroNormalLaunchData, source);
					value = (HeroLaunchData)ProtoReader.Merge(source, value, heroNormalLaunchData);
				}
				SubItemToken token12 = ProtoReader.StartSubItem(source);
				HeroNormalLaunchData heroNormalLaunchData2 = Read((HeroNormalLaunchData)value, source);
				ProtoReader.EndSubItem(token12, source);
				// From here on, value is the subtype instance. Any base fields that follow in the
				// stream are set on it, so the caller gets the most-derived type.
				value = heroNormalLaunchData2;
			}
			else if (source.FieldNumber == 200)
			{
				// Same promotion as for field 100, but to HeroEffectLaunchData. If value is already a
				// different subtype, such as HeroNormalLaunchData, the check passes and the cast
				// on the next line throws.
				if (value != null && !(value is HeroEffectLaunchData))
				{
					HeroEffectLaunchData heroEffectLaunchData = new HeroEffectLaunchData();
					ProtoReader.NoteObject(heroEffectLaunchData, source);
					value = (HeroLaunchData)ProtoReader.Merge(source, value, heroEffectLaunchData);
				}
				SubItemToken token13 = ProtoReader.StartSubItem(source);
				HeroEffectLaunchData heroEffectLaunchData2 = Read((HeroEffectLaunchData)value, source);
				ProtoReader.EndSubItem(token13, source);
				value = heroEffectLaunchData2;
			}
			else if (source.FieldNumber == 300)
			{
				// Same promotion as for fields 100 and 200, this time to HeroParabolicLaunchData.
				// The instance returned by the subtype reader becomes value for the rest of the
				// loop.
				if (value != null && !(value is HeroParabolicLaunchData))
				{
					HeroParabolicLaunchData heroParabolicLaunchData = new HeroParabolicLaunchData();
					ProtoReader.NoteObject(heroParabolicLaunchData, source);
					value = (HeroLaunchData)ProtoReader.Merge(source, value, heroParabolicLaunchData);
				}
				SubItemToken token14 = ProtoReader.StartSubItem(source);
				HeroParabolicLaunchData heroParabolicLaunchData2 = Read((HeroParabolicLaunchData)value, source);
				ProtoReader.EndSubItem(token14, source);
				value = heroParabolicLaunchData2;
			}
			else
			{
				// An unknown field still causes the object to be created. SkipField then steps
				// past its payload, using its wire type, so the loop can go on to the next header.
				if (value == null)
				{
					value = new HeroLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
			}
		}
		// With no fields at all, an empty HeroLaunchData is returned, so callers never get null
		// back.
		if (value == null)
		{
			value = new HeroLaunchData();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes the one field of HeroNormalLaunchData. The check compares exact types, so an object
	/// of a class derived from HeroNormalLaunchData is rejected through ThrowUnexpectedSubtype
	/// rather than written.
	/// </summary>
	private static void Write(HeroNormalLaunchData value, ProtoWriter dest)
	{
		if (value.GetType() != typeof(HeroNormalLaunchData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(HeroNormalLaunchData), value.GetType());
		}
		// automatic is always written as field 1 with the varint wire type, even when it is false.
		// This matches the field-1 branch of the reader below.
		bool automatic = value.automatic;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(automatic, dest);
	}

	/// <summary>
	/// Reads the body of field 100 of a HeroLaunchData. It fills the promoted instance passed in,
	/// or a new HeroNormalLaunchData when value is null. Only field 1 is known, and any other field
	/// is skipped.
	/// </summary>
	private static HeroNormalLaunchData Read(HeroNormalLaunchData value, ProtoReader source)
	{
		while (source.ReadFieldHeader() > 0)
		{
			if (source.FieldNumber == 1)
			{
				if (value == null)
				{
					value = new HeroNormalLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				// A later field 1 in the same sub-item overwrites automatic.
				bool automatic = source.ReadBoolean();
				value.automatic = automatic;
			}
			else
			{
				// An unknown field still creates the object before SkipField steps past its
				// payload.
				if (value == null)
				{
					value = new HeroNormalLaunchData();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
			}
		}
		// An empty sub-item still produces an instance, so the base reader never assigns null to
		// value.
		if (value == null)
		{
			value = new HeroNormalLaunchData();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes HeroEffectLaunchData's two flags after the same exact-type check as the
	/// HeroNormalLaunchData writer, so a further-derived object is rejected.
	/// </summary>
	private static void Write(HeroEffectLaunchData value, ProtoWriter dest)
	{
		if (value.GetType() != typeof(HeroEffectLaunchData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(HeroEffectLaunchData), value.GetType());
		}
		// isClosedEffect goes out as field 1 and isUpForce as field 2, both as varint booleans,
		// and both are written even when false.
		bool isClosedEffect = value.isClosedEffect;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isClosedEffect, dest);
		bool isUpForce = value.isUpForce;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isUpForce, dest);
	}
}
}

using System.Collections.Generic;
using MessageData;
using ProtoBuf;
using ProtoBuf.Meta;
namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
	/// <summary>
	/// Reads one HeroLaunchData message, field by field, in any order. The object is created only
	/// when the first field arrives, unless the caller passes one to merge into. NoteObject
	/// registers each new object with the reader so that reference tracking can resolve it. The
	/// same check repeats in every branch because any field may come first.
	/// </summary>
	private static HeroLaunchData Read(HeroLaunchData a, ProtoReader b)
	{
		// These start at the enum default. Each switch below assigns them before use, because its
		// default case throws.
		HeroLaunchData.LaunchType defaultValue = default(HeroLaunchData.LaunchType);
		SkillData.SkillType skillValue = default(SkillData.SkillType);
		while (b.ReadFieldHeader() > 0)
		{
			if (b.FieldNumber == 1)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int player = b.ReadInt32();
				a.player = player;
			}
			else if (b.FieldNumber == 2)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int team = b.ReadInt32();
				a.team = team;
			}
			else if (b.FieldNumber == 3)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// The current value is passed in so that the nested reader can merge into it. It
				// is only replaced when the reader returns a non-null result.
				Vector3 vector = a.position;
				SubItemToken token = ProtoReader.StartSubItem(b);
				Vector3 vector2 = Read(vector, b);
				ProtoReader.EndSubItem(token, b);
				if (vector2 != null)
				{
					a.position = vector2;
				}
			}
			else if (b.FieldNumber == 4)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Nested message that merges into the existing direction, as with position.
				Vector2 vector4 = a.direction;
				SubItemToken token2 = ProtoReader.StartSubItem(b);
				Vector2 vector5 = Read(vector4, b);
				ProtoReader.EndSubItem(token2, b);
				if (vector5 != null)
				{
					a.direction = vector5;
				}
			}
			else if (b.FieldNumber == 5)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int num = b.ReadInt32();
				// Wire values map to LaunchType members one by one. There is no member for 4, so 4
				// and any other unlisted value throw instead of being stored. When adding a
				// member, add its case here and in the matching writer, or such messages stop
				// loading.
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
					b.ThrowEnumException(typeof(HeroLaunchData.LaunchType), num);
					break;
				}
				HeroLaunchData.LaunchType type = defaultValue;
				a.type = type;
			}
			else if (b.FieldNumber == 6)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isJumping = b.ReadBoolean();
				a.isJumping = isJumping;
			}
			else if (b.FieldNumber == 7)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isLaunchHero = b.ReadBoolean();
				a.isLaunchHero = isLaunchHero;
			}
			else if (b.FieldNumber == 8)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isImproved = b.ReadBoolean();
				a.isImproved = isImproved;
			}
			else if (b.FieldNumber == 9)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int bonusType = b.ReadInt32();
				a.bonusType = bonusType;
			}
			else if (b.FieldNumber == 10)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isPass = b.ReadBoolean();
				a.isPass = isPass;
			}
			else if (b.FieldNumber == 11)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isSkill = b.ReadBoolean();
				a.isSkill = isSkill;
			}
			else if (b.FieldNumber == 12)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool haveEffect = b.ReadBoolean();
				a.haveEffect = haveEffect;
			}
			else if (b.FieldNumber == 13)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool withAnimation = b.ReadBoolean();
				a.withAnimation = withAnimation;
			}
			else if (b.FieldNumber == 14)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float animationDuration = b.ReadSingle();
				a.animationDuration = animationDuration;
			}
			else if (b.FieldNumber == 15)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool playSound = b.ReadBoolean();
				a.playSound = playSound;
			}
			else if (b.FieldNumber == 16)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float normalDistance = b.ReadSingle();
				a.normalDistance = normalDistance;
			}
			else if (b.FieldNumber == 17)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float criticDistance = b.ReadSingle();
				a.criticDistance = criticDistance;
			}
			else if (b.FieldNumber == 18)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isCritic = b.ReadBoolean();
				a.isCritic = isCritic;
			}
			else if (b.FieldNumber == 19)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float criticalFactor = b.ReadSingle();
				a.criticalFactor = criticalFactor;
			}
			else if (b.FieldNumber == 20)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float basicCriticProbability = b.ReadSingle();
				a.basicCriticProbability = basicCriticProbability;
			}
			else if (b.FieldNumber == 21)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field. TryReadFieldHeader keeps reading consecutive entries with the
				// same number, and each item is appended after any items the target already holds.
				// For example, three entries in a row add three items in one pass.
				List<SkillsNatureStackState> list = a.criticProbabilityModificator ?? new List<SkillsNatureStackState>();
				int fieldNumber = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list2 = list;
					SubItemToken token3 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token3, b);
					list2.Add(item);
				}
				while (b.TryReadFieldHeader(fieldNumber));
			}
			else if (b.FieldNumber == 22)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field, read in the same way as field 21.
				List<SkillsNatureStackState> list3 = a.criticDamageModificator ?? new List<SkillsNatureStackState>();
				int fieldNumber2 = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list4 = list3;
					SubItemToken token4 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item2 = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token4, b);
					list4.Add(item2);
				}
				while (b.TryReadFieldHeader(fieldNumber2));
			}
			else if (b.FieldNumber == 23)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float speed = b.ReadSingle();
				a.speed = speed;
			}
			else if (b.FieldNumber == 24)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float speedBonificationCombo = b.ReadSingle();
				a.speedBonificationCombo = speedBonificationCombo;
			}
			else if (b.FieldNumber == 25)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field, read in the same way as field 21.
				List<SkillsNatureStackState> list5 = a.listSpeedModificatorSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber3 = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list6 = list5;
					SubItemToken token5 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item3 = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token5, b);
					list6.Add(item3);
				}
				while (b.TryReadFieldHeader(fieldNumber3));
			}
			else if (b.FieldNumber == 26)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float damage = b.ReadSingle();
				a.damage = damage;
			}
			else if (b.FieldNumber == 27)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float damageBonificationCombo = b.ReadSingle();
				a.damageBonificationCombo = damageBonificationCombo;
			}
			else if (b.FieldNumber == 28)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field, read in the same way as field 21.
				List<SkillsNatureStackState> list7 = a.listDamageModificatorSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber4 = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list8 = list7;
					SubItemToken token6 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item4 = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token6, b);
					list8.Add(item4);
				}
				while (b.TryReadFieldHeader(fieldNumber4));
			}
			else if (b.FieldNumber == 29)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field, read in the same way as field 21.
				List<SkillsNatureStackState> list9 = a.listSlowSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber5 = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list10 = list9;
					SubItemToken token7 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item5 = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token7, b);
					list10.Add(item5);
				}
				while (b.TryReadFieldHeader(fieldNumber5));
			}
			else if (b.FieldNumber == 30)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Repeated field, read in the same way as field 21.
				List<SkillsNatureStackState> list11 = a.listLifeStealSkill ?? new List<SkillsNatureStackState>();
				int fieldNumber6 = b.FieldNumber;
				do
				{
					List<SkillsNatureStackState> list12 = list11;
					SubItemToken token8 = ProtoReader.StartSubItem(b);
					SkillsNatureStackState item6 = Read((SkillsNatureStackState)null, b);
					ProtoReader.EndSubItem(token8, b);
					list12.Add(item6);
				}
				while (b.TryReadFieldHeader(fieldNumber6));
			}
			else if (b.FieldNumber == 31)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Nested message that merges into the existing frostState. A null result leaves
				// the field unchanged.
				FrostStateData frostState = a.frostState;
				SubItemToken token9 = ProtoReader.StartSubItem(b);
				FrostStateData frostStateData = Read(frostState, b);
				ProtoReader.EndSubItem(token9, b);
				if (frostStateData != null)
				{
					a.frostState = frostStateData;
				}
			}
			else if (b.FieldNumber == 32)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool stun = b.ReadBoolean();
				a.stun = stun;
			}
			else if (b.FieldNumber == 33)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool pierce = b.ReadBoolean();
				a.pierce = pierce;
			}
			else if (b.FieldNumber == 34)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool unblockable = b.ReadBoolean();
				a.unblockable = unblockable;
			}
			else if (b.FieldNumber == 35)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool unstoppable = b.ReadBoolean();
				a.unstoppable = unstoppable;
			}
			else if (b.FieldNumber == 36)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int currentCountPass = b.ReadInt32();
				a.currentCountPass = currentCountPass;
			}
			else if (b.FieldNumber == 37)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int currentStreak = b.ReadInt32();
				a.currentStreak = currentStreak;
			}
			else if (b.FieldNumber == 38)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isSend = b.ReadBoolean();
				a.isSend = isSend;
			}
			else if (b.FieldNumber == 39)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float yVelocity = b.ReadSingle();
				a.yVelocity = yVelocity;
			}
			else if (b.FieldNumber == 40)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				// Nested message that merges into the existing defaultDirection.
				Vector2 defaultDirection = a.defaultDirection;
				SubItemToken token10 = ProtoReader.StartSubItem(b);
				Vector2 vector8 = Read(defaultDirection, b);
				ProtoReader.EndSubItem(token10, b);
				if (vector8 != null)
				{
					a.defaultDirection = vector8;
				}
			}
			else if (b.FieldNumber == 41)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float baseAnimationTime = b.ReadSingle();
				a.baseAnimationTime = baseAnimationTime;
			}
			else if (b.FieldNumber == 42)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool increaseStreak = b.ReadBoolean();
				a.increaseStreak = increaseStreak;
			}
			else if (b.FieldNumber == 43)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				float correctLaunchHeight = b.ReadSingle();
				a.correctLaunchHeight = correctLaunchHeight;
			}
			else if (b.FieldNumber == 44)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int confirmationCompensation = b.ReadInt32();
				a.confirmationCompensation = confirmationCompensation;
			}
			else if (b.FieldNumber == 45)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isMultishot = b.ReadBoolean();
				a.isMultishot = isMultishot;
			}
			else if (b.FieldNumber == 46)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int index = b.ReadInt32();
				a.index = index;
			}
			else if (b.FieldNumber == 47)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool lastBall = b.ReadBoolean();
				a.lastBall = lastBall;
			}
			else if (b.FieldNumber == 48)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int count = b.ReadInt32();
				a.count = count;
			}
			else if (b.FieldNumber == 49)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int num2 = b.ReadInt32();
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
					b.ThrowEnumException(typeof(SkillData.SkillType), num2);
					break;
				}
				SkillData.SkillType multishotSkillType = skillValue;
				a.multishotSkillType = multishotSkillType;
			}
			else if (b.FieldNumber == 50)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isRecoilGoal = b.ReadBoolean();
				a.isRecoilGoal = isRecoilGoal;
			}
			else if (b.FieldNumber == 51)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool isRecoilGoalCritic = b.ReadBoolean();
				a.isRecoilGoalCritic = isRecoilGoalCritic;
			}
			else if (b.FieldNumber == 52)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool rareLaunch = b.ReadBoolean();
				a.rareLaunch = rareLaunch;
			}
			else if (b.FieldNumber == 53)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				GoalData currentGoalData = a.goalData;
				SubItemToken token11 = ProtoReader.StartSubItem(b);
				// Read through the Data reader, which may return another Data subtype. The cast to
				// GoalData throws if the stream holds a different one.
				GoalData goalData = (GoalData)Read((Data)currentGoalData, b);
				ProtoReader.EndSubItem(token11, b);
				if (goalData != null)
				{
					a.goalData = goalData;
				}
			}
			else if (b.FieldNumber == 54)
			{
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				int idBall = b.ReadInt32();
				a.idBall = idBall;
			}
			else if (b.FieldNumber == 100)
			{
				// A base-class instance read so far is swapped for the subtype by Merge, which
				// carries the fields already read into the new object. Without this, the cast on
				// the next line would fail for a base HeroLaunchData. When a is null, the cast
				// passes null and the subtype reader creates the object.
				if (a != null && !(a is HeroNormalLaunchData))
				{
					HeroNormalLaunchData heroNormalLaunchData = new HeroNormalLaunchData();
					ProtoReader.NoteObject(heroNormalLaunchData, b);
					a = (HeroLaunchData)ProtoReader.Merge(b, a, heroNormalLaunchData);
				}
				SubItemToken token12 = ProtoReader.StartSubItem(b);
				HeroNormalLaunchData heroNormalLaunchData2 = Read((HeroNormalLaunchData)a, b);
				ProtoReader.EndSubItem(token12, b);
				// From here on, a is the subtype instance. Any base fields that follow in the
				// stream are set on it, so the caller gets the most-derived type.
				a = heroNormalLaunchData2;
			}
			else if (b.FieldNumber == 200)
			{
				// Same promotion as for field 100, but to HeroEffectLaunchData. If a is already a
				// different subtype, such as HeroNormalLaunchData, the check passes and the cast
				// on the next line throws.
				if (a != null && !(a is HeroEffectLaunchData))
				{
					HeroEffectLaunchData heroEffectLaunchData = new HeroEffectLaunchData();
					ProtoReader.NoteObject(heroEffectLaunchData, b);
					a = (HeroLaunchData)ProtoReader.Merge(b, a, heroEffectLaunchData);
				}
				SubItemToken token13 = ProtoReader.StartSubItem(b);
				HeroEffectLaunchData heroEffectLaunchData2 = Read((HeroEffectLaunchData)a, b);
				ProtoReader.EndSubItem(token13, b);
				a = heroEffectLaunchData2;
			}
			else if (b.FieldNumber == 300)
			{
				// Same promotion as for field 100, but to HeroParabolicLaunchData. A stream should
				// carry at most one subtype field, because a second, different subtype makes the
				// cast throw.
				if (a != null && !(a is HeroParabolicLaunchData))
				{
					HeroParabolicLaunchData heroParabolicLaunchData = new HeroParabolicLaunchData();
					ProtoReader.NoteObject(heroParabolicLaunchData, b);
					a = (HeroLaunchData)ProtoReader.Merge(b, a, heroParabolicLaunchData);
				}
				SubItemToken token14 = ProtoReader.StartSubItem(b);
				HeroParabolicLaunchData heroParabolicLaunchData2 = Read((HeroParabolicLaunchData)a, b);
				ProtoReader.EndSubItem(token14, b);
				a = heroParabolicLaunchData2;
			}
			else
			{
				// Unknown fields are skipped, not rejected, so a message with newer field numbers
				// still loads. The object is still created, so it is non-null even when only
				// unknown fields were present.
				if (a == null)
				{
					a = new HeroLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				b.SkipField();
			}
		}
		// An empty message, or one with no fields, still yields a default instance and never null.
		if (a == null)
		{
			a = new HeroLaunchData();
			ProtoReader.NoteObject(a, b);
		}
		return a;
	}

	/// <summary>
	/// Writes only the subtype's own fields. The check on exact type rejects any further subclass,
	/// whose extra data this method could not encode.
	/// </summary>
	private static void Write(HeroNormalLaunchData a, ProtoWriter b)
	{
		if (a.GetType() != typeof(HeroNormalLaunchData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(HeroNormalLaunchData), a.GetType());
		}
		bool automatic = a.automatic;
		// Written even when false, so the field is always present in the output.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
		ProtoWriter.WriteBoolean(automatic, b);
	}

	/// <summary>
	/// Reads the fields of HeroNormalLaunchData inside its sub-item. When called from the base
	/// reader, a may already hold the base fields, which are kept. Unknown fields are skipped.
	/// </summary>
	private static HeroNormalLaunchData Read(HeroNormalLaunchData a, ProtoReader b)
	{
		while (b.ReadFieldHeader() > 0)
		{
			if (b.FieldNumber == 1)
			{
				if (a == null)
				{
					a = new HeroNormalLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				bool automatic = b.ReadBoolean();
				a.automatic = automatic;
			}
			else
			{
				if (a == null)
				{
					a = new HeroNormalLaunchData();
					ProtoReader.NoteObject(a, b);
				}
				b.SkipField();
			}
		}
		// An empty sub-item still produces an instance, so the base reader never assigns null to
		// a.
		if (a == null)
		{
			a = new HeroNormalLaunchData();
			ProtoReader.NoteObject(a, b);
		}
		return a;
	}

	/// <summary>
	/// Writes only the fields of HeroEffectLaunchData, and only for that exact type. Any subclass
	/// makes it throw.
	/// </summary>
	private static void Write(HeroEffectLaunchData a, ProtoWriter b)
	{
		if (a.GetType() != typeof(HeroEffectLaunchData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(HeroEffectLaunchData), a.GetType());
		}
		bool isClosedEffect = a.isClosedEffect;
		// Both flags are always written, in field order 1 and 2, even when false.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
		ProtoWriter.WriteBoolean(isClosedEffect, b);
		bool isUpForce = a.isUpForce;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
		ProtoWriter.WriteBoolean(isUpForce, b);
	}
}
}

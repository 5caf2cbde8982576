/*
 * Converts several MessageData types to and from the protocol buffer wire format using
 * protobuf-net's ProtoReader and ProtoWriter, as one part of a partial TypeModel. The message
 * writers for SkinData, SynchronizeData and TalentManager reject subclasses, then emit each field
 * under a fixed number and wire type, nesting Vector3 values as length-prefixed sub-items through
 * the Vector3 overloads of Write and Read. The message readers loop over field headers until the
 * reader reports 0, create and register the target object on first need, store known fields and
 * skip unknown ones. The enum pairs map each named member to a fixed integer and throw on anything
 * else. Each Read must use the same numbers and wire types as its Write.
 */
using MessageData;
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
	{
		/// <summary>
		/// Decodes a SkillsNatureStackState message into the passed instance, or into a new one
		/// when null. Field 1 fills id as a varint int32, fields 2 and 4 fill time and coef as
		/// 32-bit floats, and fields 3 and 5 fill the booleans removable and stackeable. Fields may
		/// arrive in any order; when a number repeats, the later value overwrites the earlier one.
		/// </summary>
		private static MessageData.SkillsNatureStackState Read(MessageData.SkillsNatureStackState instance, ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns 0 once the message or the current length-limited sub-item is
			// used up, which ends the loop; the wire type from the header is kept by the reader
			// for the following Read or Skip call.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				// The nested tests check 1 through 5 in turn, so only a number that matches none
				// of them reaches the innermost branch; field 7, for example, fails all five tests
				// and is skipped.
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									// Unknown fields still force an instance to exist, so a
									// message holding only fields this code does not know yields a
									// default-constructed object rather than null.
									if (instance == null)
									{
										MessageData.SkillsNatureStackState skillsNatureStackState = new MessageData.SkillsNatureStackState();
										// NoteObject registers the new object with the reader as
										// soon as it is created; every creation site in these
										// readers pairs construction with this call, and the two
										// should stay together.
										ProtoReader.NoteObject(skillsNatureStackState, source);
										instance = skillsNatureStackState;
									}
									// SkipField consumes the unknown field's payload according to
									// its wire type, leaving the reader positioned on the next
									// header.
									source.SkipField();
								}
								else
								{
									if (instance == null)
									{
										MessageData.SkillsNatureStackState skillsNatureStackState2 = new MessageData.SkillsNatureStackState();
										ProtoReader.NoteObject(skillsNatureStackState2, source);
										instance = skillsNatureStackState2;
									}
									instance.stackeable = source.ReadBoolean();
								}
							}
							else
							{
								if (instance == null)
								{
									MessageData.SkillsNatureStackState skillsNatureStackState3 = new MessageData.SkillsNatureStackState();
									ProtoReader.NoteObject(skillsNatureStackState3, source);
									instance = skillsNatureStackState3;
								}
								instance.coef = source.ReadSingle();
							}
						}
						else
						{
							if (instance == null)
							{
								MessageData.SkillsNatureStackState skillsNatureStackState4 = new MessageData.SkillsNatureStackState();
								ProtoReader.NoteObject(skillsNatureStackState4, source);
								instance = skillsNatureStackState4;
							}
							instance.removable = source.ReadBoolean();
						}
					}
					else
					{
						if (instance == null)
						{
							MessageData.SkillsNatureStackState skillsNatureStackState5 = new MessageData.SkillsNatureStackState();
							ProtoReader.NoteObject(skillsNatureStackState5, source);
							instance = skillsNatureStackState5;
						}
						instance.time = source.ReadSingle();
					}
				}
				else
				{
					if (instance == null)
					{
						MessageData.SkillsNatureStackState skillsNatureStackState6 = new MessageData.SkillsNatureStackState();
						ProtoReader.NoteObject(skillsNatureStackState6, source);
						instance = skillsNatureStackState6;
					}
					instance.id = source.ReadInt32();
				}
			}
			// If the loop ran zero times, a new object is still built here, so this method never
			// returns null; a non-null instance passed in comes back with only the fields present
			// in the stream changed.
			if (instance == null)
			{
				MessageData.SkillsNatureStackState skillsNatureStackState7 = new MessageData.SkillsNatureStackState();
				ProtoReader.NoteObject(skillsNatureStackState7, source);
				instance = skillsNatureStackState7;
			}
			return instance;
		}

		/// <summary>
		/// Encodes SkinData as six varint int32 fields numbered 1 to 6 in the order head, chest,
		/// arms, leg, item, body. Every field is written even when it is 0, so the output carries
		/// all six headers. Each header byte is the field number shifted left three bits with wire
		/// type 0; field 6 gives 6 &lt;&lt; 3 = 48. A piece value of 5 takes one byte, 300 takes
		/// two, and a negative value takes ten as a sign-extended varint.
		/// </summary>
		private static void Write(MessageData.SkinData instance, ProtoWriter dest)
		{
			// The check is on the exact runtime type: an instance of a class derived from SkinData
			// makes ThrowUnexpectedSubtype throw before any byte is written, instead of being
			// encoded as plain SkinData.
			if (instance.GetType() != typeof(MessageData.SkinData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SkinData), instance.GetType());
			}
			int headPiece = instance.HeadPiece;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(headPiece, dest);
			int chestPiece = instance.ChestPiece;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(chestPiece, dest);
			int armsPiece = instance.ArmsPiece;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(armsPiece, dest);
			int legPiece = instance.LegPiece;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(legPiece, dest);
			int itemPiece = instance.ItemPiece;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(itemPiece, dest);
			int bodyPiece = instance.BodyPiece;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(bodyPiece, dest);
		}

		/// <summary>
		/// Reads fields 1 to 6 back into the same six properties the writer used, so the numbers
		/// here and in the SkinData Write must change together. Any field numbered above 6 is
		/// skipped, so a stream with extra fields still decodes.
		/// </summary>
		private static MessageData.SkinData Read(MessageData.SkinData instance, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										// Reached by every number other than 1 through 6; the
										// instance is created first so that a message of only
										// unknown fields still produces an object.
										if (instance == null)
										{
											MessageData.SkinData skinData = new MessageData.SkinData();
											ProtoReader.NoteObject(skinData, source);
											instance = skinData;
										}
										source.SkipField();
									}
									else
									{
										if (instance == null)
										{
											MessageData.SkinData skinData2 = new MessageData.SkinData();
											ProtoReader.NoteObject(skinData2, source);
											instance = skinData2;
										}
										instance.BodyPiece = source.ReadInt32();
									}
								}
								else
								{
									if (instance == null)
									{
										MessageData.SkinData skinData3 = new MessageData.SkinData();
										ProtoReader.NoteObject(skinData3, source);
										instance = skinData3;
									}
									instance.ItemPiece = source.ReadInt32();
								}
							}
							else
							{
								if (instance == null)
								{
									MessageData.SkinData skinData4 = new MessageData.SkinData();
									ProtoReader.NoteObject(skinData4, source);
									instance = skinData4;
								}
								instance.LegPiece = source.ReadInt32();
							}
						}
						else
						{
							if (instance == null)
							{
								MessageData.SkinData skinData5 = new MessageData.SkinData();
								ProtoReader.NoteObject(skinData5, source);
								instance = skinData5;
							}
							instance.ArmsPiece = source.ReadInt32();
						}
					}
					else
					{
						if (instance == null)
						{
							MessageData.SkinData skinData6 = new MessageData.SkinData();
							ProtoReader.NoteObject(skinData6, source);
							instance = skinData6;
						}
						instance.ChestPiece = source.ReadInt32();
					}
				}
				else
				{
					if (instance == null)
					{
						MessageData.SkinData skinData7 = new MessageData.SkinData();
						ProtoReader.NoteObject(skinData7, source);
						instance = skinData7;
					}
					instance.HeadPiece = source.ReadInt32();
				}
			}
			// An empty SkinData message decodes to a new SkinData whose properties keep their
			// default values.
			if (instance == null)
			{
				MessageData.SkinData skinData8 = new MessageData.SkinData();
				ProtoReader.NoteObject(skinData8, source);
				instance = skinData8;
			}
			return instance;
		}

		/// <summary>
		/// Writes a StateEvent under field 1 as a varint, mapping None, Enable, Disable, Clear,
		/// Inmune and Finish to 0 through 5. Each number is a literal chosen per member rather than
		/// a cast, so the wire value does not depend on the enum's underlying values.
		/// </summary>
		private static void Write(MessageData.StateData.StateEvent value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			// The comparisons run member by member; for example Inmune reaches the literal 4 only
			// after failing the tests for None, Enable, Disable and Clear.
			if (value != MessageData.StateData.StateEvent.None)
			{
				if (value != MessageData.StateData.StateEvent.Enable)
				{
					if (value != MessageData.StateData.StateEvent.Disable)
					{
						if (value != MessageData.StateData.StateEvent.Clear)
						{
							if (value != MessageData.StateData.StateEvent.Inmune)
							{
								if (value != MessageData.StateData.StateEvent.Finish)
								{
									// A value outside the six named members, such as one made by
									// casting an arbitrary int, makes ThrowEnumException throw;
									// the field header above has already been written by then.
									ProtoWriter.ThrowEnumException(dest, value);
								}
								else
								{
									ProtoWriter.WriteInt32(5, dest);
								}
							}
							else
							{
								ProtoWriter.WriteInt32(4, dest);
							}
						}
						else
						{
							ProtoWriter.WriteInt32(3, dest);
						}
					}
					else
					{
						ProtoWriter.WriteInt32(2, dest);
					}
				}
				else
				{
					ProtoWriter.WriteInt32(1, dest);
				}
			}
			else
			{
				ProtoWriter.WriteInt32(0, dest);
			}
		}

		/// <summary>
		/// Inverse of the StateEvent writer: reads one varint and maps 0 through 5 back to the same
		/// members, so the two methods must list identical pairs.
		/// </summary>
		private static MessageData.StateData.StateEvent Read(MessageData.StateData.StateEvent value, ProtoReader source)
		{
			MessageData.StateData.StateEvent result = default(MessageData.StateData.StateEvent);
			int num = source.ReadInt32();
			switch (num)
			{
			case 0:
				result = MessageData.StateData.StateEvent.None;
				break;
			case 1:
				result = MessageData.StateData.StateEvent.Enable;
				break;
			case 2:
				result = MessageData.StateData.StateEvent.Disable;
				break;
			case 3:
				result = MessageData.StateData.StateEvent.Clear;
				break;
			case 4:
				result = MessageData.StateData.StateEvent.Inmune;
				break;
			case 5:
				result = MessageData.StateData.StateEvent.Finish;
				break;
			// Any other number, for example 6, throws through the reader instead of yielding an
			// unnamed enum value.
			default:
				source.ThrowEnumException(typeof(MessageData.StateData.StateEvent), num);
				break;
			}
			return result;
		}

		/// <summary>
		/// Accelerate is sent as 0, the varint that is cheapest to encode. Adding a member means
		/// adding a case here and in Read with the next free number, currently 17. Reusing a number
		/// would make older peers decode it as a different state.
		/// </summary>
		private static void Write(MessageData.StateData.Type value, ProtoWriter dest)
		{
			// The value goes under field 1 as a varint; every wire number below is under 128, so
			// each member costs one byte after the header.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value)
			{
			case MessageData.StateData.Type.Accelerate:
				ProtoWriter.WriteInt32(0, dest);
				return;
			case MessageData.StateData.Type.Drunk:
				ProtoWriter.WriteInt32(1, dest);
				return;
			case MessageData.StateData.Type.Fear:
				ProtoWriter.WriteInt32(2, dest);
				return;
			case MessageData.StateData.Type.Felled:
				ProtoWriter.WriteInt32(3, dest);
				return;
			case MessageData.StateData.Type.Modified:
				ProtoWriter.WriteInt32(4, dest);
				return;
			case MessageData.StateData.Type.Root:
				ProtoWriter.WriteInt32(5, dest);
				return;
			case MessageData.StateData.Type.Silence:
				ProtoWriter.WriteInt32(6, dest);
				return;
			case MessageData.StateData.Type.Slow:
				ProtoWriter.WriteInt32(7, dest);
				return;
			case MessageData.StateData.Type.Stun:
				ProtoWriter.WriteInt32(8, dest);
				return;
			case MessageData.StateData.Type.Confused:
				ProtoWriter.WriteInt32(9, dest);
				return;
			case MessageData.StateData.Type.Frost:
				ProtoWriter.WriteInt32(10, dest);
				return;
			case MessageData.StateData.Type.Weak:
				ProtoWriter.WriteInt32(11, dest);
				return;
			case MessageData.StateData.Type.Drain:
				ProtoWriter.WriteInt32(12, dest);
				return;
			case MessageData.StateData.Type.EnergyRegMod:
				ProtoWriter.WriteInt32(13, dest);
				return;
			case MessageData.StateData.Type.StaminaRegMod:
				ProtoWriter.WriteInt32(14, dest);
				return;
			case MessageData.StateData.Type.Untraceable:
				ProtoWriter.WriteInt32(15, dest);
				return;
			case MessageData.StateData.Type.Tenacity:
				ProtoWriter.WriteInt32(16, dest);
				return;
			// A value matching no case throws through ThrowEnumException rather than being written
			// as its raw number.
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				return;
			}
		}

		/// <summary>
		/// Reads the varint produced by the Type writer and maps 0 through 16 back onto the same
		/// members; both switches must list identical pairs, or a value changes meaning across a
		/// round trip, for example 8 must stay Stun on both sides.
		/// </summary>
		private static MessageData.StateData.Type Read(MessageData.StateData.Type value, ProtoReader source)
		{
			MessageData.StateData.Type result = default(MessageData.StateData.Type);
			int num = source.ReadInt32();
			switch (num)
			{
			case 0:
				result = MessageData.StateData.Type.Accelerate;
				break;
			case 1:
				result = MessageData.StateData.Type.Drunk;
				break;
			case 2:
				result = MessageData.StateData.Type.Fear;
				break;
			case 3:
				result = MessageData.StateData.Type.Felled;
				break;
			case 4:
				result = MessageData.StateData.Type.Modified;
				break;
			case 5:
				result = MessageData.StateData.Type.Root;
				break;
			case 6:
				result = MessageData.StateData.Type.Silence;
				break;
			case 7:
				result = MessageData.StateData.Type.Slow;
				break;
			case 8:
				result = MessageData.StateData.Type.Stun;
				break;
			case 9:
				result = MessageData.StateData.Type.Confused;
				break;
			case 10:
				result = MessageData.StateData.Type.Frost;
				break;
			case 11:
				result = MessageData.StateData.Type.Weak;
				break;
			case 12:
				result = MessageData.StateData.Type.Drain;
				break;
			case 13:
				result = MessageData.StateData.Type.EnergyRegMod;
				break;
			case 14:
				result = MessageData.StateData.Type.StaminaRegMod;
				break;
			case 15:
				result = MessageData.StateData.Type.Untraceable;
				break;
			case 16:
				result = MessageData.StateData.Type.Tenacity;
				break;
			// A number of 17 or more, or a negative one, throws instead of producing an unnamed
			// Type value.
			default:
				source.ThrowEnumException(typeof(MessageData.StateData.Type), num);
				break;
			}
			return result;
		}

		/// <summary>
		/// Encodes SynchronizeData as up to eleven numbered fields. step is a varint; time, delay,
		/// realDelay, speed, speedCoef, currentStamina and currentEnergy are Fixed32 floats taking
		/// four bytes plus a one-byte header each, so those seven always cost 35 bytes.
		/// targetPosition, direction and velocity are Vector3 sub-messages written only when not
		/// null.
		/// </summary>
		private static void Write(MessageData.SynchronizeData instance, ProtoWriter dest)
		{
			if (instance.GetType() != typeof(MessageData.SynchronizeData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.SynchronizeData), instance.GetType());
			}
			// step is a varint, so a step of 1000 takes two bytes after its one-byte header.
			int step = instance.step;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(step, dest);
			float time = instance.time;
			// Fixed32 is wire type 5, so this header byte is 2 << 3 | 5 = 21.
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(time, dest);
			float delay = instance.delay;
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(delay, dest);
			float realDelay = instance.realDelay;
			ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(realDelay, dest);
			MessageData.Vector3 targetPosition = instance.targetPosition;
			// A null vector is left out entirely; on decoding, the absent field leaves the
			// target's current value untouched rather than clearing it.
			if (targetPosition != null)
			{
				// Wire type String marks a length-delimited payload, giving a header of 5 << 3 | 2
				// = 42; StartSubItem and EndSubItem surround the nested Vector3 write so its byte
				// length is placed in front of it.
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(targetPosition, dest);
				MessageDataSerializer.Write(targetPosition, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			MessageData.Vector3 direction = instance.direction;
			if (direction != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				SubItemToken token2 = ProtoWriter.StartSubItem(direction, dest);
				MessageDataSerializer.Write(direction, dest);
				ProtoWriter.EndSubItem(token2, dest);
			}
			float speed = instance.speed;
			ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(speed, dest);
			float speedCoef = instance.speedCoef;
			ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(speedCoef, dest);
			MessageData.Vector3 velocity = instance.velocity;
			if (velocity != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
				SubItemToken token3 = ProtoWriter.StartSubItem(velocity, dest);
				MessageDataSerializer.Write(velocity, dest);
				ProtoWriter.EndSubItem(token3, dest);
			}
			// Stamina and energy come last as fields 10 and 11; their headers are still one byte,
			// since field numbers up to 15 fit in a single tag byte.
			float currentStamina = instance.currentStamina;
			ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(currentStamina, dest);
			float currentEnergy = instance.currentEnergy;
			ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(currentEnergy, dest);
		}

		/// <summary>
		/// Decodes SynchronizeData with a switch over field numbers 1 to 11, matching the writer's
		/// numbering; floats are read with ReadSingle and step with ReadInt32.
		/// </summary>
		private static MessageData.SynchronizeData Read(MessageData.SynchronizeData instance, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				// token and vector are shared by the three vector cases; each of those cases
				// assigns both before using them, so nothing carries over between iterations.
				SubItemToken token;
				MessageData.Vector3 vector;
				switch (num)
				{
				case 1:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData, source);
						instance = synchronizeData;
					}
					instance.step = source.ReadInt32();
					break;
				case 2:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData2 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData2, source);
						instance = synchronizeData2;
					}
					instance.time = source.ReadSingle();
					break;
				case 3:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData3 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData3, source);
						instance = synchronizeData3;
					}
					instance.delay = source.ReadSingle();
					break;
				case 4:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData4 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData4, source);
						instance = synchronizeData4;
					}
					instance.realDelay = source.ReadSingle();
					break;
				case 5:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData5 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData5, source);
						instance = synchronizeData5;
					}
					// StartSubItem reads the length prefix and limits the reader to it, so the
					// nested Read stops at the end of the vector instead of running into the outer
					// message; EndSubItem must follow to restore the outer limit.
					token = ProtoReader.StartSubItem(source);
					// The current targetPosition is handed to the Vector3 Read, and whatever it
					// returns is stored; the assignment is skipped when it returns null.
					vector = MessageDataSerializer.Read(instance.targetPosition, source);
					ProtoReader.EndSubItem(token, source);
					if (vector != null)
					{
						instance.targetPosition = vector;
					}
					break;
				case 6:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData6 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData6, source);
						instance = synchronizeData6;
					}
					token = ProtoReader.StartSubItem(source);
					// Same sub-item pattern as field 5, applied to direction.
					vector = MessageDataSerializer.Read(instance.direction, source);
					ProtoReader.EndSubItem(token, source);
					if (vector != null)
					{
						instance.direction = vector;
					}
					break;
				case 7:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData7 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData7, source);
						instance = synchronizeData7;
					}
					instance.speed = source.ReadSingle();
					break;
				case 8:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData8 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData8, source);
						instance = synchronizeData8;
					}
					instance.speedCoef = source.ReadSingle();
					break;
				case 9:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData9 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData9, source);
						instance = synchronizeData9;
					}
					token = ProtoReader.StartSubItem(source);
					// Same sub-item pattern as field 5, applied to velocity.
					vector = MessageDataSerializer.Read(instance.velocity, source);
					ProtoReader.EndSubItem(token, source);
					if (vector != null)
					{
						instance.velocity = vector;
					}
					break;
				case 10:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData10 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData10, source);
						instance = synchronizeData10;
					}
					instance.currentStamina = source.ReadSingle();
					break;
				case 11:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData11 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData11, source);
						instance = synchronizeData11;
					}
					instance.currentEnergy = source.ReadSingle();
					break;
				// Any number not listed, including any above 11, is skipped after the instance is
				// made to exist.
				default:
					if (instance == null)
					{
						MessageData.SynchronizeData synchronizeData12 = new MessageData.SynchronizeData();
						ProtoReader.NoteObject(synchronizeData12, source);
						instance = synchronizeData12;
					}
					source.SkipField();
					break;
				}
			}
			// A message with no fields still decodes to a new SynchronizeData with default values.
			if (instance == null)
			{
				MessageData.SynchronizeData synchronizeData13 = new MessageData.SynchronizeData();
				ProtoReader.NoteObject(synchronizeData13, source);
				instance = synchronizeData13;
			}
			return instance;
		}

		/// <summary>
		/// Encodes TalentManager as ten boolean fields. Odd numbers hold the build1 flags and even
		/// numbers the build2 flags, in the order basic offensive, basic defensive, ultimate
		/// offensive, ultimate defensive, special. Each boolean is a one-byte varint of 0 or 1
		/// after a one-byte header, so the encoded message is always 20 bytes.
		/// </summary>
		private static void Write(MessageData.TalentManager instance, ProtoWriter dest)
		{
			if (instance.GetType() != typeof(MessageData.TalentManager))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(MessageData.TalentManager), instance.GetType());
			}
			bool build1BasicOffensive = instance.build1BasicOffensive;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build1BasicOffensive, dest);
			bool build2BasicOffensive = instance.build2BasicOffensive;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build2BasicOffensive, dest);
			bool build1BasicDefensive = instance.build1BasicDefensive;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build1BasicDefensive, dest);
			bool build2BasicDefensive = instance.build2BasicDefensive;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build2BasicDefensive, dest);
			bool build1UltimateOffensive = instance.build1UltimateOffensive;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build1UltimateOffensive, dest);
			bool build2UltimateOffensive = instance.build2UltimateOffensive;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build2UltimateOffensive, dest);
			bool build1UltimateDefensive = instance.build1UltimateDefensive;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build1UltimateDefensive, dest);
			bool build2UltimateDefensive = instance.build2UltimateDefensive;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build2UltimateDefensive, dest);
			bool build1Special = instance.build1Special;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build1Special, dest);
			bool build2Special = instance.build2Special;
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(build2Special, dest);
		}

		/// <summary>
		/// Reads fields 1 to 10 back into the ten flags. The first test splits the numbers into 1
		/// to 5 and the rest, so each half checks at most five numbers before falling through to
		/// the skip.
		/// </summary>
		private static MessageData.TalentManager Read(MessageData.TalentManager instance, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num <= 5)
				{
					if (num == 1)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager, source);
							instance = talentManager;
						}
						instance.build1BasicOffensive = source.ReadBoolean();
						// continue returns to the header loop; without it, control would fall
						// through to the SkipField call below and act on a field whose value was
						// already consumed.
						continue;
					}
					if (num == 2)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager2 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager2, source);
							instance = talentManager2;
						}
						instance.build2BasicOffensive = source.ReadBoolean();
						continue;
					}
					if (num == 3)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager3 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager3, source);
							instance = talentManager3;
						}
						instance.build1BasicDefensive = source.ReadBoolean();
						continue;
					}
					if (num == 4)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager4 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager4, source);
							instance = talentManager4;
						}
						instance.build2BasicDefensive = source.ReadBoolean();
						continue;
					}
					if (num == 5)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager5 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager5, source);
							instance = talentManager5;
						}
						instance.build1UltimateOffensive = source.ReadBoolean();
						continue;
					}
				}
				else
				{
					if (num == 6)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager6 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager6, source);
							instance = talentManager6;
						}
						instance.build2UltimateOffensive = source.ReadBoolean();
						continue;
					}
					if (num == 7)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager7 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager7, source);
							instance = talentManager7;
						}
						instance.build1UltimateDefensive = source.ReadBoolean();
						continue;
					}
					if (num == 8)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager8 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager8, source);
							instance = talentManager8;
						}
						instance.build2UltimateDefensive = source.ReadBoolean();
						continue;
					}
					if (num == 9)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager9 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager9, source);
							instance = talentManager9;
						}
						instance.build1Special = source.ReadBoolean();
						continue;
					}
					if (num == 10)
					{
						if (instance == null)
						{
							MessageData.TalentManager talentManager10 = new MessageData.TalentManager();
							ProtoReader.NoteObject(talentManager10, source);
							instance = talentManager10;
						}
						instance.build2Special = source.ReadBoolean();
						continue;
					}
				}
				// Reached by any number that matched none of the tests in its half, such as 11
				// from the upper half; the lower half cannot get here, since the loop only runs
				// for numbers above 0.
				if (instance == null)
				{
					MessageData.TalentManager talentManager11 = new MessageData.TalentManager();
					ProtoReader.NoteObject(talentManager11, source);
					instance = talentManager11;
				}
				source.SkipField();
			}
			// An empty message produces a new TalentManager whose flags all keep their default
			// values.
			if (instance == null)
			{
				MessageData.TalentManager talentManager12 = new MessageData.TalentManager();
				ProtoReader.NoteObject(talentManager12, source);
				instance = talentManager12;
			}
			return instance;
		}

		/// <summary>
		/// These wire numbers run in their own order and do not follow the TalentManager field
		/// numbers. For example, wire 1 is OffensiveBasicBuild2 while field 2 is
		/// build2BasicOffensive, so neither numbering can be computed from the other.
		/// </summary>
		private static void Write(MessageData.TalentManager.BuildType value, ProtoWriter dest)
		{
			// The build goes under field 1 as a one-byte varint from 0 to 9.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value)
			{
			case MessageData.TalentManager.BuildType.OffensiveBasicBuild1:
				ProtoWriter.WriteInt32(0, dest);
				return;
			case MessageData.TalentManager.BuildType.OffensiveBasicBuild2:
				ProtoWriter.WriteInt32(1, dest);
				return;
			case MessageData.TalentManager.BuildType.DefensiveBasicBuild1:
				ProtoWriter.WriteInt32(2, dest);
				return;
			case MessageData.TalentManager.BuildType.DefensiveBasicBuild2:
				ProtoWriter.WriteInt32(3, dest);
				return;
			case MessageData.TalentManager.BuildType.OffensiveUltimateBuild1:
				ProtoWriter.WriteInt32(4, dest);
				return;
			case MessageData.TalentManager.BuildType.OffensiveUltimateBuild2:
				ProtoWriter.WriteInt32(5, dest);
				return;
			case MessageData.TalentManager.BuildType.DefensiveUltimateBuild1:
				ProtoWriter.WriteInt32(6, dest);
				return;
			case MessageData.TalentManager.BuildType.DefensiveUltimateBuild2:
				ProtoWriter.WriteInt32(7, dest);
				return;
			case MessageData.TalentManager.BuildType.SpecialBuild1:
				ProtoWriter.WriteInt32(8, dest);
				return;
			case MessageData.TalentManager.BuildType.SpecialBuild2:
				ProtoWriter.WriteInt32(9, dest);
				return;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				return;
			}
		}

		/// <summary>
		/// Reads one varint and maps 0 through 9 back onto the ten BuildType members, mirroring the
		/// writer, so the pairs in both switches must stay identical.
		/// </summary>
		private static MessageData.TalentManager.BuildType Read(MessageData.TalentManager.BuildType value, ProtoReader source)
		{
			MessageData.TalentManager.BuildType result = default(MessageData.TalentManager.BuildType);
			int num = source.ReadInt32();
			switch (num)
			{
			case 0:
				result = MessageData.TalentManager.BuildType.OffensiveBasicBuild1;
				break;
			case 1:
				result = MessageData.TalentManager.BuildType.OffensiveBasicBuild2;
				break;
			case 2:
				result = MessageData.TalentManager.BuildType.DefensiveBasicBuild1;
				break;
			case 3:
				result = MessageData.TalentManager.BuildType.DefensiveBasicBuild2;
				break;
			case 4:
				result = MessageData.TalentManager.BuildType.OffensiveUltimateBuild1;
				break;
			case 5:
				result = MessageData.TalentManager.BuildType.OffensiveUltimateBuild2;
				break;
			case 6:
				result = MessageData.TalentManager.BuildType.DefensiveUltimateBuild1;
				break;
			case 7:
				result = MessageData.TalentManager.BuildType.DefensiveUltimateBuild2;
				break;
			case 8:
				result = MessageData.TalentManager.BuildType.SpecialBuild1;
				break;
			case 9:
				result = MessageData.TalentManager.BuildType.SpecialBuild2;
				break;
			// Any other number, for example 10, throws through the reader instead of yielding an
			// unnamed BuildType.
			default:
				source.ThrowEnumException(typeof(MessageData.TalentManager.BuildType), num);
				break;
			}
			return result;
		}
}
}

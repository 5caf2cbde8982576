/*
 * Decodes a SkillData message from a protobuf-net ProtoReader and encodes a GoalData message to a
 * ProtoWriter, as members of a TypeModel subclass. The reader loops over field headers and
 * dispatches on field number. Scalars and checked enums are stored directly, nested messages go
 * through other Read overloads between StartSubItem and EndSubItem, and repeated fields are
 * accepted packed or unpacked. Unhandled field numbers are skipped. The writer emits fields 1
 * through 23 in ascending order, writing every scalar even at its default and omitting only a null
 * position.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using MessageData;

namespace MessageDataSerializer {
public sealed partial class MessageDataSerializer : TypeModel
{
	/// <summary>
	/// Reads one SkillData from the current message or sub-item and returns it. If the caller
	/// passes an existing instance, fields found on the wire overwrite it and nested messages are
	/// merged into the values it already holds. If it passes null, an instance is created at the
	/// first field header or, for an empty message, at the end. Fields may arrive in any order. A
	/// scalar field number that appears twice simply overwrites the earlier value, so the last
	/// occurrence wins.
	/// </summary>
	private static SkillData Read(SkillData _vSkillData, ProtoReader _vReaderProto)
	{
		// These start at their defaults only so the compiler sees them as assigned. Each enum case
		// overwrites the local before it is stored, and the default branch throws, so an unlisted
		// value is never written to the object.
		SkillData.SkillType _eNewSkillType = default(SkillData.SkillType);
		SkillData.EventType _eNewEventType = default(SkillData.EventType);
		SkillData.DestroyType _eNewDestroyType = default(SkillData.DestroyType);
		int _iValue;
		int fieldNumber;
		// ReadFieldHeader yields 0 when the current message or length-limited sub-item is used up,
		// which ends the loop. Every handled case ends in continue, so only the default branch
		// reaches the SkipField below.
		while ((fieldNumber = _vReaderProto.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					// Every case begins with this lazy creation, so the object exists no matter
					// which field comes first. NoteObject records the new instance with the reader
					// right after construction, before any value or nested message is read into
					// it.
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// Enums travel as plain varint integers. The switch accepts only values equal
					// to one of the thirteen SkillType members listed, and any other number
					// becomes an exception through ThrowEnumException instead of an undefined enum
					// value being stored.
					_iValue = _vReaderProto.ReadInt32();
					switch (_iValue)
					{
						case (int)SkillData.SkillType.Disabled: _eNewSkillType = SkillData.SkillType.Disabled; break;
						case (int)SkillData.SkillType.All: _eNewSkillType = SkillData.SkillType.All; break;
						case (int)SkillData.SkillType.BasicOffensive: _eNewSkillType = SkillData.SkillType.BasicOffensive; break;
						case (int)SkillData.SkillType.BasicDefensive: _eNewSkillType = SkillData.SkillType.BasicDefensive; break;
						case (int)SkillData.SkillType.UltimateOffensive: _eNewSkillType = SkillData.SkillType.UltimateOffensive; break;
						case (int)SkillData.SkillType.UltimateDefensive: _eNewSkillType = SkillData.SkillType.UltimateDefensive; break;
						case (int)SkillData.SkillType.Special1: _eNewSkillType = SkillData.SkillType.Special1; break;
						case (int)SkillData.SkillType.Special2: _eNewSkillType = SkillData.SkillType.Special2; break;
						case (int)SkillData.SkillType.Aux1: _eNewSkillType = SkillData.SkillType.Aux1; break;
						case (int)SkillData.SkillType.Aux2: _eNewSkillType = SkillData.SkillType.Aux2; break;
						case (int)SkillData.SkillType.Aux3: _eNewSkillType = SkillData.SkillType.Aux3; break;
						case (int)SkillData.SkillType.Aux4: _eNewSkillType = SkillData.SkillType.Aux4; break;
						case (int)SkillData.SkillType.Arena: _eNewSkillType = SkillData.SkillType.Arena; break;
						default: _vReaderProto.ThrowEnumException(typeof(SkillData.SkillType), _iValue); break;
					}
					_vSkillData.skillType = _eNewSkillType;
					continue;
				case 2:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// Same check as field 1, here against the nineteen EventType members listed;
					// any other number throws.
					_iValue = _vReaderProto.ReadInt32();
					switch (_iValue)
					{
						case (int)SkillData.EventType.None: _eNewEventType = SkillData.EventType.None; break;
						case (int)SkillData.EventType.StartSkill: _eNewEventType = SkillData.EventType.StartSkill; break;
						case (int)SkillData.EventType.Cast: _eNewEventType = SkillData.EventType.Cast; break;
						case (int)SkillData.EventType.Launch: _eNewEventType = SkillData.EventType.Launch; break;
						case (int)SkillData.EventType.Action: _eNewEventType = SkillData.EventType.Action; break;
						case (int)SkillData.EventType.Spawn: _eNewEventType = SkillData.EventType.Spawn; break;
						case (int)SkillData.EventType.Cancel: _eNewEventType = SkillData.EventType.Cancel; break;
						case (int)SkillData.EventType.DespawnTime: _eNewEventType = SkillData.EventType.DespawnTime; break;
						case (int)SkillData.EventType.Despawn: _eNewEventType = SkillData.EventType.Despawn; break;
						case (int)SkillData.EventType.Aim: _eNewEventType = SkillData.EventType.Aim; break;
						case (int)SkillData.EventType.Interact: _eNewEventType = SkillData.EventType.Interact; break;
						case (int)SkillData.EventType.FinishTimer: _eNewEventType = SkillData.EventType.FinishTimer; break;
						case (int)SkillData.EventType.EndSkill: _eNewEventType = SkillData.EventType.EndSkill; break;
						case (int)SkillData.EventType.Destroy: _eNewEventType = SkillData.EventType.Destroy; break;
						case (int)SkillData.EventType.StopSkill: _eNewEventType = SkillData.EventType.StopSkill; break;
						case (int)SkillData.EventType.ConfirmInteract: _eNewEventType = SkillData.EventType.ConfirmInteract; break;
						case (int)SkillData.EventType.CancelInteract: _eNewEventType = SkillData.EventType.CancelInteract; break;
						case (int)SkillData.EventType.Register: _eNewEventType = SkillData.EventType.Register; break;
						case (int)SkillData.EventType.Talent: _eNewEventType = SkillData.EventType.Talent; break;
						default: _vReaderProto.ThrowEnumException(typeof(SkillData.EventType), _iValue); break;
					}
					_vSkillData.eventType = _eNewEventType;
					continue;
				case 3:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					// DestroyType accepts only Hero and Other. Any other number throws.
					switch (_iValue)
					{
						case (int)SkillData.DestroyType.Hero: _eNewDestroyType = SkillData.DestroyType.Hero; break;
						case (int)SkillData.DestroyType.Other: _eNewDestroyType = SkillData.DestroyType.Other; break;
						default: _vReaderProto.ThrowEnumException(typeof(SkillData.DestroyType), _iValue); break;
					}
					_vSkillData.destroyType = _eNewDestroyType;
					continue;
				case 4:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					// Fields 4 to 9, 14, 36 and 37 are plain int32 varints stored without any
					// range check, so zero or negative values pass through unchanged.
					_vSkillData.index = _iValue;
					continue;
				case 5:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.characterNumber = _iValue;
					continue;
				case 6:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.playerOwner = _iValue;
					continue;
				case 7:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.teamOwner = _iValue;
					continue;
				case 8:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.playerAffected = _iValue;
					continue;
				case 9:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.teamAffected = _iValue;
					continue;
				case 10:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// _bChanneling is declared here and reused as scratch for every later boolean
					// field (11, 12, 15 to 19 and 38 to 40). A variable declared in one switch
					// section is in scope for the whole switch block, so later cases can assign it
					// without redeclaring it.
					bool _bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.channeling = _bChanneling;
					continue;
				case 11:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.customActivated = _bChanneling;
					continue;
				case 12:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.customTalent = _bChanneling;
					continue;
				case 13:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// The current fromState is passed in so the nested Read can merge into it
					// instead of always building a new object. StartSubItem limits the reader to
					// the length-prefixed nested message and EndSubItem returns to the outer one;
					// both must run, in this order, before the next header is read. The general
					// Data overload does the read and its result is cast back, so an object of
					// another type would raise InvalidCastException.
					StateData fromState = _vSkillData.fromState;
					SubItemToken token = ProtoReader.StartSubItem(_vReaderProto);
					StateData readFromState = (StateData)Read((Data)fromState, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					StateData newFromState = readFromState;
					// A null result leaves the existing fromState in place instead of clearing it.
					if (newFromState != null)
					{
						_vSkillData.fromState = newFromState;
					}
					continue;
				case 14:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.targetID = _iValue;
					continue;
				case 15:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isBlocking = _bChanneling;
					continue;
				case 16:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isDashing = _bChanneling;
					continue;
				case 17:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isUnstoppable = _bChanneling;
					continue;
				case 18:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isStun = _bChanneling;
					continue;
				case 19:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isBallPierce = _bChanneling;
					continue;
				case 20:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// Vector3 is a reference type here, since it is compared with null. It gets
					// the same merge-into-existing treatment as fromState and reuses the token
					// declared in case 13.
					Vector3 sourcePosition = _vSkillData.sourcePosition;
					token = ProtoReader.StartSubItem(_vReaderProto);
					Vector3 readSourcePosition = Read(sourcePosition, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					Vector3 newSourcePosition = readSourcePosition;
					if (newSourcePosition != null)
					{
						_vSkillData.sourcePosition = newSourcePosition;
					}
					continue;
				case 21:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					Vector3 targetPosition = _vSkillData.targetPosition;
					token = ProtoReader.StartSubItem(_vReaderProto);
					Vector3 readTargetPosition = Read(targetPosition, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					Vector3 newTargetPosition = readTargetPosition;
					if (newTargetPosition != null)
					{
						_vSkillData.targetPosition = newTargetPosition;
					}
					continue;
				case 22:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					Vector3 sourceVelocity = _vSkillData.sourceVelocity;
					token = ProtoReader.StartSubItem(_vReaderProto);
					Vector3 readSourceVelocity = Read(sourceVelocity, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					Vector3 newSourceVelocity = readSourceVelocity;
					if (newSourceVelocity != null)
					{
						_vSkillData.sourceVelocity = newSourceVelocity;
					}
					continue;
				case 23:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					Vector3 singleVector3 = _vSkillData.singleVector3;
					token = ProtoReader.StartSubItem(_vReaderProto);
					Vector3 readSingleVector3 = Read(singleVector3, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					Vector3 newSingleVector3 = readSingleVector3;
					if (newSingleVector3 != null)
					{
						_vSkillData.singleVector3 = newSingleVector3;
					}
					continue;
				case 24:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// The three launch-data fields, 24 to 26, follow the same merge pattern
					// through the Data overload, each result cast to its own type.
					HeroNormalLaunchData heroNormalLaunchData = _vSkillData.normalLaunchData;
					token = ProtoReader.StartSubItem(_vReaderProto);
					HeroNormalLaunchData readNormalLaunchData = (HeroNormalLaunchData)Read((Data)heroNormalLaunchData, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					HeroNormalLaunchData newNormalLaunchData = readNormalLaunchData;
					if (newNormalLaunchData != null)
					{
						_vSkillData.normalLaunchData = newNormalLaunchData;
					}
					continue;
				case 25:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					HeroParabolicLaunchData heroParabolicLaunchData = _vSkillData.parabolicLaunchData;
					token = ProtoReader.StartSubItem(_vReaderProto);
					HeroParabolicLaunchData readParabolicLaunchData = (HeroParabolicLaunchData)Read((Data)heroParabolicLaunchData, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					HeroParabolicLaunchData newParabolicLaunchData = readParabolicLaunchData;
					if (newParabolicLaunchData != null)
					{
						_vSkillData.parabolicLaunchData = newParabolicLaunchData;
					}
					continue;
				case 26:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					HeroEffectLaunchData heroEffectLaunchData = _vSkillData.effectLaunchData;
					token = ProtoReader.StartSubItem(_vReaderProto);
					HeroEffectLaunchData readEffectLaunchData = (HeroEffectLaunchData)Read((Data)heroEffectLaunchData, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					HeroEffectLaunchData newEffectLaunchData = readEffectLaunchData;
					if (newEffectLaunchData != null)
					{
						_vSkillData.effectLaunchData = newEffectLaunchData;
					}
					continue;
				case 27:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// A repeated int32 can arrive in two encodings, and both are accepted. Packed
					// form has WireType.String: one header, then a length-prefixed run of varints
					// read until HasSubValue finds the block used up. Unpacked form has one header
					// per element. For example, [3, 5] unpacked is two field-27 entries, while
					// packed it is a single field-27 entry two bytes long. Elements are appended
					// after any already in the list.
					List<int> groupIndex = _vSkillData.groupIndex;
					if (groupIndex == null)
					{
						groupIndex = new List<int>();
					}
					if (_vReaderProto.WireType != WireType.String)
					{
						// The field number is captured before the loop because TryReadFieldHeader
						// compares each following header with it. It consumes that header only on
						// a match, so a different field is left for the outer loop.
						int groupIndexField = _vReaderProto.FieldNumber;
						do
						{
							groupIndex.Add(_vReaderProto.ReadInt32());
						}
						while (_vReaderProto.TryReadFieldHeader(groupIndexField));
					}
					else
					{
						token = ProtoReader.StartSubItem(_vReaderProto);
						while (ProtoReader.HasSubValue(WireType.Variant, _vReaderProto))
						{
							groupIndex.Add(_vReaderProto.ReadInt32());
						}
						ProtoReader.EndSubItem(token, _vReaderProto);
					}
					continue;
				case 28:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<Vector3> groupPositions = _vSkillData.groupPositions;
					if (groupPositions == null)
					{
						groupPositions = new List<Vector3>();
					}
					// Message elements cannot be packed, so only the one-header-per-element form
					// is read. Each element starts from null, so Read builds a fresh Vector3 for
					// every entry instead of merging into one already in the list.
					int groupPositionsField = _vReaderProto.FieldNumber;
					do
					{
						SubItemToken groupPositionToken = ProtoReader.StartSubItem(_vReaderProto);
						Vector3 groupPosition = Read((Vector3)null, _vReaderProto);
						ProtoReader.EndSubItem(groupPositionToken, _vReaderProto);
						groupPositions.Add(groupPosition);
					}
					while (_vReaderProto.TryReadFieldHeader(groupPositionsField));
					continue;
				case 29:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<Vector3> groupTargetsPositions = _vSkillData.groupTargetsPositions;
					if (groupTargetsPositions == null)
					{
						groupTargetsPositions = new List<Vector3>();
					}
					int groupTargetsPositionsField = _vReaderProto.FieldNumber;
					do
					{
						SubItemToken groupTargetPositionToken = ProtoReader.StartSubItem(_vReaderProto);
						Vector3 groupTargetPosition = Read((Vector3)null, _vReaderProto);
						ProtoReader.EndSubItem(groupTargetPositionToken, _vReaderProto);
						groupTargetsPositions.Add(groupTargetPosition);
					}
					while (_vReaderProto.TryReadFieldHeader(groupTargetsPositionsField));
					continue;
				case 30:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<Vector3> groupTargetsDirections = _vSkillData.groupTargetsDirections;
					if (groupTargetsDirections == null)
					{
						groupTargetsDirections = new List<Vector3>();
					}
					int groupTargetsDirectionsField = _vReaderProto.FieldNumber;
					do
					{
						SubItemToken groupTargetDirectionToken = ProtoReader.StartSubItem(_vReaderProto);
						Vector3 groupTargetDirection = Read((Vector3)null, _vReaderProto);
						ProtoReader.EndSubItem(groupTargetDirectionToken, _vReaderProto);
						groupTargetsDirections.Add(groupTargetDirection);
					}
					while (_vReaderProto.TryReadFieldHeader(groupTargetsDirectionsField));
					continue;
				case 31:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<int> groupTargetPlayerNumber = _vSkillData.groupTargetPlayerNumber;
					if (groupTargetPlayerNumber == null)
					{
						groupTargetPlayerNumber = new List<int>();
					}
					if (_vReaderProto.WireType != WireType.String)
					{
						int groupTargetPlayerNumberField = _vReaderProto.FieldNumber;
						do
						{
							groupTargetPlayerNumber.Add(_vReaderProto.ReadInt32());
						}
						while (_vReaderProto.TryReadFieldHeader(groupTargetPlayerNumberField));
					}
					else
					{
						token = ProtoReader.StartSubItem(_vReaderProto);
						while (ProtoReader.HasSubValue(WireType.Variant, _vReaderProto))
						{
							groupTargetPlayerNumber.Add(_vReaderProto.ReadInt32());
						}
						ProtoReader.EndSubItem(token, _vReaderProto);
					}
					continue;
				case 32:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<int> groupIdBalls = _vSkillData.groupIdBalls;
					if (groupIdBalls == null)
					{
						groupIdBalls = new List<int>();
					}
					if (_vReaderProto.WireType != WireType.String)
					{
						int groupIdBallsField = _vReaderProto.FieldNumber;
						do
						{
							groupIdBalls.Add(_vReaderProto.ReadInt32());
						}
						while (_vReaderProto.TryReadFieldHeader(groupIdBallsField));
					}
					else
					{
						token = ProtoReader.StartSubItem(_vReaderProto);
						while (ProtoReader.HasSubValue(WireType.Variant, _vReaderProto))
						{
							groupIdBalls.Add(_vReaderProto.ReadInt32());
						}
						ProtoReader.EndSubItem(token, _vReaderProto);
					}
					continue;
				case 33:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// Floats use the same two encodings, but each packed element is a fixed
					// four-byte value, so HasSubValue is asked about Fixed32 instead of Variant. A
					// packed block eight bytes long therefore yields two floats.
					List<float> groupFloats = _vSkillData.groupFloats;
					if (groupFloats == null)
					{
						groupFloats = new List<float>();
					}
					if (_vReaderProto.WireType != WireType.String)
					{
						int groupFloatsField = _vReaderProto.FieldNumber;
						do
						{
							groupFloats.Add(_vReaderProto.ReadSingle());
						}
						while (_vReaderProto.TryReadFieldHeader(groupFloatsField));
					}
					else
					{
						token = ProtoReader.StartSubItem(_vReaderProto);
						while (ProtoReader.HasSubValue(WireType.Fixed32, _vReaderProto))
						{
							groupFloats.Add(_vReaderProto.ReadSingle());
						}
						ProtoReader.EndSubItem(token, _vReaderProto);
					}
					continue;
				case 34:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					List<SkillModificatorRef> modifiers = _vSkillData.modifiers;
					if (modifiers == null)
					{
						modifiers = new List<SkillModificatorRef>();
					}
					// Modifier entries are read through the BaseRef overload with a null start and
					// cast to SkillModificatorRef, so each list entry is a new object.
					int modifiersField = _vReaderProto.FieldNumber;
					do
					{
						SubItemToken modifierToken = ProtoReader.StartSubItem(_vReaderProto);
						SkillModificatorRef modifier = (SkillModificatorRef)Read((BaseRef)null, _vReaderProto);
						ProtoReader.EndSubItem(modifierToken, _vReaderProto);
						modifiers.Add(modifier);
					}
					while (_vReaderProto.TryReadFieldHeader(modifiersField));
					continue;
				case 35:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					// Same merge-into-existing pattern as fromState, through the Data overload and
					// a cast to ModifierData.
					ModifierData modifierData = _vSkillData.modifierData;
					token = ProtoReader.StartSubItem(_vReaderProto);
					ModifierData readModifierData = (ModifierData)Read((Data)modifierData, _vReaderProto);
					ProtoReader.EndSubItem(token, _vReaderProto);
					ModifierData newModifierData = readModifierData;
					if (newModifierData != null)
					{
						_vSkillData.modifierData = newModifierData;
					}
					continue;
				case 36:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.idBall = _iValue;
					continue;
				case 37:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_iValue = _vReaderProto.ReadInt32();
					_vSkillData.numLaunchs = _iValue;
					continue;
				case 38:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.isLastBallToLaunch = _bChanneling;
					continue;
				case 39:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.needCreateBall = _bChanneling;
					continue;
				case 40:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					_bChanneling = _vReaderProto.ReadBoolean();
					_vSkillData.appliedStopSkill = _bChanneling;
					continue;
				// Unknown field numbers still create the instance, so a message made only of
				// unknown fields still returns a non-null object. The break then leads to
				// SkipField.
				default:
					if (_vSkillData == null)
					{
						_vSkillData = new SkillData();
						ProtoReader.NoteObject(_vSkillData, _vReaderProto);
					}
					break;
			}
			// SkipField discards the value of the header just read according to its wire type,
			// leaving the reader on the next header. Without it the unknown payload would be
			// misread as a header.
			_vReaderProto.SkipField();
		}
		// This is reached only when the message had no fields at all, as with a zero-length
		// sub-item. A caller that passed null then gets a default SkillData instead of null.
		if (_vSkillData == null)
		{
			_vSkillData = new SkillData();
			ProtoReader.NoteObject(_vSkillData, _vReaderProto);
		}
		return _vSkillData;
	}

	/// <summary>
	/// Writes every GoalData field as a protobuf field in ascending number order. The exact-type
	/// check rejects subclasses through ThrowUnexpectedSubtype, because only GoalData's own fields
	/// are written here. No field is skipped for holding its default, so a zero hp or a false
	/// isCritic still costs a header and a value on the wire.
	/// </summary>
	private static void Write(GoalData data, ProtoWriter writer)
    {
        if (data.GetType() != typeof(GoalData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GoalData), data.GetType());
        }
        GoalData.AfterGoalAction afterGoalAction = data.afterGoalAction;
        // afterGoalAction is written as an explicit number for each member: None 0, Serve 1,
        // NextRound 2, EndGame 3. These literals do not depend on the enum's underlying values.
        // For example, EndGame writes varint 3, and any other value goes to ThrowEnumException.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (afterGoalAction)
        {
            case (GoalData.AfterGoalAction.None):
            {
                ProtoWriter.WriteInt32(0, writer);
                break;
            }
            case (GoalData.AfterGoalAction.Serve):
            {
                ProtoWriter.WriteInt32(1, writer);
                break;
            }
            case (GoalData.AfterGoalAction.NextRound):
            {
                ProtoWriter.WriteInt32(2, writer);
                break;
            }
            case (GoalData.AfterGoalAction.EndGame):
            {
                ProtoWriter.WriteInt32(3, writer);
                break;
            }
            default:
            {
                ProtoWriter.ThrowEnumException(writer, afterGoalAction);
                break;
            }
        }
        // The int fields 2 to 5 and 20 to 23 use the Variant wire type. Under protobuf's int32
        // encoding a negative value such as a -1 index takes ten bytes, while small non-negative
        // values take one.
        int idRpcGoal = data.idRpcGoal;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(idRpcGoal, writer);
        int goalNumber = data.goalNumber;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(goalNumber, writer);
        int playerNumber = data.playerNumber;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(playerNumber, writer);
        int teamNumber = data.teamNumber;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
        ProtoWriter.WriteInt32(teamNumber, writer);
        // Booleans go out as varints 0 or 1 under the Variant wire type.
        bool islastLaunchBlock = data.islastLaunchBlock;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(islastLaunchBlock, writer);
        Vector3 position = data.position;
        // A null position produces no field 7 at all. For a present one, StartSubItem opens a
        // length-prefixed nested message, the Vector3 overload of Write fills it, and EndSubItem
        // closes it and completes the length. The three calls must stay paired and in this order.
        if (position != null)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(position, writer);
            Write(position, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Floats use Fixed32, so each takes exactly four bytes after its header whatever its
        // value, zero included.
        float hp = data.hp;
        ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(hp, writer);
        float shield = data.shield;
        ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(shield, writer);
        float damage = data.damage;
        ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(damage, writer);
        float damageCoef = data.damageCoef;
        ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(damageCoef, writer);
        bool isCritic = data.isCritic;
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isCritic, writer);
        bool isServe = data.isServe;
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isServe, writer);
        bool isFake = data.isFake;
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isFake, writer);
        bool isScorer = data.isScorer;
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isScorer, writer);
        bool preventFinish = data.preventFinish;
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(preventFinish, writer);
        float wasLifeSteal = data.wasLifeSteal;
        ProtoWriter.WriteFieldHeader(17, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(wasLifeSteal, writer);
        float newLifeStealHP = data.newLifeStealHP;
        ProtoWriter.WriteFieldHeader(18, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(newLifeStealHP, writer);
        float lifeStealModifier = data.lifeStealModifier;
        ProtoWriter.WriteFieldHeader(19, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(lifeStealModifier, writer);
        int currentStreak = data.currentStreak;
        ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
        ProtoWriter.WriteInt32(currentStreak, writer);
        int index = data.index;
        ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
        ProtoWriter.WriteInt32(index, writer);
        int idBall = data.idBall;
        ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
        ProtoWriter.WriteInt32(idBall, writer);
        int launchApplyFrameDelay = data.launchApplyFrameDelay;
        ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
        ProtoWriter.WriteInt32(launchApplyFrameDelay, writer);
    }
}
}

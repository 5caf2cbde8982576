#pragma warning disable CS1591, CS0612, CS3021
namespace MessageData
{

  /// <summary>
  /// Fields 1 to 40 are written inside the nested message that Data opens under include number 500,
  /// so they cannot clash with Data's own fields 1 to 8. Changing any number here stops older
  /// messages from being read into the same members.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SkillData")]
  [global::System.Serializable]
  public class SkillData : global::MessageData.Data
  {

    /// <summary>
    /// The enum goes on the wire as a plain varint of its numeric value. IsRequired makes the
    /// serializer write it even when it holds the default. SkillType.Disabled is -1, so like any
    /// negative int32 varint it takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SkillData.SkillType skillType
    {
      get { return _skillType; }
      set { _skillType = value; }
    }
    private SkillData.SkillType _skillType;

    /// <summary>
    /// A fresh SkillData holds 0 here, and no EventType member has that value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SkillData.EventType eventType
    {
      get { return _eventType; }
      set { _eventType = value; }
    }
    private SkillData.EventType _eventType;

    /// <summary>
    /// An unset destroyType reads as Hero, the member whose value is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"destroyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SkillData.DestroyType destroyType
    {
      get { return _destroyType; }
      set { _destroyType = value; }
    }
    private SkillData.DestroyType _destroyType;

    /// <summary>
    /// Int members with TwosComplement are plain varints. A small non-negative value such as 5
    /// takes one byte, while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _index;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"characterNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int characterNumber
    {
      get { return _characterNumber; }
      set { _characterNumber = value; }
    }
    private int _characterNumber;

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"playerOwner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playerOwner
    {
      get { return _playerOwner; }
      set { _playerOwner = value; }
    }
    private int _playerOwner;

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"teamOwner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamOwner
    {
      get { return _teamOwner; }
      set { _teamOwner = value; }
    }
    private int _teamOwner;

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"playerAffected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playerAffected
    {
      get { return _playerAffected; }
      set { _playerAffected = value; }
    }
    private int _playerAffected;

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"teamAffected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamAffected
    {
      get { return _teamAffected; }
      set { _teamAffected = value; }
    }
    private int _teamAffected;

    /// <summary>
    /// Default-format booleans are written as a one-byte varint, 0 or 1. Because they are required,
    /// false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"channeling", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool channeling
    {
      get { return _channeling; }
      set { _channeling = value; }
    }
    private bool _channeling;

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"customActivated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool customActivated
    {
      get { return _customActivated; }
      set { _customActivated = value; }
    }
    private bool _customActivated;

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"customTalent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool customTalent
    {
      get { return _customTalent; }
      set { _customTalent = value; }
    }
    private bool _customTalent;

    /// <summary>
    /// This member and the other class-typed members below (positions, launch payloads,
    /// modifierData) have no initializer, so they stay null on a new instance until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"fromState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.StateData fromState
    {
      get { return _fromState; }
      set { _fromState = value; }
    }
    private global::MessageData.StateData _fromState;

    /// <summary>
    /// Field numbers up to 15 get a one-byte tag; from 16 on the tag takes two bytes. For example,
    /// isDashing at 16 costs three bytes even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"targetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetID
    {
      get { return _targetID; }
      set { _targetID = value; }
    }
    private int _targetID;

    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"isBlocking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBlocking
    {
      get { return _isBlocking; }
      set { _isBlocking = value; }
    }
    private bool _isBlocking;

    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"isDashing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isDashing
    {
      get { return _isDashing; }
      set { _isDashing = value; }
    }
    private bool _isDashing;

    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"isUnstoppable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isUnstoppable
    {
      get { return _isUnstoppable; }
      set { _isUnstoppable = value; }
    }
    private bool _isUnstoppable;

    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"isStun", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isStun
    {
      get { return _isStun; }
      set { _isStun = value; }
    }
    private bool _isStun;

    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"isBallPierce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBallPierce
    {
      get { return _isBallPierce; }
      set { _isBallPierce = value; }
    }
    private bool _isBallPierce;

    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"sourcePosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.Vector3 sourcePosition
    {
      get { return _sourcePosition; }
      set { _sourcePosition = value; }
    }
    private global::MessageData.Vector3 _sourcePosition;

    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"targetPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.Vector3 targetPosition
    {
      get { return _targetPosition; }
      set { _targetPosition = value; }
    }
    private global::MessageData.Vector3 _targetPosition;

    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"sourceVelocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.Vector3 sourceVelocity
    {
      get { return _sourceVelocity; }
      set { _sourceVelocity = value; }
    }
    private global::MessageData.Vector3 _sourceVelocity;

    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"singleVector3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.Vector3 singleVector3
    {
      get { return _singleVector3; }
      set { _singleVector3 = value; }
    }
    private global::MessageData.Vector3 _singleVector3;

    /// <summary>
    /// The normal, parabolic and effect payloads each have their own field number, 24 to 26, so one
    /// message can hold all three at once.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"normalLaunchData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.HeroNormalLaunchData normalLaunchData
    {
      get { return _normalLaunchData; }
      set { _normalLaunchData = value; }
    }
    private global::MessageData.HeroNormalLaunchData _normalLaunchData;

    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"parabolicLaunchData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.HeroParabolicLaunchData parabolicLaunchData
    {
      get { return _parabolicLaunchData; }
      set { _parabolicLaunchData = value; }
    }
    private global::MessageData.HeroParabolicLaunchData _parabolicLaunchData;

    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"effectLaunchData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.HeroEffectLaunchData effectLaunchData
    {
      get { return _effectLaunchData; }
      set { _effectLaunchData = value; }
    }
    private global::MessageData.HeroEffectLaunchData _effectLaunchData;

    /// <summary>
    /// The group lists have only getters and are created with the object, so inside this class they
    /// are never null. A reader fills them by adding to the existing list. They are not required,
    /// so an empty list writes nothing, and they are not packed, so each element carries its own
    /// tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, Name=@"groupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupIndex
    {
      get { return _groupIndex; }
    }
    private readonly global::System.Collections.Generic.List<int> _groupIndex = new global::System.Collections.Generic.List<int>();

    /// <summary>
    /// Each group list is serialized on its own. Element order within a list is kept, but nothing
    /// checks that two lists have the same count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, Name=@"groupPositions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MessageData.Vector3> groupPositions
    {
      get { return _groupPositions; }
    }
    private readonly global::System.Collections.Generic.List<global::MessageData.Vector3> _groupPositions = new global::System.Collections.Generic.List<global::MessageData.Vector3>();

    [global::ProtoBuf.ProtoMember(29, Name=@"groupTargetsPositions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MessageData.Vector3> groupTargetsPositions
    {
      get { return _groupTargetsPositions; }
    }
    private readonly global::System.Collections.Generic.List<global::MessageData.Vector3> _groupTargetsPositions = new global::System.Collections.Generic.List<global::MessageData.Vector3>();

    [global::ProtoBuf.ProtoMember(30, Name=@"groupTargetsDirections", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MessageData.Vector3> groupTargetsDirections
    {
      get { return _groupTargetsDirections; }
    }
    private readonly global::System.Collections.Generic.List<global::MessageData.Vector3> _groupTargetsDirections = new global::System.Collections.Generic.List<global::MessageData.Vector3>();

    [global::ProtoBuf.ProtoMember(31, Name=@"groupTargetPlayerNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupTargetPlayerNumber
    {
      get { return _groupTargetPlayerNumber; }
    }
    private readonly global::System.Collections.Generic.List<int> _groupTargetPlayerNumber = new global::System.Collections.Generic.List<int>();

    [global::ProtoBuf.ProtoMember(32, Name=@"groupIdBalls", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupIdBalls
    {
      get { return _groupIdBalls; }
    }
    private readonly global::System.Collections.Generic.List<int> _groupIdBalls = new global::System.Collections.Generic.List<int>();

    /// <summary>
    /// FixedSize writes each float as four bytes. Since the list is unpacked, three floats at field
    /// 33 cost three two-byte tags plus 12 data bytes, 18 bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33, Name=@"groupFloats", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public global::System.Collections.Generic.List<float> groupFloats
    {
      get { return _groupFloats; }
    }
    private readonly global::System.Collections.Generic.List<float> _groupFloats = new global::System.Collections.Generic.List<float>();

    /// <summary>
    /// The elements are declared as SkillModificatorRef, so each one carries SkillRef's skillType
    /// and index along with the modifier's own type and state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34, Name=@"modifiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MessageData.SkillModificatorRef> modifiers
    {
      get { return _modifiers; }
    }
    private readonly global::System.Collections.Generic.List<global::MessageData.SkillModificatorRef> _modifiers = new global::System.Collections.Generic.List<global::MessageData.SkillModificatorRef>();

    /// <summary>
    /// ModifierData is itself a Data subtype under include number 700. This nested value therefore
    /// carries its own delay and clock fields, separate from the ones on this SkillData.
    /// </summary>
    [global::ProtoBuf.ProtoMember(35, IsRequired = true, Name=@"modifierData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.ModifierData modifierData
    {
      get { return _modifierData; }
      set { _modifierData = value; }
    }
    private global::MessageData.ModifierData _modifierData;

    /// <summary>
    /// This single ball id is a separate member from the groupIdBalls list at field 32; each is
    /// written independently.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"idBall", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int idBall
    {
      get { return _idBall; }
      set { _idBall = value; }
    }
    private int _idBall;

    [global::ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"numLaunchs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int numLaunchs
    {
      get { return _numLaunchs; }
      set { _numLaunchs = value; }
    }
    private int _numLaunchs;

    /// <summary>
    /// Required flags 38 to 40 are always written. With two-byte tags and one-byte values, the
    /// three cost 9 bytes even when all are false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(38, IsRequired = true, Name=@"isLastBallToLaunch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLastBallToLaunch
    {
      get { return _isLastBallToLaunch; }
      set { _isLastBallToLaunch = value; }
    }
    private bool _isLastBallToLaunch;

    [global::ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"needCreateBall", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool needCreateBall
    {
      get { return _needCreateBall; }
      set { _needCreateBall = value; }
    }
    private bool _needCreateBall;

    [global::ProtoBuf.ProtoMember(40, IsRequired = true, Name=@"appliedStopSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool appliedStopSkill
    {
      get { return _appliedStopSkill; }
      set { _appliedStopSkill = value; }
    }
    private bool _appliedStopSkill;

    /// <summary>
    /// Each member maps to the wire number in its ProtoEnum Value. A new member needs a Value that
    /// no other member uses.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DestroyType")]
    public enum DestroyType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Hero", Value=0)]
      Hero = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Other", Value=1)]
      Other = 1
    }
  
    /// <summary>
    /// Wire values equal the C# values, 1 through 19. Reordering members changes nothing on the
    /// wire, but changing a Value changes what stored or incoming messages decode to.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EventType")]
    public enum EventType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"None", Value=1)]
      None = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"StartSkill", Value=2)]
      StartSkill = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Cast", Value=3)]
      Cast = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Launch", Value=4)]
      Launch = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Action", Value=5)]
      Action = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Spawn", Value=6)]
      Spawn = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Cancel", Value=7)]
      Cancel = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DespawnTime", Value=8)]
      DespawnTime = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Despawn", Value=9)]
      Despawn = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Aim", Value=10)]
      Aim = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Interact", Value=11)]
      Interact = 11,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FinishTimer", Value=12)]
      FinishTimer = 12,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EndSkill", Value=13)]
      EndSkill = 13,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Destroy", Value=14)]
      Destroy = 14,
            
      [global::ProtoBuf.ProtoEnum(Name=@"StopSkill", Value=15)]
      StopSkill = 15,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ConfirmInteract", Value=16)]
      ConfirmInteract = 16,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CancelInteract", Value=17)]
      CancelInteract = 17,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Register", Value=18)]
      Register = 18,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Talent", Value=19)]
      Talent = 19
    }
  
    /// <summary>
    /// Disabled is -1 and Arena jumps to 20, so 11 to 19 have no name. All holds 0, which is what
    /// an unset skillType reads as.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SkillType")]
    public enum SkillType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Disabled", Value=-1)]
      Disabled = -1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"All", Value=0)]
      All = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BasicOffensive", Value=1)]
      BasicOffensive = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BasicDefensive", Value=2)]
      BasicDefensive = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UltimateOffensive", Value=3)]
      UltimateOffensive = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UltimateDefensive", Value=4)]
      UltimateDefensive = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Special1", Value=5)]
      Special1 = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Special2", Value=6)]
      Special2 = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Aux1", Value=7)]
      Aux1 = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Aux2", Value=8)]
      Aux2 = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Aux3", Value=9)]
      Aux3 = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Aux4", Value=10)]
      Aux4 = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Arena", Value=20)]
      Arena = 20
    }
  
  }
  
  /// <summary>
  /// ProtoInclude 100 puts SkillModificatorRef's own fields in a nested message under number 100.
  /// That is why the subtype can reuse field numbers 1 and 2 without clashing with skillType and
  /// index here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SkillRef")]
  [global::ProtoBuf.ProtoInclude(100, typeof(global::MessageData.SkillModificatorRef))]
  [global::System.Serializable]
  public class SkillRef : global::MessageData.BaseRef
  {

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SkillData.SkillType skillType
    {
      get { return _skillType; }
      set { _skillType = value; }
    }
    private SkillData.SkillType _skillType;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _index;
    /// <summary>
    /// It is declared without override and takes a SkillRef, so the compiler picks it by the
    /// argument's static type. The base SetInternal runs first on this object, then skillType and
    /// index are copied. The modifierType and state of a SkillModificatorRef argument are not
    /// copied here.
    /// </summary>
    public void SetInternal(SkillRef values)
    {
      base.SetInternal(values);
      skillType = values.skillType;
      index = values.index;
    }
  
  }
  
  /// <summary>
  /// Adds a modifier kind and a stack state to the inherited skill reference. state has no
  /// initializer, so it is null until set.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SkillModificatorRef")]
  [global::System.Serializable]
  public class SkillModificatorRef : global::MessageData.SkillRef
  {

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modifierType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SkillModificatorRef.ModifierType modifierType
    {
      get { return _modifierType; }
      set { _modifierType = value; }
    }
    private SkillModificatorRef.ModifierType _modifierType;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::MessageData.SkillsNatureStackState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::MessageData.SkillsNatureStackState _state;

    /// <summary>
    /// Values 0 to 10 are contiguous. SpeedModifier, at 0, is what an unset modifierType reads as.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ModifierType")]
    public enum ModifierType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"SpeedModifier", Value=0)]
      SpeedModifier = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DamageModifier", Value=1)]
      DamageModifier = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Slow", Value=2)]
      Slow = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LifeSteal", Value=3)]
      LifeSteal = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Stun", Value=4)]
      Stun = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Unstoppable", Value=5)]
      Unstoppable = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Unblockable", Value=6)]
      Unblockable = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Pierce", Value=7)]
      Pierce = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Critic", Value=8)]
      Critic = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CriticProbability", Value=9)]
      CriticProbability = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CriticDamage", Value=10)]
      CriticDamage = 10
    }
  
  }
  
  /// <summary>
  /// Each ProtoInclude number marks one subtype on the wire and must differ from the others and
  /// from Data's own fields 1 to 8. A reader asking for Data gets back an instance of whichever
  /// listed subtype was written.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Data")]
  [global::ProtoBuf.ProtoInclude(100, typeof(global::MessageData.InitializeRemoteData))]
  [global::ProtoBuf.ProtoInclude(200, typeof(global::MessageData.HeroLaunchData))]
  [global::ProtoBuf.ProtoInclude(400, typeof(global::MessageData.StateData))]
  [global::ProtoBuf.ProtoInclude(500, typeof(global::MessageData.SkillData))]
  [global::ProtoBuf.ProtoInclude(600, typeof(global::MessageData.GoalData))]
  [global::ProtoBuf.ProtoInclude(700, typeof(global::MessageData.ModifierData))]
  [global::ProtoBuf.ProtoInclude(800, typeof(global::MessageData.HeroReceptionData))]
  [global::ProtoBuf.ProtoInclude(850, typeof(global::MessageData.ClearanceData))]
  [global::ProtoBuf.ProtoInclude(900, typeof(global::MessageData.ServeData))]
  [global::System.Serializable]
  public class Data
  {

    /// <summary>
    /// The seven timing floats are required and FixedSize, so each costs a one-byte tag plus four
    /// bytes. That is 35 bytes on every message of any Data subtype.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"localDelay", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float localDelay
    {
      get { return _localDelay; }
      set { _localDelay = value; }
    }
    private float _localDelay;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remoteDelay", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float remoteDelay
    {
      get { return _remoteDelay; }
      set { _remoteDelay = value; }
    }
    private float _remoteDelay;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"applyDelay", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float applyDelay
    {
      get { return _applyDelay; }
      set { _applyDelay = value; }
    }
    private float _applyDelay;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"delayCompensation", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float delayCompensation
    {
      get { return _delayCompensation; }
      set { _delayCompensation = value; }
    }
    private float _delayCompensation;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"tripTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float tripTime
    {
      get { return _tripTime; }
      set { _tripTime = value; }
    }
    private float _tripTime;

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"localClock", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float localClock
    {
      get { return _localClock; }
      set { _localClock = value; }
    }
    private float _localClock;

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"remoteClock", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float remoteClock
    {
      get { return _remoteClock; }
      set { _remoteClock = value; }
    }
    private float _remoteClock;

    /// <summary>
    /// This field is optional with DefaultValue(true), so the serializer leaves it out when it is
    /// true, and a reader keeps the field initializer when it is absent. The initializer below must
    /// also be true. With isLocal false, the value 0 is written; with true, nothing is written and
    /// the reader's new instance already starts at true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isLocal", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(true)]
    public bool isLocal
    {
      get { return _isLocal; }
      set { _isLocal = value; }
    }
    private bool _isLocal = true;
    /// <summary>
    /// Copies the eight header members from values onto this object, one assignment each, so a null
    /// values throws NullReferenceException on the first read. Because the method is virtual, a
    /// subtype may override it to copy its own fields too. SkillData does not, so copying one
    /// SkillData into another with this method moves only the header.
    /// </summary>
    public virtual void SetInternal(Data values)
    {
      localDelay = values.localDelay;
      remoteDelay = values.remoteDelay;
      applyDelay = values.applyDelay;
      delayCompensation = values.delayCompensation;
      tripTime = values.tripTime;
      localClock = values.localClock;
      remoteClock = values.remoteClock;
      isLocal = values.isLocal;
    }
  
  }
  
}

#pragma warning restore CS1591, CS0612, CS3021

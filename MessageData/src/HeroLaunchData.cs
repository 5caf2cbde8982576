/*
 * Holds the state of one hero launch as a protobuf-net message: position and direction, animation
 * and sound flags, distances, critical-hit values, speed and damage with their skill modifier
 * lists, status flags, streak counters, multishot bookkeeping and the ball id. The ProtoInclude
 * tags 100, 200 and 300 record which of the three launch subclasses a stream holds, so this
 * class's member tags, now 1 to 54, must stay clear of them. SetInternal refreshes an existing
 * instance from another one by letting the base class copy its part first and then copying each
 * member declared here. Required members are always written, and lists are written only when they
 * hold items.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace MessageData
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name="HeroLaunchData")]
  [ProtoBuf.ProtoInclude(100, typeof(global::MessageData.HeroNormalLaunchData))]
  [ProtoBuf.ProtoInclude(200, typeof(global::MessageData.HeroEffectLaunchData))]
  [ProtoBuf.ProtoInclude(300, typeof(global::MessageData.HeroParabolicLaunchData))]
  public partial class HeroLaunchData : global::MessageData.Data {
  
    /// <summary>
    /// Copies every member of values into this instance, so the object keeps its identity,
    /// including its six list instances, while taking over the other's content. values must not be
    /// null, because every line below dereferences it. Scalars are copied by value, but reference
    /// members and list elements end up shared with values. Any member added to this class has to
    /// be added here too, or copies keep the old value of that member.
    /// </summary>
    public void SetInternal(HeroLaunchData values)
    {
        // The members of Data are copied by the base class's SetInternal before any member of this
        // class, so this method never touches them itself.
        base.SetInternal(values);
        this.player = values.player;
        this.team = values.team;
        // position and direction are Vector3 and Vector2 class instances, so after this line this
        // object and values point at the same objects; changing values.position.x afterward also
        // moves this launch's position.
        this.position = values.position;
        this.direction = values.direction;
        this.type = values.type;
        this.isJumping = values.isJumping;
        this.isLaunchHero = values.isLaunchHero;
        this.isImproved = values.isImproved;
        this.bonusType = values.bonusType;
        this.isPass = values.isPass;
        this.isSkill = values.isSkill;
        this.haveEffect = values.haveEffect;
        this.withAnimation = values.withAnimation;
        this.animationDuration = values.animationDuration;
        this.playSound = values.playSound;
        this.normalDistance = values.normalDistance;
        this.criticDistance = values.criticDistance;
        this.isCritic = values.isCritic;
        this.criticalFactor = values.criticalFactor;
        this.basicCriticProbability = values.basicCriticProbability;
        // The list fields are readonly and their properties have no setter, so the lists cannot be
        // replaced; each one is emptied and then refilled from the matching list on values.
        this.criticProbabilityModificator.Clear();
        this.criticProbabilityModificator.AddRange(values.criticProbabilityModificator);
        this.criticDamageModificator.Clear();
        this.criticDamageModificator.AddRange(values.criticDamageModificator);
        this.speed = values.speed;
        this.speedBonificationCombo = values.speedBonificationCombo;
        // Example: if values.listSpeedModificatorSkill holds entries A and B and this list holds
        // C, D and E, this list afterward holds exactly A and B, and these are the same
        // SkillsNatureStackState objects that values holds, not copies.
        this.listSpeedModificatorSkill.Clear();
        this.listSpeedModificatorSkill.AddRange(values.listSpeedModificatorSkill);
        this.damage = values.damage;
        this.damageBonificationCombo = values.damageBonificationCombo;
        this.listDamageModificatorSkill.Clear();
        this.listDamageModificatorSkill.AddRange(values.listDamageModificatorSkill);
        this.listSlowSkill.Clear();
        this.listSlowSkill.AddRange(values.listSlowSkill);
        this.listLifeStealSkill.Clear();
        this.listLifeStealSkill.AddRange(values.listLifeStealSkill);
        this.frostState = values.frostState;
        this.stun = values.stun;
        this.pierce = values.pierce;
        this.unblockable = values.unblockable;
        this.unstoppable = values.unstoppable;
        this.currentCountPass = values.currentCountPass;
        this.currentStreak = values.currentStreak;
        this.isSend = values.isSend;
        this.yVelocity = values.yVelocity;
        this.defaultDirection = values.defaultDirection;
        this.baseAnimationTime = values.baseAnimationTime;
        this.increaseStreak = values.increaseStreak;
        this.correctLaunchHeight = values.correctLaunchHeight;
        this.confirmationCompensation = values.confirmationCompensation;
        this.isMultishot = values.isMultishot;
        this.index = values.index;
        this.lastBall = values.lastBall;
        this.count = values.count;
        this.multishotSkillType = values.multishotSkillType;
        this.isRecoilGoal = values.isRecoilGoal;
        this.isRecoilGoalCritic = values.isRecoilGoalCritic;
        this.rareLaunch = values.rareLaunch;
        // goalData may be null, since its field starts null, and it is copied as a reference, so
        // both instances share one GoalData object.
        this.goalData = values.goalData;
        this.idBall = values.idBall;
    }
    /// <summary>
    /// These are the backing fields for the serialized properties below; protobuf-net reads and
    /// writes through the properties, whose attributes carry the tag numbers.
    /// </summary>
    private int _player;
    private int _team;
    private MessageData.Vector3 _position;
    private MessageData.Vector2 _direction;
    private MessageData.HeroLaunchData.LaunchType _type;
    private bool _isJumping;
    /// <summary>
    /// Starts true to match DefaultValue(true) on isLaunchHero. protobuf-net skips writing a
    /// non-required member that equals its declared default, so a reader depends on this
    /// initializer to restore true when the field is absent. Changing the initializer without the
    /// attribute, or the reverse, would turn an omitted field into the wrong value.
    /// </summary>
    private bool _isLaunchHero = true;
    private bool _isImproved;
    private int _bonusType;
    private bool _isPass;
    private bool _isSkill;
    private bool _haveEffect;
    /// <summary>
    /// Same rule as _isLaunchHero: this true initializer must stay in step with DefaultValue(true)
    /// on withAnimation.
    /// </summary>
    private bool _withAnimation = true;
    private float _animationDuration = default(float);
    /// <summary>
    /// Same rule again, paired with DefaultValue(true) on playSound.
    /// </summary>
    private bool _playSound = true;
    private float _normalDistance = default(float);
    private float _criticDistance = default(float);
    private bool _isCritic;
    private float _criticalFactor = default(float);
    private float _basicCriticProbability = default(float);
    /// <summary>
    /// The six lists are created once with the object and are never reassigned. protobuf-net fills
    /// them through the getter-only properties by adding items, and SetInternal refills them in
    /// place, so a reference to one of these lists stays valid across updates.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _criticProbabilityModificator = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _criticDamageModificator = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private float _speed = default(float);
    private float _speedBonificationCombo = default(float);
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _listSpeedModificatorSkill = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private float _damage = default(float);
    private float _damageBonificationCombo = default(float);
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _listDamageModificatorSkill = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _listSlowSkill = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private readonly global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> _listLifeStealSkill = new global::System.Collections.Generic.List<MessageData.SkillsNatureStackState>();
    private MessageData.FrostStateData _frostState;
    private bool _stun;
    private bool _pierce;
    private bool _unblockable;
    private bool _unstoppable;
    private int _currentCountPass;
    private int _currentStreak;
    private bool _isSend;
    private float _yVelocity = default(float);
    private MessageData.Vector2 _defaultDirection;
    private float _baseAnimationTime = default(float);
    private bool _increaseStreak;
    private float _correctLaunchHeight = default(float);
    private int _confirmationCompensation;
    private bool _isMultishot;
    private int _index;
    private bool _lastBall;
    private int _count;
    private MessageData.SkillData.SkillType _multishotSkillType;
    private bool _isRecoilGoal;
    private bool _isRecoilGoalCritic;
    private bool _rareLaunch;
    /// <summary>
    /// Explicitly null, which is also the field default; goalData stays null until it is assigned
    /// or read from a stream.
    /// </summary>
    private MessageData.GoalData _goalData = null;
    private int _idBall;

    /// <summary>
    /// Tag numbers are the wire identity of each member. Renaming a property keeps streams
    /// readable, but renumbering or reusing a tag breaks reading of data written with the old
    /// numbers. TwosComplement writes ints as plain varints, so a negative value such as -1 takes
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player
    {
      get { return _player; }
      set { _player = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int team
    {
      get { return _team; }
      set { _team = value; }
    }
    /// <summary>
    /// position starts null on a new instance, because Vector3 is a class and the field has no
    /// initializer; the same holds for direction and defaultDirection with Vector2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageData.Vector3 position
    {
      get { return _position; }
      set { _position = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageData.Vector2 direction
    {
      get { return _direction; }
      set { _direction = value; }
    }
    /// <summary>
    /// A new instance holds LaunchType value 0, which is pass rather than none, because _type has
    /// no initializer; being required, it is written even then.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public MessageData.HeroLaunchData.LaunchType type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isJumping", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isJumping
    {
      get { return _isJumping; }
      set { _isJumping = value; }
    }
    /// <summary>
    /// Optional with a default of true, so protobuf-net writes this member only when it is false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isLaunchHero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool isLaunchHero
    {
      get { return _isLaunchHero; }
      set { _isLaunchHero = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"isImproved", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isImproved
    {
      get { return _isImproved; }
      set { _isImproved = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"bonusType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bonusType
    {
      get { return _bonusType; }
      set { _bonusType = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"isPass", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isPass
    {
      get { return _isPass; }
      set { _isPass = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"isSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSkill
    {
      get { return _isSkill; }
      set { _isSkill = value; }
    }
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"haveEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool haveEffect
    {
      get { return _haveEffect; }
      set { _haveEffect = value; }
    }
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"withAnimation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool withAnimation
    {
      get { return _withAnimation; }
      set { _withAnimation = value; }
    }
    /// <summary>
    /// FixedSize stores each float member as four bytes, whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"animationDuration", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float animationDuration
    {
      get { return _animationDuration; }
      set { _animationDuration = value; }
    }
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"playSound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool playSound
    {
      get { return _playSound; }
      set { _playSound = value; }
    }
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"normalDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float normalDistance
    {
      get { return _normalDistance; }
      set { _normalDistance = value; }
    }
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"criticDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float criticDistance
    {
      get { return _criticDistance; }
      set { _criticDistance = value; }
    }
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"isCritic", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isCritic
    {
      get { return _isCritic; }
      set { _isCritic = value; }
    }
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"criticalFactor", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float criticalFactor
    {
      get { return _criticalFactor; }
      set { _criticalFactor = value; }
    }
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"basicCriticProbability", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float basicCriticProbability
    {
      get { return _basicCriticProbability; }
      set { _basicCriticProbability = value; }
    }
    /// <summary>
    /// Repeated member without IsRequired: each SkillsNatureStackState is written as its own tag-21
    /// entry, and an empty list writes nothing, so a reader gets an empty list rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, Name=@"criticProbabilityModificator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> criticProbabilityModificator
    {
      get { return _criticProbabilityModificator; }
    }

    [global::ProtoBuf.ProtoMember(22, Name=@"criticDamageModificator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> criticDamageModificator
    {
      get { return _criticDamageModificator; }
    }

    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"speedBonificationCombo", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float speedBonificationCombo
    {
      get { return _speedBonificationCombo; }
      set { _speedBonificationCombo = value; }
    }
    [global::ProtoBuf.ProtoMember(25, Name=@"listSpeedModificatorSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> listSpeedModificatorSkill
    {
      get { return _listSpeedModificatorSkill; }
    }

    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float damage
    {
      get { return _damage; }
      set { _damage = value; }
    }
    [global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"damageBonificationCombo", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float damageBonificationCombo
    {
      get { return _damageBonificationCombo; }
      set { _damageBonificationCombo = value; }
    }
    [global::ProtoBuf.ProtoMember(28, Name=@"listDamageModificatorSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> listDamageModificatorSkill
    {
      get { return _listDamageModificatorSkill; }
    }

    [global::ProtoBuf.ProtoMember(29, Name=@"listSlowSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> listSlowSkill
    {
      get { return _listSlowSkill; }
    }

    [global::ProtoBuf.ProtoMember(30, Name=@"listLifeStealSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData.SkillsNatureStackState> listLifeStealSkill
    {
      get { return _listLifeStealSkill; }
    }

    [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"frostState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageData.FrostStateData frostState
    {
      get { return _frostState; }
      set { _frostState = value; }
    }
    [global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"stun", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool stun
    {
      get { return _stun; }
      set { _stun = value; }
    }
    [global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"pierce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool pierce
    {
      get { return _pierce; }
      set { _pierce = value; }
    }
    [global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"unblockable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool unblockable
    {
      get { return _unblockable; }
      set { _unblockable = value; }
    }
    [global::ProtoBuf.ProtoMember(35, IsRequired = true, Name=@"unstoppable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool unstoppable
    {
      get { return _unstoppable; }
      set { _unstoppable = value; }
    }
    [global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"currentCountPass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentCountPass
    {
      get { return _currentCountPass; }
      set { _currentCountPass = value; }
    }
    [global::ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"currentStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentStreak
    {
      get { return _currentStreak; }
      set { _currentStreak = value; }
    }
    [global::ProtoBuf.ProtoMember(38, IsRequired = true, Name=@"isSend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSend
    {
      get { return _isSend; }
      set { _isSend = value; }
    }
    [global::ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"yVelocity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yVelocity
    {
      get { return _yVelocity; }
      set { _yVelocity = value; }
    }
    [global::ProtoBuf.ProtoMember(40, IsRequired = true, Name=@"defaultDirection", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageData.Vector2 defaultDirection
    {
      get { return _defaultDirection; }
      set { _defaultDirection = value; }
    }
    [global::ProtoBuf.ProtoMember(41, IsRequired = true, Name=@"baseAnimationTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseAnimationTime
    {
      get { return _baseAnimationTime; }
      set { _baseAnimationTime = value; }
    }
    [global::ProtoBuf.ProtoMember(42, IsRequired = true, Name=@"increaseStreak", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool increaseStreak
    {
      get { return _increaseStreak; }
      set { _increaseStreak = value; }
    }
    [global::ProtoBuf.ProtoMember(43, IsRequired = true, Name=@"correctLaunchHeight", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float correctLaunchHeight
    {
      get { return _correctLaunchHeight; }
      set { _correctLaunchHeight = value; }
    }
    [global::ProtoBuf.ProtoMember(44, IsRequired = true, Name=@"confirmationCompensation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int confirmationCompensation
    {
      get { return _confirmationCompensation; }
      set { _confirmationCompensation = value; }
    }
    [global::ProtoBuf.ProtoMember(45, IsRequired = true, Name=@"isMultishot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isMultishot
    {
      get { return _isMultishot; }
      set { _isMultishot = value; }
    }
    [global::ProtoBuf.ProtoMember(46, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    [global::ProtoBuf.ProtoMember(47, IsRequired = true, Name=@"lastBall", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool lastBall
    {
      get { return _lastBall; }
      set { _lastBall = value; }
    }
    [global::ProtoBuf.ProtoMember(48, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// multishotSkillType reuses the SkillType enum of SkillData; a new instance holds that enum's
    /// numeric value 0 until it is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(49, IsRequired = true, Name=@"multishotSkillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public MessageData.SkillData.SkillType multishotSkillType
    {
      get { return _multishotSkillType; }
      set { _multishotSkillType = value; }
    }
    [global::ProtoBuf.ProtoMember(50, IsRequired = true, Name=@"isRecoilGoal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isRecoilGoal
    {
      get { return _isRecoilGoal; }
      set { _isRecoilGoal = value; }
    }
    [global::ProtoBuf.ProtoMember(51, IsRequired = true, Name=@"isRecoilGoalCritic", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isRecoilGoalCritic
    {
      get { return _isRecoilGoalCritic; }
      set { _isRecoilGoalCritic = value; }
    }
    [global::ProtoBuf.ProtoMember(52, IsRequired = true, Name=@"rareLaunch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool rareLaunch
    {
      get { return _rareLaunch; }
      set { _rareLaunch = value; }
    }
    /// <summary>
    /// goalData is required yet starts null on a new instance, so code that reads an instance built
    /// in code has to check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(53, IsRequired = true, Name=@"goalData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageData.GoalData goalData
    {
      get { return _goalData; }
      set { _goalData = value; }
    }
    /// <summary>
    /// idBall has the highest tag, 54; any new member needs a fresh number above it that also
    /// avoids 100, 200 and 300, which identify the subclasses.
    /// </summary>
    [global::ProtoBuf.ProtoMember(54, IsRequired = true, Name=@"idBall", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int idBall
    {
      get { return _idBall; }
      set { _idBall = value; }
    }
  
    /// <summary>
    /// Kind of launch carried in type. The ProtoEnum values fix the number each member has on the
    /// wire, so members can be renamed but not renumbered.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"LaunchType")]
    public enum LaunchType
    {
            
      /// <summary>
      /// On the wire -1 takes ten bytes as a varint, the longest encoding, while 0 to 3 and 5 take
      /// one byte each.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"none", Value=-1)]
      none = -1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"pass", Value=0)]
      pass = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"normal", Value=1)]
      normal = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"effect", Value=2)]
      effect = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"parabolic", Value=3)]
      parabolic = 3,
            
      /// <summary>
      /// No member has the value 4; breakLaunch is 5.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"breakLaunch", Value=5)]
      breakLaunch = 5
    }
  
  }

}

/*
 * Defines the protobuf-net message that describes a ball when a modifier applies to it. It records
 * who owns the ball, which ball and index it is, and how it moves: position, velocity, gravity,
 * direction and two angle values. It also records how the ball was destroyed, which skill and ball
 * state are in play, and frame delays for confirmation and launch. Two repeated lists carry
 * stacked speed and damage coefficient changes. Four nested messages (ServeData, ClearanceData,
 * HeroReceptionData and GoalData) hold extra detail for particular situations. Like GoalData, the
 * class is pure data, and tags 1 to 25 are the layout both sides decode against.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MessageData;
using ProtoBuf;
#pragma warning disable 1591


namespace MessageData
{
    /// <summary>
    /// ProtoContract makes protobuf-net handle this class. Only members carrying ProtoMember are
    /// serialized, each under its own tag number.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"ModifierData")]
    public class ModifierData : Data
    {

        /// <summary>
        /// The numeric values are the values sent on the wire. Value 5 is not assigned, so Hero is
        /// 4 and SkillOfensive jumps to 6. Adding a member must not shift any existing number.
        /// </summary>
        [ProtoContract(Name=@"BallState")]
        public enum BallState
        {
            
            /// <summary>
            /// Pass has value 0, the field default, so a ModifierData whose ballState is never set
            /// reads as Pass, not Normal.
            /// </summary>
            [ProtoEnum(Name=@"Pass", Value=0)]
            Pass = 0,
            [ProtoEnum(Name=@"Normal", Value=1)]
            Normal = 1,
            [ProtoEnum(Name=@"Effect", Value=2)]
            Effect = 2,
            [ProtoEnum(Name=@"Parabolic", Value=3)]
            Parabolic = 3,
            [ProtoEnum(Name=@"Hero", Value=4)]
            Hero = 4,
            [ProtoEnum(Name=@"SkillOfensive", Value=6)]
            SkillOfensive = 6,
            [ProtoEnum(Name=@"SkillDefensive", Value=7)]
            SkillDefensive = 7,
            [ProtoEnum(Name=@"Serve", Value=8)]
            Serve = 8,
            [ProtoEnum(Name=@"Clearance", Value=9)]
            Clearance = 9
        }

        /// <summary>
        /// Like BallState, these values go on the wire as varints, so Goal, Reception, Cleareance
        /// and Reflect must keep the numbers 0 to 3.
        /// </summary>
        [ProtoContract(Name=@"DestroyType")]
        public enum DestroyType
        {
            
            /// <summary>
            /// Goal is 0, so destroyType reads Goal on any instance where it was never assigned. A
            /// value of Goal therefore does not on its own show that a goal was scored.
            /// </summary>
            [ProtoEnum(Name=@"Goal", Value=0)]
            Goal = 0,
            [ProtoEnum(Name=@"Reception", Value=1)]
            Reception = 1,
            [ProtoEnum(Name=@"Cleareance", Value=2)]
            Cleareance = 2,
            [ProtoEnum(Name=@"Reflect", Value=3)]
            Reflect = 3
        }

        private int _playerOwner;
        /// <summary>
        /// Each required int is written as a varint. Owner numbers from 0 to 127 take one value
        /// byte, and a negative value takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"playerOwner", DataFormat = DataFormat.TwosComplement)]
        public int playerOwner
        {
            get { return _playerOwner; }
            set { _playerOwner = value; }
        }
        private int _teamOwner;
        [ProtoMember(2, IsRequired = true, Name=@"teamOwner", DataFormat = DataFormat.TwosComplement)]
        public int teamOwner
        {
            get { return _teamOwner; }
            set { _teamOwner = value; }
        }
        private int _index;
        [ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _idBall;
        [ProtoMember(4, IsRequired = true, Name=@"idBall", DataFormat = DataFormat.TwosComplement)]
        public int idBall
        {
            get { return _idBall; }
            set { _idBall = value; }
        }
        private bool _isNextToLastBall;
        [ProtoMember(5, IsRequired = true, Name=@"isNextToLastBall", DataFormat = DataFormat.Default)]
        public bool isNextToLastBall
        {
            get { return _isNextToLastBall; }
            set { _isNextToLastBall = value; }
        }
        private bool _needConvertReal;
        [ProtoMember(6, IsRequired = true, Name=@"needConvertReal", DataFormat = DataFormat.Default)]
        public bool needConvertReal
        {
            get { return _needConvertReal; }
            set { _needConvertReal = value; }
        }
         private bool _confirmDestroy;
        [ProtoMember(7, IsRequired = true, Name=@"confirmDestroy", DataFormat = DataFormat.Default)]
        public bool confirmDestroy
        {
            get { return _confirmDestroy; }
            set { _confirmDestroy = value; }
        }

        private DestroyType _destroyType;
        [ProtoMember(8, IsRequired = true, Name=@"destroyType", DataFormat = DataFormat.TwosComplement)]
        public ModifierData.DestroyType destroyType
        {
            get { return _destroyType; }
            set { _destroyType = value; }
        }
        private SkillData.SkillType _skillType;
        /// <summary>
        /// skillType uses the enum nested in SkillData, so the numbers that tag 9 carries and what
        /// they mean are set by that type, not by this class.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name=@"skillType", DataFormat = DataFormat.TwosComplement)]
        public SkillData.SkillType skillType
        {
            get { return _skillType; }
            set { _skillType = value; }
        }
        private BallState _ballState;
        [ProtoMember(10, IsRequired = true, Name=@"ballState", DataFormat = DataFormat.TwosComplement)]
        public ModifierData.BallState ballState
        {
            get { return _ballState;}
            set { _ballState = value; }
        }

        /// <summary>
        /// The list is created once and has no setter. On deserialization protobuf-net adds decoded
        /// items to this existing instance, and code that wants different contents must add to or
        /// clear the same list.
        /// </summary>
        private readonly List<SkillsNatureStackState> _listSpeedCoefModification = new List<SkillsNatureStackState>();
        /// <summary>
        /// Not marked required: a repeated field with no items writes nothing, and after decoding
        /// such a message the list is empty, never null, because of the field initializer.
        /// </summary>
        [ProtoMember(11, Name=@"listSpeedCoefModification", DataFormat = DataFormat.Default)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<SkillsNatureStackState> listSpeedCoefModification
        {
            get { return _listSpeedCoefModification; }
        }


        private readonly List<SkillsNatureStackState> _listDamageCoefModification = new List<SkillsNatureStackState>();
        /// <summary>
        /// Works the same way as listSpeedCoefModification but under tag 12. Each
        /// SkillsNatureStackState is written as its own repeated entry.
        /// </summary>
        [ProtoMember(12, Name=@"listDamageCoefModification", DataFormat = DataFormat.Default)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<SkillsNatureStackState> listDamageCoefModification
        {
            get { return _listDamageCoefModification; }
        }

        private float _currentAngleMove;
        /// <summary>
        /// FixedSize writes this float as exactly four bytes. decreasingAngle at tag 21 uses the
        /// same format.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name = @"currentAngleMove", DataFormat = DataFormat.FixedSize)]
        public float currentAngleMove
        {
            get { return _currentAngleMove; }
            set { _currentAngleMove = value; }
        }

        private Vector3 _position;
        [ProtoMember(14, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
        public Vector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        private Vector3 _velocity;
        /// <summary>
        /// velocity and gravity are Vector3 values like position, so their encoding comes from how
        /// Vector3 is set up for protobuf-net.
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name=@"velocity", DataFormat = DataFormat.Default)]
        public Vector3 velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        private Vector3 _gravity;
        [ProtoMember(16, IsRequired = true, Name=@"gravity", DataFormat = DataFormat.Default)]
        public Vector3 gravity
        {
            get { return _gravity; }
            set { _gravity = value; }
        }

        private int _confirmationDelayFrames;
        /// <summary>
        /// A frame count kept as an int. Together with launchApplyFrameDelay at tag 18 it travels
        /// as a varint, so a positive delay such as 3 costs a single value byte.
        /// </summary>
        [ProtoMember(17, IsRequired = true, Name=@"confirmationDelayFrames", DataFormat = DataFormat.TwosComplement)]
        public int confirmationDelayFrames
        {
            get { return _confirmationDelayFrames; }
            set { _confirmationDelayFrames = value; }
        }

        private int _launchApplyFrameDelay;
        [ProtoMember(18, IsRequired = true, Name=@"launchApplyFrameDelay", DataFormat = DataFormat.TwosComplement)]
        public int launchApplyFrameDelay
        {
            get { return _launchApplyFrameDelay; }
            set { _launchApplyFrameDelay = value; }
        }

        private bool _isBallUp;
        /// <summary>
        /// A required bool, written as one byte 0 or 1 even when false.
        /// </summary>
        [ProtoMember(19, IsRequired = true, Name=@"isBallUp", DataFormat = DataFormat.Default)]
        public bool isBallUp
        {
            get { return _isBallUp; }
            set { _isBallUp = value; }
        }

        private Vector3 _direction;
        [ProtoMember(20, IsRequired = true, Name=@"direction", DataFormat = DataFormat.Default)]
        public Vector3 direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        private float _decreasingAngle;
        [ProtoMember(21, IsRequired = true, Name=@"decreasingAngle", DataFormat = DataFormat.FixedSize)]
        public float decreasingAngle
        {
            get { return _decreasingAngle; }
            set { _decreasingAngle = value; }
        }

        private ServeData _serveData;
        /// <summary>
        /// Nested messages are written as length-prefixed sub-messages. This field starts out null,
        /// as do clearanceData, heroReceptionData and goalData, until a sender assigns an instance.
        /// </summary>
        [ProtoMember(22, IsRequired = true, Name=@"serveData", DataFormat = DataFormat.Default)]
        public ServeData serveData
        {
            get { return _serveData; }
            set { _serveData = value; }
        }

        private ClearanceData _clearanceData;
        [ProtoMember(23, IsRequired = true, Name=@"clearanceData", DataFormat = DataFormat.Default)]
        public ClearanceData clearanceData
        {
            get { return _clearanceData; }
            set { _clearanceData = value; }
        }

        private HeroReceptionData _heroReceptionData;
        [ProtoMember(24, IsRequired = true, Name=@"heroReceptionData", DataFormat = DataFormat.Default)]
        public HeroReceptionData heroReceptionData
        {
            get { return _heroReceptionData; }
            set { _heroReceptionData = value; }
        }
        private GoalData _goalData;
        /// <summary>
        /// Embeds a whole GoalData as tag 25, including its own afterGoalAction, hp and life-steal
        /// values. One ModifierData can thus carry both the ball's movement state and the goal
        /// outcome.
        /// </summary>
        [ProtoMember(25, IsRequired = true, Name=@"goalData", DataFormat = DataFormat.Default)]
        public GoalData goalData
        {
            get { return _goalData; }
            set { _goalData = value; }
        }

    }
}

/*
 * Defines a protobuf-net message that describes a goal event. It holds an enum for what follows
 * the goal, ids for the goal, player, team and ball, a position, combat values (hp, shield,
 * damage, the damage coefficient and three life-steal figures) and several flags. Every property
 * is a plain getter and setter over a private backing field, and the class has no behaviour of its
 * own. A sender fills it and serializes it, and the receiver reads it back field by field. The
 * integer in each ProtoMember attribute is the wire tag, and a field is matched by that tag when
 * bytes are decoded, so both ends must agree on it.
 */
using System;
using ProtoBuf;
#pragma warning disable 1591


namespace MessageData
{
    /// <summary>
    /// Serializable also marks the class for .NET serializers. ProtoContract opts it into
    /// protobuf-net, which by default serializes only members that carry a ProtoMember attribute.
    /// </summary>
    [System.Serializable, ProtoContract(Name = @"GoalData")]
    public class GoalData : Data
    {

        /// <summary>
        /// Enum values travel as varints of their numeric value. Each ProtoEnum Value must stay
        /// equal to its C# constant, and no number already in use may be given a new meaning.
        /// </summary>
        [ProtoContract(Name = @"AfterGoalAction")]
        public enum AfterGoalAction
        {

            /// <summary>
            /// None is 0, which is also the default of the backing field, so a freshly constructed
            /// GoalData reports None until a sender sets another action.
            /// </summary>
            [ProtoEnum(Name = @"None", Value = 0)]
            None = 0,
            [ProtoEnum(Name = @"Serve", Value = 1)]
            Serve = 1,
            [ProtoEnum(Name = @"NextRound", Value = 2)]
            NextRound = 2,
            [ProtoEnum(Name = @"EndGame", Value = 3)]
            EndGame = 3
        }

        private AfterGoalAction _afterGoalAction;
        /// <summary>
        /// IsRequired = true makes protobuf-net write the field even when it holds its default. A
        /// receiver therefore always sees tag 1 and never has to infer None from its absence. The
        /// same holds for every required member below.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"afterGoalAction", DataFormat = DataFormat.TwosComplement)]
        public AfterGoalAction afterGoalAction
        {
            get {return _afterGoalAction;}
            set {_afterGoalAction = value;}
        }
        private int _idRpcGoal;
        /// <summary>
        /// TwosComplement encodes the int as a plain varint. A small non-negative id such as 3
        /// costs one value byte, while any negative value is sign-extended and takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"idRpcGoal", DataFormat = DataFormat.TwosComplement)]
        public int idRpcGoal
        {
            get {return _idRpcGoal;}
            set {_idRpcGoal = value;}
        }

        private int _goalNumber;
        [ProtoMember(3, IsRequired = true, Name = @"goalNumber", DataFormat = DataFormat.TwosComplement)]
        public int goalNumber
        {
            get {return _goalNumber;}
            set {_goalNumber = value;}
        }
        private int _playerNumber;
        [ProtoMember(4, IsRequired = true, Name = @"playerNumber", DataFormat = DataFormat.TwosComplement)]
        public int playerNumber
        {
            get {return _playerNumber;}
            set {_playerNumber = value;}
        }
        private int _teamNumber;
        [ProtoMember(5, IsRequired = true, Name = @"teamNumber", DataFormat = DataFormat.TwosComplement)]
        public int teamNumber
        {
            get {return _teamNumber;}
            set {_teamNumber = value;}
        }
        private bool _islastLaunchBlock;
        /// <summary>
        /// With the Default format a bool is written as a single varint byte, 0 or 1.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"islastLaunchBlock", DataFormat = DataFormat.Default)]
        public bool islastLaunchBlock
        {
            get {return _islastLaunchBlock;}
            set {_islastLaunchBlock = value;}
        }
        private Vector3 _position;
        /// <summary>
        /// With the Default format, how the Vector3 is encoded depends on how that type is set up
        /// for protobuf-net, not on anything in this class.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"position", DataFormat = DataFormat.Default)]
        public Vector3 position
        {
            get {return _position;}
            set {_position = value;}
        }
        private float _hp;
        /// <summary>
        /// FixedSize stores the float as exactly four bytes, the usual protobuf float encoding. The
        /// hp, shield, damage, damageCoef and three life-steal members all use it.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"hp", DataFormat = DataFormat.FixedSize)]
        public float hp
        {
            get {return _hp;}
            set {_hp = value;}
        }
        private float _shield;
        [ProtoMember(9, IsRequired = true, Name = @"shield", DataFormat = DataFormat.FixedSize)]
        public float shield
        {
            get {return _shield;}
            set {_shield= value;}
        }
        private float _damage;
        [ProtoMember(10, IsRequired = true, Name = @"damage", DataFormat = DataFormat.FixedSize)]
        public float damage
        {
            get {return _damage;}
            set {_damage= value;}
        }
        private float _damageCoef;
        [ProtoMember(11, IsRequired = true, Name = @"damageCoef", DataFormat = DataFormat.FixedSize)]
        public float damageCoef
        {
            get {return _damageCoef;}
            set {_damageCoef= value;}
        }
        private bool _isCritic;
        [ProtoMember(12, IsRequired = true, Name = @"isCritic", DataFormat = DataFormat.Default)]
        public bool isCritic
        {
            get {return _isCritic;}
            set {_isCritic= value;}
        }
        private bool _isServe;
        [ProtoMember(13, IsRequired = true, Name = @"isServe", DataFormat = DataFormat.Default)]
        public bool isServe
        {
            get {return _isServe;}
            set {_isServe= value;}
        }
        private bool _isFake;
        [ProtoMember(14, IsRequired = true, Name = @"isFake", DataFormat = DataFormat.Default)]
        public bool isFake
        {
            get {return _isFake;}
            set {_isFake= value;}
        }
        private bool _isScorer;
        [ProtoMember(15, IsRequired = true, Name = @"isScorer", DataFormat = DataFormat.Default)]
        public bool isScorer
        {
            get {return _isScorer;}
            set {_isScorer = value;}
        }
        private bool _preventFinish;
        [ProtoMember(16, IsRequired = true, Name = @"preventFinish", DataFormat = DataFormat.Default)]
        public bool preventFinish
        {
            get {return _preventFinish;}
            set {_preventFinish = value;}
        }
        private float _wasLifeSteal;
        [ProtoMember(17, IsRequired = true, Name = @"wasLifeSteal", DataFormat = DataFormat.FixedSize)]
        public float wasLifeSteal
        {
            get {return _wasLifeSteal;}
            set {_wasLifeSteal = value;}
        }
        private float _newLifeStealHP;
        [ProtoMember(18, IsRequired = true, Name = @"newLifeStealHP", DataFormat = DataFormat.FixedSize)]
        public float newLifeStealHP
        {
            get {return _newLifeStealHP;}
            set {_newLifeStealHP = value;}
        }
        private float _lifeStealModifier;
        [ProtoMember(19, IsRequired = true, Name = @"lifeStealModifier", DataFormat = DataFormat.FixedSize)]
        public float lifeStealModifier
        {
            get {return _lifeStealModifier;}
            set {_lifeStealModifier = value;}
        }
        private int _currentStreak;
        [ProtoMember(20, IsRequired = true, Name = @"currentStreak", DataFormat = DataFormat.TwosComplement)]
        public int currentStreak
        {
            get {return _currentStreak;}
            set {_currentStreak = value;}
        }
		private int _index;
        /// <summary>
        /// Tags 21 to 23 follow straight on from 20. A new field needs a fresh tag above 23,
        /// because reusing one would make bytes written earlier decode into the wrong property.
        /// </summary>
        [ProtoMember(21, IsRequired = true, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _idBall;
        /// <summary>
        /// ModifierData, which embeds a GoalData, has its own index, idBall, position and
        /// launchApplyFrameDelay. These are separate fields with their own tags and are not copied
        /// from one message to the other here.
        /// </summary>
        [ProtoMember(22, IsRequired = true, Name=@"idBall", DataFormat = DataFormat.TwosComplement)]
        public int idBall
        {
            get { return _idBall; }
            set { _idBall = value; }
        }

        private int _launchApplyFrameDelay;
        /// <summary>
        /// This is a plain int frame count. Because the member is required, a delay of 0 is still
        /// written, as tag 23 followed by a single zero byte.
        /// </summary>
        [ProtoMember(23, IsRequired = true, Name=@"launchApplyFrameDelay", DataFormat = DataFormat.TwosComplement)]
        public int launchApplyFrameDelay
        {
            get { return _launchApplyFrameDelay; }
            set { _launchApplyFrameDelay = value; }
        }
    }

}

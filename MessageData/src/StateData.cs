/*
 * Describes an event on a state as a protobuf-net message that derives from Data. The nested Type
 * enum picks one of seventeen kinds, and StateEvent picks one of six events. The remaining members
 * carry an id, three durations, four coefficients, five flags, a source position and velocity, two
 * angles and three stack counts. All members are required, so every one is written on each
 * serialization, and both enums travel as their integer values.
 */
using System;
using ProtoBuf;

namespace MessageData {
    /// <summary>Holder of StateData </summary>
    [Serializable, ProtoContract (Name = @"StateData")]
    public class StateData : Data {
        /// <summary>
        /// StateEvent values go on the wire as their integers. None is 0, the default, so an
        /// eventType that is never assigned reads back as None.
        /// </summary>
        [ProtoContract (Name = @"StateEvent")]
        public enum StateEvent {
            [ProtoEnum (Name = @"None", Value = 0)] None = 0, [ProtoEnum (Name = @"Enable", Value = 1)] Enable = 1,
            [ProtoEnum (Name = @"Disable", Value = 2)] Disable = 2, [ProtoEnum (Name = @"Clear", Value = 3)] Clear = 3,
            [ProtoEnum (Name = @"Inmune", Value = 4)] Inmune = 4, [ProtoEnum (Name = @"Finish", Value = 5)] Finish = 5
        }

        /// <summary>
        /// Type starts at Accelerate = 0. A freshly constructed StateData therefore reports
        /// Accelerate until type is assigned, and it cannot be told apart from an explicit
        /// Accelerate.
        /// </summary>
        [ProtoContract (Name = @"Type")]
        public enum Type {
            [ProtoEnum (Name = @"Accelerate", Value = 0)] Accelerate = 0,
            [ProtoEnum (Name = @"Drunk", Value = 1)] Drunk = 1, [ProtoEnum (Name = @"Fear", Value = 2)] Fear = 2,
            [ProtoEnum (Name = @"Felled", Value = 3)] Felled = 3,
            [ProtoEnum (Name = @"Modified", Value = 4)] Modified = 4, [ProtoEnum (Name = @"Root", Value = 5)] Root = 5,
            [ProtoEnum (Name = @"Silence", Value = 6)] Silence = 6, [ProtoEnum (Name = @"Slow", Value = 7)] Slow = 7,
            [ProtoEnum (Name = @"Stun", Value = 8)] Stun = 8, [ProtoEnum (Name = @"Confused", Value = 9)] Confused = 9,
            [ProtoEnum (Name = @"Frost", Value = 10)] Frost = 10, [ProtoEnum (Name = @"Weak", Value = 11)] Weak = 11,
            [ProtoEnum (Name = @"Drain", Value = 12)] Drain = 12,
            [ProtoEnum (Name = @"EnergyRegMod", Value = 13)] EnergyRegMod = 13,
            [ProtoEnum (Name = @"StaminaRegMod", Value = 14)] StaminaRegMod = 14,
            [ProtoEnum (Name = @"Untraceable", Value = 15)] Untraceable = 15,
            [ProtoEnum (Name = @"Tenacity", Value = 16)] Tenacity = 16
        }

        /// <summary>
        /// Because the enum member uses TwosComplement, Type values 0 to 16 each encode as a single
        /// varint byte after the key.
        /// </summary>
        private Type _type;
        /// <summary>State type</summary>
        [ProtoMember (1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public Type type {
            get { return _type; }
            set { _type = value; }
        }

        private StateEvent _eventType;
        /// <summary>Event type</summary>
        [ProtoMember (2, IsRequired = true, Name = @"eventType", DataFormat = DataFormat.TwosComplement)]
        public StateEvent eventType {
            get { return _eventType; }
            set { _eventType = value; }
        }

        private int _id;
        [ProtoMember (3, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// notify is required like every member here, so false is still written explicitly.
        /// </summary>
        private bool _notify;
        [ProtoMember (4, IsRequired = true, Name = @"notify", DataFormat = DataFormat.Default)]
        public bool notify {
            get { return _notify; }
            set { _notify = value; }
        }

        /// <summary>
        /// duration, durationMax and duration2 at tags 5 to 7 are independent four-byte floats.
        /// Nothing in this class relates duration to durationMax, so their ordering is left to the
        /// code that fills them.
        /// </summary>
        private float _duration;
        [ProtoMember (5, IsRequired = true, Name = @"duration", DataFormat = DataFormat.FixedSize)]
        public float duration {
            get { return _duration; }
            set { _duration = value; }
        }

        private float _durationMax;
        [ProtoMember (6, IsRequired = true, Name = @"durationMax", DataFormat = DataFormat.FixedSize)]
        public float durationMax {
            get {
                return _durationMax;
            }
            set {
                _durationMax = value;
            }
        }

        private float _duration2;
        [ProtoMember (7, IsRequired = true, Name = @"duration2", DataFormat = DataFormat.FixedSize)]
        public float duration2 {
            get { return _duration2; }
            set { _duration2 = value; }
        }

        /// <summary>
        /// coef to coef4 are stored and sent independently, four bytes each plus a one-byte key,
        /// twenty bytes in all.
        /// </summary>
        private float _coef;
        [ProtoMember (8, IsRequired = true, Name = @"coef", DataFormat = DataFormat.FixedSize)]
        public float coef {
            get { return _coef; }
            set { _coef = value; }
        }

        private float _coef2;
        [ProtoMember (9, IsRequired = true, Name = @"coef2", DataFormat = DataFormat.FixedSize)]
        public float coef2 {
            get { return _coef2; }
            set { _coef2 = value; }
        }

        private float _coef3;
        [ProtoMember (10, IsRequired = true, Name = @"coef3", DataFormat = DataFormat.FixedSize)]
        public float coef3 {
            get { return _coef3; }
            set { _coef3 = value; }
        }

        private float _coef4;
        [ProtoMember (11, IsRequired = true, Name = @"coef4", DataFormat = DataFormat.FixedSize)]
        public float coef4 {
            get { return _coef4; }
            set { _coef4 = value; }
        }

        /// <summary>
        /// The flags at tags 12 to 16 are varints of one byte each and are written even when false.
        /// </summary>
        private bool _blockable;
        [ProtoMember (12, IsRequired = true, Name = @"blockable", DataFormat = DataFormat.Default)]
        public bool blockable {
            get { return _blockable; }
            set { _blockable = value; }
        }

        private bool _removable;
        [ProtoMember (13, IsRequired = true, Name = @"removable", DataFormat = DataFormat.Default)]
        public bool removable {
            get { return _removable; }
            set { _removable = value; }
        }

        private bool _haveBall;
        [ProtoMember (14, IsRequired = true, Name = @"haveBall", DataFormat = DataFormat.Default)]
        public bool haveBall {
            get { return _haveBall; }
            set { _haveBall = value; }
        }

        private bool _releaseBall;
        [ProtoMember (15, IsRequired = true, Name = @"releaseBall", DataFormat = DataFormat.Default)]
        public bool releaseBall {
            get { return _releaseBall; }
            set { _releaseBall = value; }
        }

        /// <summary>
        /// Tag 16 with wire type 0 gives key 16*8+0 = 128, which needs two varint bytes. This is
        /// the first member whose key does not fit in one byte, so this flag costs three bytes.
        /// </summary>
        private bool _inmunity;
        [ProtoMember (16, IsRequired = true, Name = @"inmunity", DataFormat = DataFormat.Default)]
        public bool inmunity {
            get { return _inmunity; }
            set { _inmunity = value; }
        }

        /// <summary>
        /// sourcePosition and velocity are nested Vector3 messages under tags 17 and 18. Their keys
        /// are 138 and 146, two bytes each, and each is followed by its own length prefix.
        /// </summary>
        private Vector3 _sourcePosition;
        [ProtoMember (17, IsRequired = true, Name = @"sourcePosition", DataFormat = DataFormat.Default)]
        public Vector3 sourcePosition {
            get { return _sourcePosition; }
            set { _sourcePosition = value; }
        }

        private Vector3 _velocity;
        [ProtoMember (18, IsRequired = true, Name = @"velocity", DataFormat = DataFormat.Default)]
        public Vector3 velocity {
            get { return _velocity; }
            set { _velocity = value; }
        }

        /// <summary>
        /// angleImpact and angleObjectDirection are fixed four-byte floats at tags 19 and 20. Each
        /// costs six bytes, including its two-byte key.
        /// </summary>
        private float _angleImpact;
        [ProtoMember (19, IsRequired = true, Name = @"angleImpact", DataFormat = DataFormat.FixedSize)]
        public float angleImpact {
            get { return _angleImpact; }
            set { _angleImpact = value; }
        }

        private float _angleObjectDirection;
        [ProtoMember (20, IsRequired = true, Name = @"angleObjectDirection", DataFormat = DataFormat.FixedSize)]
        public float angleObjectDirection {
            get { return _angleObjectDirection; }
            set { _angleObjectDirection = value; }
        }

        /// <summary>
        /// The three stack counts are independent varints. This class does not bound currentStacks
        /// or stacksToApply by maxStacks, so currentStacks 5 with maxStacks 3 serializes unchanged.
        /// </summary>
        private int _currentStacks;
        [ProtoMember (21, IsRequired = true, Name = @"currentStacks", DataFormat = DataFormat.TwosComplement)]
        public int currentStacks {
            get { return _currentStacks; }
            set { _currentStacks = value; }
        }

        private int _stacksToApply;
        [ProtoMember (22, IsRequired = true, Name = @"stacksToApply", DataFormat = DataFormat.TwosComplement)]
        public int stacksToApply {
            get {
                return _stacksToApply;
            }
            set {
                _stacksToApply = value;
            }
        }

        private int _maxStacks;
        [ProtoMember (23, IsRequired = true, Name = @"maxStacks", DataFormat = DataFormat.TwosComplement)]
        public int maxStacks {
            get {
                return _maxStacks;
            }
            set {
                _maxStacks = value;
            }
        }
    }
}

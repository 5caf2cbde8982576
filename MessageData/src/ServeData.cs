/*
 * Describes a serve as a protobuf-net message that derives from Data. It holds goal and ball id
 * integers, a first-serve flag and a reset flag, a starting position as a nested Vector3, and
 * starting speed, damage, distance and angle as 32-bit floats. All nine members are required and
 * are written on every serialization, defaults included.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of ServeData</summary>
    [Serializable, ProtoContract (Name = @"ServeData")]
    public class ServeData : Data
    {        
        
        /// <summary>
        /// TwosComplement encodes goal as a plain varint. Values 0 to 127 take one byte, while a
        /// negative value takes ten.
        /// </summary>
        private int _goal;
        [ProtoMember(1, IsRequired = true, Name = @"goal", DataFormat = DataFormat.TwosComplement)]
        public int goal
        {
            get { return _goal; }
            set { _goal = value; }
        }
        private bool _firstServe;
        [ProtoMember(2, IsRequired = true, Name = @"firstServe", DataFormat = DataFormat.Default)]
        public bool firstServe
        {
            get { return _firstServe; }
            set { _firstServe = value; }
        }
        private MessageData.Vector3 _initialPosition;
        [ProtoMember(3, IsRequired = true, Name = @"initialPosition", DataFormat = DataFormat.Default)]
        public MessageData.Vector3 initialPosition
        {
            get { return _initialPosition; }
            set { _initialPosition = value; }
        }
        /// <summary>
        /// The four floats at tags 4 to 7 each cost five bytes on the wire, one key byte and four
        /// value bytes. Together they add twenty bytes whatever their values.
        /// </summary>
        private float _initialSpeed;
        [ProtoMember(4, IsRequired = true, Name = @"initialSpeed", DataFormat = DataFormat.FixedSize)]
        public float initialSpeed
        {
            get { return _initialSpeed; }
            set { _initialSpeed = value; }
        }
        private float _initialDamage;
        [ProtoMember(5, IsRequired = true, Name = @"initialDamage", DataFormat = DataFormat.FixedSize)]
        public float initialDamage
        {
            get { return _initialDamage; }
            set { _initialDamage = value; }
        }
        private float _distance;
        [ProtoMember(6, IsRequired = true, Name = @"distance", DataFormat = DataFormat.FixedSize)]
        public float distance
        {
            get { return _distance; }
            set { _distance = value; }
        }
        private float _angle;
        [ProtoMember(7, IsRequired = true, Name = @"angle", DataFormat = DataFormat.FixedSize)]
        public float angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        private int _idBall;
        [ProtoMember(8, IsRequired = true, Name = @"idBall", DataFormat = DataFormat.TwosComplement)]
        public int idBall
        {
            get { return _idBall; }
            set { _idBall = value; }
        }
        /// <summary>
        /// reset holds the highest tag, 9. A new member needs an unused number, because reusing one
        /// would make existing encoded messages decode into the wrong member.
        /// </summary>
        private bool _reset;
        [ProtoMember(9, IsRequired = true, Name = @"reset", DataFormat = DataFormat.Default)]
        public bool reset
        {
            get { return _reset; }
            set { _reset = value; }
        }
    }
}

/*
 * Extends HeroLaunchData with the parameters of a parabolic launch. It holds an angle and a
 * distance as 32-bit floats, four boolean flags for the kind of launch, and a clearance position
 * as a nested Vector3 message. ClearanceData embeds this type, so any member change here also
 * changes ClearanceData's encoded form.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of HeroParabolicLaunchData</summary>
    [Serializable, ProtoContract (Name = @"HeroParabolicLaunchData")]
    public class HeroParabolicLaunchData : HeroLaunchData
    {            
        
        /// <summary>
        /// FixedSize stores the float as four raw IEEE 754 bytes with wire type 5. With its
        /// one-byte key, angle always costs five bytes, and distance under tag 4 costs the same.
        /// </summary>
        private float _angle;
        [ProtoMember(1, IsRequired = true, Name = @"angle", DataFormat = DataFormat.FixedSize)]
        public float angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        private bool _isServe;
        [ProtoMember(2, IsRequired = true, Name = @"isServe", DataFormat = DataFormat.Default)]
        public bool isServe
        {
            get { return _isServe; }
            set { _isServe = value; }
        }
        private bool _isClearance;
        [ProtoMember(3, IsRequired = true, Name = @"isClearance", DataFormat = DataFormat.Default)]
        public bool isClearance
        {
            get { return _isClearance; }
            set { _isClearance = value; }
        }
        private float _distance;
        [ProtoMember(4, IsRequired = true, Name = @"distance", DataFormat = DataFormat.FixedSize)]
        public float distance
        {
            get { return _distance; }
            set { _distance = value; }
        }
        private bool _isBlock;
        [ProtoMember(5, IsRequired = true, Name = @"isBlock", DataFormat = DataFormat.Default)]
        public bool isBlock
        {
            get { return _isBlock; }
            set { _isBlock = value; }
        }
        private bool _isDash;
        [ProtoMember(6, IsRequired = true, Name = @"isDash", DataFormat = DataFormat.Default)]
        public bool isDash
        {
            get { return _isDash; }
            set { _isDash = value; }
        }
        /// <summary>
        /// The Vector3 is written as a length-delimited sub-message whose key byte is 7*8+2 = 58,
        /// followed by its own length prefix.
        /// </summary>
        private MessageData.Vector3 _clearancePosition;
        [ProtoMember(7, IsRequired = true, Name = @"clearancePosition", DataFormat = DataFormat.Default)]
        public MessageData.Vector3 clearancePosition
        {
            get { return _clearancePosition; }
            set { _clearancePosition = value; }
        }
    }
}

/*
 * Extends HeroLaunchData with two required boolean flags for an effect launch. protobuf-net writes
 * each as a one-byte varint after its key, even when false.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of HeroEffectLaunchData</summary>
    [Serializable, ProtoContract (Name = @"HeroEffectLaunchData")]
    public class HeroEffectLaunchData : HeroLaunchData
    {            
        
        private bool _isClosedEffect;
        [ProtoMember(1, IsRequired = true, Name = @"isClosedEffect", DataFormat = DataFormat.Default)]
        public bool isClosedEffect
        {
            get { return _isClosedEffect; }
            set { _isClosedEffect = value; }
        }
        /// <summary>
        /// Tag numbers, not names, identify members on the wire. Renumbering this one would make
        /// already encoded messages decode into the wrong member.
        /// </summary>
        private bool _isUpForce;
        [ProtoMember(2, IsRequired = true, Name = @"isUpForce", DataFormat = DataFormat.Default)]
        public bool isUpForce
        {
            get { return _isUpForce; }
            set { _isUpForce = value; }
        }
    }
}

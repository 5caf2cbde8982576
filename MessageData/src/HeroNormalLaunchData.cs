/*
 * Extends HeroLaunchData with one required automatic flag. protobuf-net writes it under tag 1 on
 * every serialization, even when false.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of HeroNormalLaunchData</summary>
    [Serializable, ProtoContract (Name = @"HeroNormalLaunchData")]
    public class HeroNormalLaunchData : HeroLaunchData
    {            
        
        private bool _automatic;
        [ProtoMember(1, IsRequired = true, Name = @"automatic", DataFormat = DataFormat.Default)]
        public bool automatic
        {
            get { return _automatic; }
            set { _automatic = value; }
        }
    }
}

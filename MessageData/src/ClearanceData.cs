/*
 * Carries one clearance event as a protobuf-net message that derives from Data. It holds two ints
 * for team and player number, a dash flag, and a nested HeroParabolicLaunchData sub-message. Every
 * member is marked required, so protobuf-net writes each one even when it holds its default of 0
 * or false.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of ClearanceData</summary>
    [Serializable, ProtoContract (Name = @"ClearanceData")]
    public class ClearanceData : Data
    {
        
        private int _team;
        [ProtoMember(1, IsRequired = true, Name = @"team", DataFormat = DataFormat.TwosComplement)]
        public int team
        {
            get { return _team; }
            set { _team = value; }
        }
        private int _playerNumber;
        [ProtoMember(2, IsRequired = true, Name = @"playerNumber", DataFormat = DataFormat.TwosComplement)]
        public int playerNumber
        {
            get { return _playerNumber; }
            set { _playerNumber = value; }
        }
        private bool _isDashing;
        [ProtoMember(3, IsRequired = true, Name = @"isDashing", DataFormat = DataFormat.Default)]
        public bool isDashing
        {
            get { return _isDashing; }
            set { _isDashing = value; }
        }
        /// <summary>
        /// The setter stores the given HeroParabolicLaunchData reference as is, so caller and
        /// holder share one instance. On the wire it goes out as a length-delimited sub-message
        /// under tag 4.
        /// </summary>
        private MessageData.HeroParabolicLaunchData _parabolicLaunchData;
        [ProtoMember(4, IsRequired = true, Name = @"parabolicLaunchData", DataFormat = DataFormat.Default)]
        public MessageData.HeroParabolicLaunchData parabolicLaunchData
        {
            get { return _parabolicLaunchData; }
            set { _parabolicLaunchData = value; }
        }
    }
}

/*
 * Records a profile's selected avatar and frame as two required integers in a protobuf-net
 * message. Unlike HeroLaunchData and InitializeRemoteData, this class does not derive from Data.
 */
using ProtoBuf;
namespace MessageData
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ProfileData")]
    public partial class ProfileData
    {
        /// <summary>
        /// Both values are 0 until set, and being required, both are always written.
        /// </summary>
        public ProfileData() { }
        private int _AvatarSelected;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AvatarSelected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AvatarSelected
        {
            get { return _AvatarSelected; }
            set { _AvatarSelected = value; }
        }
        private int _FrameSelected;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"FrameSelected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FrameSelected
        {
            get { return _FrameSelected; }
            set { _FrameSelected = value; }
        }
    }

}

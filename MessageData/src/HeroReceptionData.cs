/*
 * Describes one reception of the ball by a hero as a protobuf-net message that derives from Data.
 * It records who received it (team, player number, ball id) and the ball's position, the ball's
 * velocity and the hero's position as nested Vector3 messages. It also carries flags for fixed
 * position, jumping and confirmation, plus float and integer delay values. All fourteen members
 * are required, so each is written on every serialization even at its default. Tags 1 to 14 each
 * fit in a single key byte, because a key is the tag times eight plus the wire type and stays
 * below 128.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of HeroReceptionData</summary>
    [Serializable, ProtoContract (Name = @"HeroReceptionData")]
    public class HeroReceptionData : Data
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
        /// <summary>
        /// Each of the three Vector3 members is encoded as its own length-delimited sub-message.
        /// Here the key byte is 3*8+2 = 26.
        /// </summary>
        private MessageData.Vector3 _ballPosition;
        [ProtoMember(3, IsRequired = true, Name = @"ballPosition", DataFormat = DataFormat.Default)]
        public MessageData.Vector3 ballPosition
        {
            get { return _ballPosition; }
            set { _ballPosition = value; }
        }
        private MessageData.Vector3 _ballVelocity;
        [ProtoMember(4, IsRequired = true, Name = @"ballVelocity", DataFormat = DataFormat.Default)]
        public MessageData.Vector3 ballVelocity
        {
            get { return _ballVelocity; }
            set { _ballVelocity = value; }
        }
        private MessageData.Vector3 _heroPosition;
        [ProtoMember(5, IsRequired = true, Name = @"heroPosition", DataFormat = DataFormat.Default)]
        public MessageData.Vector3 heroPosition
        {
            get { return _heroPosition; }
            set { _heroPosition = value; }
        }
        private bool _fixedPosition;
        [ProtoMember(6, IsRequired = true, Name = @"fixedPosition", DataFormat = DataFormat.Default)]
        public bool fixedPosition
        {
            get { return _fixedPosition; }
            set { _fixedPosition = value; }
        }
        /// <summary>
        /// Because needConfirm is required, a false value is still written explicitly rather than
        /// left absent from the message.
        /// </summary>
        private bool _needConfirm;
        [ProtoMember(7, IsRequired = true, Name = @"needConfirm", DataFormat = DataFormat.Default)]
        public bool needConfirm
        {
            get { return _needConfirm; }
            set { _needConfirm = value; }
        }
        private bool _jumping;
        [ProtoMember(8, IsRequired = true, Name = @"jumping", DataFormat = DataFormat.Default)]
        public bool jumping
        {
            get { return _jumping; }
            set { _jumping = value; }
        }
        /// <summary>
        /// recoil and delayExpected use FixedSize, so each costs four value bytes plus a one-byte
        /// key whatever the number.
        /// </summary>
        private float _recoil;
        [ProtoMember(9, IsRequired = true, Name = @"recoil", DataFormat = DataFormat.FixedSize)]
        public float recoil
        {
            get { return _recoil; }
            set { _recoil = value; }
        }
        private float _delayExpected;
        [ProtoMember(10, IsRequired = true, Name = @"delayExpected", DataFormat = DataFormat.FixedSize)]
        public float delayExpected
        {
            get { return _delayExpected; }
            set { _delayExpected = value; }
        }
        /// <summary>
        /// The three delay integers use TwosComplement, which is a plain varint. Values 0 to 127
        /// take one byte and 128 takes two, while any negative value is sign-extended to ten bytes.
        /// </summary>
        private int _launchApplyFrameDelay;
        [ProtoMember(11, IsRequired = true, Name = @"launchApplyFrameDelay", DataFormat = DataFormat.TwosComplement)]
        public int launchApplyFrameDelay
        {
            get { return _launchApplyFrameDelay; }
            set { _launchApplyFrameDelay = value; }
        }
        private int _otherLaunchApplyDelay;
        [ProtoMember(12, IsRequired = true, Name = @"otherLaunchApplyDelay", DataFormat = DataFormat.TwosComplement)]
        public int otherLaunchApplyDelay
        {
            get { return _otherLaunchApplyDelay; }
            set { _otherLaunchApplyDelay = value; }
        }
        private int _confirmationDelay;
        [ProtoMember(13, IsRequired = true, Name = @"confirmationDelay", DataFormat = DataFormat.TwosComplement)]
        public int confirmationDelay
        {
            get { return _confirmationDelay; }
            set { _confirmationDelay = value; }
        }
        /// <summary>
        /// idBall is also a plain varint, so ids from 0 to 127 cost one byte after the key.
        /// </summary>
        private int _idBall;
        [ProtoMember(14, IsRequired = true, Name = @"idBall", DataFormat = DataFormat.TwosComplement)]
        public int idBall
        {
            get { return _idBall; }
            set { _idBall = value; }
        }
    }
}

/*
 * Holds five numbers as one protobuf-net message, two integers written as varints and three floats
 * in the four-byte fixed encoding, each under the tag set in its ProtoMember attribute.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    [Serializable, ProtoContract(Name = @"FrostStateData")]
    public class FrostStateData
    {

        private int _applyStacks;
        /// <summary>
        /// Tag numbers identify each value on the wire, not property names or declaration order.
        /// Renumbering a tag makes older payloads decode into the wrong property, or be skipped.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"applyStacks", DataFormat = DataFormat.TwosComplement)]
        public int applyStacks
        {
            get { return _applyStacks; }
            set { _applyStacks = value; }
        }

        private float _slowDuration;
        /// <summary>
        /// FixedSize keeps the standard four-byte float encoding, so the exact bits, including
        /// negative values and NaN, are preserved.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"slowDuration", DataFormat = DataFormat.FixedSize)]
        public float slowDuration
        {
            get { return _slowDuration; }
            set { _slowDuration = value; }
        }

        private float _rootDuration;
        [ProtoMember(3, IsRequired = true, Name = @"rootDuration", DataFormat = DataFormat.FixedSize)]
        public float rootDuration
        {
            get { return _rootDuration; }
            set { _rootDuration = value; }
        }

        private float _slowSpeedReduction;
        [ProtoMember(4, IsRequired = true, Name = @"slowSpeedReduction", DataFormat = DataFormat.FixedSize)]
        public float slowSpeedReduction
        {
            get { return _slowSpeedReduction; }
            set { _slowSpeedReduction = value; }
        }

        private int _maxStacks;
        /// <summary>
        /// IsRequired makes the value be written even when it is zero, so the tag is present in
        /// every encoded message.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"maxStacks", DataFormat = DataFormat.TwosComplement)]
        public int maxStacks
        {
            get { return _maxStacks; }
            set { _maxStacks = value; }
        }
    }
}

/*
 * Describes one stacked skill effect as a protobuf-net message with an id, a time, a coefficient
 * and removable and stackeable flags. HeroLaunchData keeps lists of these for critical, speed,
 * damage, slow and life-steal modifiers. Because this is a class, HeroLaunchData.SetInternal
 * shares these objects between copies rather than duplicating them.
 */
using System;
using ProtoBuf;
namespace MessageData
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SkillsNatureStackState")]
    public partial class SkillsNatureStackState
    {
        public SkillsNatureStackState() { }
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private float _time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// removable and stackeable are required, so a false value is written explicitly rather
        /// than omitted.
        /// </summary>
        private bool _removable;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"removable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool removable
        {
            get { return _removable; }
            set { _removable = value; }
        }
        private float _coef;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"coef", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float coef
        {
            get { return _coef; }
            set { _coef = value; }
        }
        private bool _stackeable;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"stackeable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool stackeable
        {
            get { return _stackeable; }
            set { _stackeable = value; }
        }
    }
}

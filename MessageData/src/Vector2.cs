/*
 * An x and y pair of floats serialized by protobuf-net as two fixed four-byte fields. Being a
 * class, it is shared by reference when assigned, and a new instance starts at (0, 0).
 */
using System;
using ProtoBuf;
namespace MessageData {

    [global::System.Serializable, ProtoBuf.ProtoContract(Name = "Vector2")]
    public partial class Vector2
    {
        public Vector2() { }
        private float _x;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            set { _x = value; }
        }
        private float _y;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float y
        {
            get { return _y; }
            set { _y = value; }
        }
    }
}

/*
 * An x, y, z triple of floats serialized by protobuf-net. Each required fixed four-byte field adds
 * a one-byte tag, so the message body takes 15 bytes: three tags plus twelve bytes of data. Being
 * a class, it is shared by reference when assigned, and a new instance starts at (0, 0, 0).
 */
using System;
using ProtoBuf;
namespace MessageData {

    [global::System.Serializable, ProtoBuf.ProtoContract(Name = "Vector3")]
    public partial class Vector3
    {
        public Vector3() { }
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
        private float _z;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float z
        {
            get { return _z; }
            set { _z = value; }
        }
    }
}

// Stand-in for Odin Serializer (Sirenix.Serialization): the attribute that marks a member for
// Odin's serializer. Nothing reads it here.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute { }
}

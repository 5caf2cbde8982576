// Part of the engine stand-in: what the engine's serializer gives a new script or asset. A
// serialized field is never null: a string is empty, an array or list is empty, and a
// [Serializable] class is a new instance with its own fields so filled. Object references stay
// unset. Only the scripts' own types are filled (the stand-ins' types fill theirs).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedDefaults
    {
        internal static void Fill(object target) { Fill(target, 0); }

        static void Fill(object target, int depth)
        {
            if (depth > 7) return;
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (f.FieldType.IsValueType || f.GetValue(target) != null) continue;
                    object value = DefaultValue(f.FieldType, depth);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        static object DefaultValue(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsAbstract || !type.IsDefined(typeof(SerializableAttribute), false)) return null;
            if (type.GetConstructor(Type.EmptyTypes) == null) return null;
            object value = Activator.CreateInstance(type);
            Fill(value, depth + 1);
            return value;
        }
    }
}

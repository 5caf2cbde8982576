// Part of the engine stand-in: Object.Instantiate. A GameObject is copied with its children
// and their components; a component's fields are copied as the engine's serializer would
// (public or [SerializeField] fields of serializable types for game scripts, every field for
// the stand-ins' own types), and references to objects inside the copied hierarchy are
// re-pointed to their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_StubAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;

            if (source == null)
            {
                Object copy = NewObject(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                ScriptableObject so = copy as ScriptableObject;
                if (so != null) EngineLoop.OnScriptableObjectCreated(so);
                return copy;
            }

            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs) CopyComponent(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";

            // Place the copy while it is inactive, then let it join the scene and wake up.
            bool active = root.m_ActiveSelf;
            root.m_ActiveSelf = false;
            Transform t = root.transform;
            Transform from = source.transform;
            if (parent == null || worldSpace)
            {
                t.localPosition = from.position;
                t.localRotation = from.rotation;
                t.localScale = from.lossyScale;
            }
            if (parent != null) t.SetParent(parent, worldSpace);
            else EngineLoop.SetSceneRecursive(root, SceneManagement.SceneManager.ActiveSceneData);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            root.m_ActiveSelf = active;
            EngineLoop.OnLiveStateChanged(root, false);
            return map[original];
        }

        static Object NewObject(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return (Object)Activator.CreateInstance(type, true);
            Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
            o.AssignNewInstanceID();
            return o;
        }

        // Makes the GameObjects and empty components of the copy (outside the scenes, so nothing runs yet).
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy;
            EngineLoop.CreatingAsset = true;
            try { copy = new GameObject(source.name, source.transform.GetType()); }
            finally { EngineLoop.CreatingAsset = false; }
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.hideFlags = source.hideFlags;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));

            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = EngineLoop.CreateComponentObject(c.GetType());
                EngineLoop.AttachComponent(copy, cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            Transform ft = from as Transform;
            if (ft != null)
            {
                Transform tt = (Transform)to;
                tt.localPosition = ft.localPosition;
                tt.localRotation = ft.localRotation;
                tt.localScale = ft.localScale;
            }
            Behaviour fb = from as Behaviour;
            if (fb != null) ((Behaviour)to).m_Enabled = fb.m_Enabled;
            CopyFields(from, to, map);
        }

        // The engine's own base classes keep their state in fields that a copy must not take.
        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject);
        }

        static List<FieldInfo> CopiedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                bool stub = t.Assembly == s_StubAssembly;
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                    if (stub ? !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 : IsSerialized(f)) list.Add(f);
            }
            s_Fields[type] = list;
            return list;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsLiteral || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (allowCollection && t.IsArray) return IsSerializableType(t.GetElementType(), false);
            if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsValueType && t.Assembly == s_StubAssembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition
                && (t.Assembly == s_StubAssembly || !t.IsGenericType || t.Namespace == "UnityEngine.Events");
        }

        static readonly Dictionary<Type, bool> s_HoldsReferences = new Dictionary<Type, bool>();

        // Whether a struct has (directly or in nested structs) fields that a copy must re-point or copy.
        static bool HoldsReferences(Type type)
        {
            bool holds;
            if (s_HoldsReferences.TryGetValue(type, out holds)) return holds;
            s_HoldsReferences[type] = false;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType;
                if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string)) continue;
                if (!ft.IsValueType || HoldsReferences(ft)) { holds = true; break; }
            }
            s_HoldsReferences[type] = holds;
            return holds;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // Here a null stays null in the copy, whereas Unity's serializer has no null for a
            // serialized string, array, list or [Serializable] class field, so Unity's clone gets
            // an empty value or a new instance there.
            if (value == null) return null;
            Object o = value as Object;
            if (o is Object)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            // The copy follows the value's runtime type, so a derived instance held in a field
            // declared as its base class is copied as the derived class, whereas Unity's
            // serializer (without SerializeReference) rebuilds it as the declared type and drops
            // the derived fields.
            Type type = value.GetType();
            // Past depth 10 the original value is returned, so the clone shares it with the
            // source, whereas Unity's serializer stops at its depth limit of ten and does not
            // carry deeper data into the copy.
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 10) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (type.IsValueType)
            {
                if (!HoldsReferences(type)) return value;
                object boxed = value;   // already a boxed copy
                CopyFields(value, boxed, map);
                return boxed;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo f in CopiedFields(type))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;   // other objects held by the stand-ins' own fields are shared
        }
    }
}

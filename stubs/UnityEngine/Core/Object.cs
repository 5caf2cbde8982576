// Stand-in for UnityEngine.Object: the base of everything the engine holds.
// A destroyed object compares equal to null (as in the engine); Instantiate copies through
// ObjectCloner, Destroy is carried out at the end of the frame by EngineLoop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public class Object
    {
        static int s_NextInstanceID;

        int m_InstanceID = ++s_NextInstanceID;
        string m_Name = "";
        internal bool m_Destroyed;

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        /// <summary>
        /// GetName returns the stored name even after the object has been destroyed, whereas in
        /// Unity reading the name of a destroyed object throws.
        /// </summary>
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public int GetInstanceID() { return m_InstanceID; }

        // For copies made without running a constructor.
        internal void AssignNewInstanceID() { m_InstanceID = ++s_NextInstanceID; m_Name = ""; }

        public override int GetHashCode() { return m_InstanceID; }

        // Equal to itself, and to null once destroyed (lists of objects compare by reference).
        public override bool Equals(object other)
        {
            return other == null ? m_Destroyed : ReferenceEquals(this, other);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // --- Instantiate ---
        public static Object Instantiate(Object original)
        {
            return ObjectCloner.Instantiate(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return ObjectCloner.Instantiate(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return ObjectCloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ObjectCloner.Instantiate(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return ObjectCloner.Instantiate(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // --- Destroy ---
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { EngineLoop.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        /// <summary>
        /// This stub ignores the allowDestroyingAssets flag and destroys anything it is given,
        /// whereas Unity refuses to destroy an asset with an error unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineLoop.DestroyNow(obj); }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        /// <summary>
        /// Given a child object or its component, this stub moves the child's whole root hierarchy
        /// into the kept scene, whereas Unity accepts only root GameObjects (or their components)
        /// and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { SceneManagement.SceneManager.MoveToDontDestroyOnLoad(target); }

        // --- Find ---
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = EngineLoop.FindLiveObjects(type);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = EngineLoop.FindLiveObjects(type);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }
}

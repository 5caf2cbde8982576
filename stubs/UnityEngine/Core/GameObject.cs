// Stand-in for UnityEngine.GameObject: holds its components (the Transform first), its
// active flag, layer and tag, and the scene it lives in. Lifecycle calls go through EngineLoop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;   // null for prefab assets (objects outside any scene)
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = typeof(Transform);
            if (components != null)
                foreach (Type t in components)
                    if (typeof(Transform).IsAssignableFrom(t)) transformType = t;
            m_Transform = (Transform)EngineLoop.CreateComponentObject(transformType);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Scene = EngineLoop.CreatingAsset ? null : SceneManager.ActiveSceneData;
            EngineLoop.RegisterGameObject(this);
            if (components != null)
                foreach (Type t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any value is stored here, unlike Unity, which logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// This is a plain string comparison, while Unity also logs an error when the tag is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        // Active in a loaded scene: the state in which the lifecycle runs.
        internal bool IsLive { get { return !m_Destroyed && m_Scene != null && activeInHierarchy; } }

        public Scene scene { get { return new Scene(m_Scene); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasLive = IsLive;
            m_ActiveSelf = value;
            EngineLoop.OnLiveStateChanged(this, wasLive);
        }

        internal void ReplaceTransform(Transform t)
        {
            int i = m_Components.IndexOf(m_Transform);
            m_Components[i] = t;
            m_Transform = t;
        }

        // --- components ---
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return EngineLoop.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_Transform.m_Children)
            {
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(includeInactive, list);
            return list.ToArray();
        }

        void CollectInChildren<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) results.Add((T)(object)c);
            foreach (Transform child in m_Transform.m_Children)
                child.gameObject.CollectInChildren(includeInactive, results);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        // Calls the named method on every script of this object (with value when it takes one argument).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = EngineLoop.SendMessageTo(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // --- finding ---
        public static GameObject Find(string name) { return EngineLoop.FindGameObject(name); }

        /// <summary>
        /// A tag that is not defined simply finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneGameObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}

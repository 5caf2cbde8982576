// Stand-in for the engine's player loop (not an engine type): the start program and the tests
// drive the game through this class. It keeps the objects of the loaded scenes, calls the
// scripts' magic methods (found by reflection, private and inherited ones too) and runs a
// frame in the engine's order:
//   scene loads -> Start -> FixedUpdate steps (+ WaitForFixedUpdate) -> Start -> Update
//   -> Invoke calls and coroutines -> LateUpdate -> OnGUI -> pending Destroy -> WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static readonly CoroutineScheduler Scheduler = new CoroutineScheduler();
        internal static bool CreatingAsset;

        // Raised after each fixed step's FixedUpdate calls (for the physics stand-in).
        internal static event Action FixedStepDone;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        // ------------------------------------------------------------------ start-program API

        /// <summary>Adds a scene to the build list (build index = order of adding); loading it runs build.</summary>
        public static void AddScene(string name, Action build)
        {
            SceneManager.s_BuildScenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Registers an asset for Resources.Load (path inside a Resources folder, no extension).</summary>
        public static void AddResource(string path, Object asset)
        {
            Resources.s_Assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        /// <summary>Creates a GameObject outside the scenes (a prefab): its scripts don't run until it is instantiated.
        /// Children made with new GameObject join it when parented to it.</summary>
        public static GameObject CreatePrefab(string name)
        {
            CreatingAsset = true;
            try { return new GameObject(name); }
            finally { CreatingAsset = false; }
        }

        /// <summary>Runs one frame of deltaTime seconds (unscaled).</summary>
        public static void Step(float deltaTime)
        {
            // Destroys asked for between frames (by the start or a test) are done first, as at the
            // end of the frame that asked for them.
            ProcessDestroyQueue();
            SceneManager.ProcessPendingLoads();

            Time.s_FrameCount++;
            Time.s_UnscaledDeltaTime = deltaTime;
            // Realtime advances only by each step's deltaTime, so realtimeSinceStartup and
            // WaitForSecondsRealtime follow the simulated frames here, while in Unity they follow
            // the real clock.
            Time.s_Realtime += deltaTime;
            Time.s_DeltaTime = Math.Min(deltaTime, Time.MaximumDeltaTime) * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            RunStarts();

            while (Time.fixedDeltaTime > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    CallOnAll("FixedUpdate");
                    if (FixedStepDone != null) FixedStepDone();
                    Scheduler.ResumeFixedUpdate();
                }
                finally { Time.s_InFixedStep = false; }
            }

            RunStarts();
            CallOnAll("Update");
            Scheduler.RunInvokes();
            Scheduler.ResumeAfterUpdate();
            CallOnAll("LateUpdate");
            // OnGUI runs once per frame with a single KeyDown or Layout event, unlike Unity, which
            // calls it several times per frame, once for each GUI event such as Layout and
            // Repaint.
            Event.current.type = Input.keyboardKeyDown ? EventType.KeyDown : EventType.Layout;
            CallOnAll("OnGUI");
            ProcessDestroyQueue();
            Scheduler.ResumeEndOfFrame();
            ProcessDestroyQueue();
        }

        /// <summary>Runs n frames of deltaTime seconds each.</summary>
        public static void RunFrames(int n, float deltaTime)
        {
            for (int i = 0; i < n; i++) Step(deltaTime);
        }

        /// <summary>Runs frames of deltaTime until the given number of (unscaled) seconds have passed.</summary>
        public static void RunSeconds(float seconds, float deltaTime)
        {
            float end = Time.s_Realtime + seconds - deltaTime * 0.5f;
            while (Time.s_Realtime < end) Step(deltaTime);
        }

        /// <summary>Ends the run: destroys every object (OnDisable/OnDestroy run), then clears scenes,
        /// registered scenes and assets, time, PlayerPrefs and pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            foreach (ScriptableObject so in s_ScriptableObjects.ToArray()) DestroyNow(so);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_ScriptableObjects.Clear();
            s_PendingDestroy.Clear();
            Scheduler.Clear();
            Resources.s_Assets.Clear();
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            QuitRequested = false;
            GUI.s_Pressed = null;
        }

        // ------------------------------------------------------------------ registry

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

        internal static IEnumerable<GameObject> SceneGameObjects()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Scene != null) yield return go;
        }

        internal static void SetSceneRecursive(GameObject go, SceneData scene)
        {
            go.m_Scene = scene;
            foreach (Transform child in go.transform.m_Children) SetSceneRecursive(child.gameObject, scene);
        }

        internal static List<Object> FindLiveObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in SceneGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            foreach (ScriptableObject so in s_ScriptableObjects)
                if (!so.m_Destroyed && type.IsInstanceOfType(so)) found.Add(so);
            return found;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in SceneGameObjects())
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in SceneGameObjects())
            {
                if (go.transform.m_Parent != null || go.name != rootName) continue;
                Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // ------------------------------------------------------------------ components and lifecycle

        internal static Component CreateComponentObject(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is MonoBehaviour) SerializedDefaults.Fill(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.transform)) return null;
                Transform t = (Transform)CreateComponentObject(type);
                t.m_GameObject = go;
                t.TakePlaceOf(go.transform);
                go.transform.m_Destroyed = true;
                go.ReplaceTransform(t);
                return t;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                    if (needed != null && go.GetComponent(needed) == null) AddComponent(go, needed);

            Component c = CreateComponentObject(type);
            AttachComponent(go, c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go.IsLive)
            {
                Awake(mb);
                if (mb.m_Enabled && go.IsLive && !mb.m_Destroyed) Enable(mb);
            }
            return c;
        }

        // Adds a component without running anything (for AddComponent and copies).
        internal static void AttachComponent(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) s_Behaviours.Add(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.m_Awoken = true;
            CallMessage(mb, "Awake");
        }

        static void Enable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = true;
            CallMessage(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        // Called after something that can change whether go (and its children) is live: SetActive,
        // SetParent, moving between scene and assets.
        internal static void OnLiveStateChanged(GameObject go, bool wasLive)
        {
            bool isLive = go.IsLive;
            if (isLive == wasLive) return;
            if (isLive) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.IsLive) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || !go.IsLive) continue;
                if (!mb.m_Awoken) Awake(mb);
                if (mb.m_Enabled && !mb.m_OnEnableCalled && go.IsLive && !mb.m_Destroyed) Enable(mb);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (mb.m_OnEnableCalled) Disable(mb);
                Scheduler.StopAll(mb);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.IsLive || !mb.m_Awoken) return;
            if (mb.m_Enabled && !mb.m_OnEnableCalled) Enable(mb);
            else if (!mb.m_Enabled && mb.m_OnEnableCalled) Disable(mb);
        }

        internal static void OnScriptableObjectCreated(ScriptableObject so)
        {
            SerializedDefaults.Fill(so);
            s_ScriptableObjects.Add(so);
            so.m_Awoken = true;
            CallMessage(so, "Awake");
            CallMessage(so, "OnEnable");
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_OnEnableCalled || mb.m_Destroyed) continue;
                mb.m_Started = true;
                IEnumerator routine = CallMessage(mb, "Start") as IEnumerator;
                if (routine != null) Scheduler.StartCoroutine(mb, routine);
            }
        }

        static void CallOnAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed) CallMessage(mb, message);
        }

        internal static void SendToAllBehaviours(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_GameObject.IsLive) CallMessage(mb, message);
        }

        // ------------------------------------------------------------------ reflection calls

        // The method of that name declared on the type or a base type; parameterless first.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Methods.TryGetValue(type, out byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo withArg = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int count = m.GetParameters().Length;
                    if (count == 0) { found = m; break; }
                    if (count == 1 && withArg == null) withArg = m;
                }
                if (found == null) found = withArg;
            }
            byName[name] = found;
            return found;
        }

        static object Call(object target, MethodInfo m, object value)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // Calls a parameterless magic method if the object has one.
        static object CallMessage(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Call(target, m, null);
        }

        // Calls a method by name (Invoke, StartCoroutine(string)); logs when it is missing.
        internal static object CallMethod(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " which does not exist");
                return null;
            }
            return Call(target, m, value);
        }

        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name);
                if (m == null) continue;
                received = true;
                Call(mb, m, value);
            }
            return received;
        }

        // ------------------------------------------------------------------ destroying

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.s_Time + delay : float.MinValue));
        }

        static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = new List<Object>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    if (s_PendingDestroy[i].Value > Time.s_Time) continue;
                    due.Insert(0, s_PendingDestroy[i].Key);
                    s_PendingDestroy.RemoveAt(i);
                }
                if (due.Count == 0) return;
                foreach (Object obj in due) DestroyNow(obj);
            }
        }

        internal static void DestroySceneObjects(SceneData scene)
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Scene == scene && go.transform.m_Parent == null) DestroyNow(go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            ScriptableObject so = obj as ScriptableObject;
            if (go != null) DestroyGameObject(go);
            else if (component is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (component != null) DestroyComponent(component);
            else if (so != null)
            {
                CallMessage(so, "OnDisable");
                if (so.m_Awoken) CallMessage(so, "OnDestroy");
                so.m_Destroyed = true;
                s_ScriptableObjects.Remove(so);
            }
            else obj.m_Destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children) CollectTree(child.gameObject, list);
        }

        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_OnEnableCalled && !mb.m_Destroyed) Disable(mb);
                }
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy");
                }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        s_Behaviours.Remove(mb);
                        Scheduler.RemoveOwner(mb);
                    }
                }
                go.m_Destroyed = true;
                s_GameObjects.Remove(go);
            }
            Transform parent = root.transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(root.transform);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_OnEnableCalled) Disable(mb);
                if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
                Scheduler.RemoveOwner(mb);
            }
            c.m_Destroyed = true;
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
        }
    }
}

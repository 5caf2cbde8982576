// Stand-in for UnityEngine.SceneManagement. Scenes are not files here: the start registers
// each scene's name with a method that creates its objects (EngineLoop.AddScene; the build
// index is the order of adding). Loading happens at the start of the next frame, as in the
// engine: a single load destroys the objects of the loaded scenes (except those kept by
// DontDestroyOnLoad), builds the new scene and raises sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal string name;
    }

    public struct Scene
    {
        readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data != null ? m_Data.name : null; } }
    }

    public static class SceneManager
    {
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static SceneData s_Active;
        static SceneData s_DontDestroy;
        internal static readonly List<KeyValuePair<string, Action>> s_BuildScenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<AsyncOperation, Action>> s_Pending = new List<KeyValuePair<AsyncOperation, Action>>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // The scene new objects go to (an unnamed one until a scene is loaded).
        internal static SceneData ActiveSceneData
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = new SceneData { name = "" };
                    s_Loaded.Add(s_Active);
                }
                return s_Active;
            }
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
            s_Pending.Clear();
            s_BuildScenes.Clear();
            s_Active = null;
            s_DontDestroy = null;
            sceneLoaded = null;
        }

        internal static void MoveToDontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null || go.m_Scene == null) return;
            if (s_DontDestroy == null) s_DontDestroy = new SceneData { name = "DontDestroyOnLoad" };
            EngineLoop.SetSceneRecursive(go.transform.root.gameObject, s_DontDestroy);
        }

        public static Scene GetActiveScene() { return new Scene(ActiveSceneData); }

        public static void LoadScene(string sceneName) { QueueLoad(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return QueueLoad(sceneName, mode); }

        static AsyncOperation QueueLoad(string sceneName, LoadSceneMode mode)
        {
            int buildIndex = s_BuildScenes.FindIndex(e => e.Key == sceneName);
            if (buildIndex < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Load(s_BuildScenes[buildIndex], mode)));
            return op;
        }

        // Called by EngineLoop at the start of a frame.
        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                KeyValuePair<AsyncOperation, Action> next = s_Pending[0];
                s_Pending.RemoveAt(0);
                next.Value();
                next.Key.m_IsDone = true;
            }
        }

        static void Load(KeyValuePair<string, Action> entry, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_Loaded) EngineLoop.DestroySceneObjects(old);
                s_Loaded.Clear();
            }
            SceneData scene = new SceneData { name = entry.Key };
            s_Loaded.Add(scene);
            SceneData keepActive = s_Active;
            s_Active = scene;   // the scene's objects are created in it
            if (entry.Value != null) entry.Value();
            if (mode == LoadSceneMode.Additive && keepActive != null) s_Active = keepActive;
            if (sceneLoaded != null) sceneLoaded(new Scene(scene), mode);
        }
    }
}

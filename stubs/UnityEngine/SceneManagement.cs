// Stand-in for the Unity engine: SceneManager (records the active scene, fires sceneLoaded; scenes are not built) and AsyncOperation.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Scene loads here finish inside the call, firing sceneUnloaded, activeSceneChanged and
    /// sceneLoaded before it returns, unlike Unity, which completes them in a later frame; every
    /// AsyncOperation reports done at once.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed { add { value?.Invoke(this); } remove { } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int index;
        public string name { get; internal set; }
        public bool IsValid() { return name != null; }
        public string path { get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; } }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main", index = 0 };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Load(new Scene { name = "Scene" + sceneBuildIndex, index = sceneBuildIndex }, mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(new Scene { name = sceneName, index = -1 }, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return new AsyncOperation(); }
        static void Load(Scene s, LoadSceneMode mode)
        {
            Debug.Log("SceneManager.LoadScene: " + s.name);
            if (mode == LoadSceneMode.Single) { var old = active; sceneUnloaded?.Invoke(old); active = s; activeSceneChanged?.Invoke(old, s); }
            sceneLoaded?.Invoke(s, mode);
        }
    }
}

// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement: SceneManager, SceneUtility, Scene, LoadSceneMode).
// The host registers the build list: a scene path per build index, each with the builder that creates that scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string path => SceneManager.loaded.TryGetValue(handle, out var p) ? p : null;
        public string name => path == null ? null : System.IO.Path.GetFileNameWithoutExtension(path);
        public int buildIndex => path == null ? -1 : SceneUtility.GetBuildIndexByScenePath(path);
        public bool isLoaded => SceneManager.loaded.ContainsKey(handle);
        public GameObject[] GetRootGameObjects() => Roots().ToArray();
        internal List<GameObject> Roots() { int h = handle; return Engine.allObjects.Where(g => g && g.transform.parent == null && g.sceneHandle == h).ToList(); }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static readonly List<(string path, Action build)> buildList = new List<(string, Action)>();
        internal static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
        static int nextHandle = 1;
        /// <summary>The scene that objects created now belong to.</summary>
        internal static int creatingScene;
        /// <summary>Host side: the seconds an async load takes to reach 0.9.</summary>
        public static float loadSeconds = 0.5f;
        internal static int CurrentHandle => creatingScene != 0 ? creatingScene : GetActiveScene().handle;

        /// <summary>Host side: adds a scene to the build list with the builder that creates its objects, as its scene file would.</summary>
        public static void AddToBuildList(string path, Action build) => buildList.Add((path, build));
        public static int sceneCountInBuildSettings => buildList.Count;
        internal static string PathOf(int index) => index >= 0 && index < buildList.Count ? buildList[index].path : "";
        internal static int IndexOf(string path) => buildList.FindIndex(b => b.path == path || System.IO.Path.GetFileNameWithoutExtension(b.path) == path);

        public static Scene GetSceneByPath(string path) => new Scene(loaded.FirstOrDefault(p => p.Value == path).Key);
        /// <summary>The first scene loaded of those still loaded: objects made outside a load belong to it.</summary>
        public static Scene GetActiveScene() => new Scene(loaded.Count == 0 ? 0 : loaded.Keys.Min());

        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => Build(index, mode);

        /// <summary>Loads over the next frames. With activation held the progress stops at 0.9 and the load is not done until activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string path, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = IndexOf(path);
            if (index < 0) { Debug.LogError($"Scene '{path}' couldn't be loaded because it has not been added to the build settings"); return null; }
            var op = new AsyncOperation();
            Action<float> hook = null;
            hook = dt =>
            {
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.9f * dt / Math.Max(loadSeconds, 1e-3f)); return; }
                if (!op.allowSceneActivation) return;
                Engine.frameHooks.Remove(hook);
                Build(index, mode);
                op.Complete();
            };
            Engine.frameHooks.Add(hook);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string path) => UnloadSceneAsync(GetSceneByPath(path));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) throw new ArgumentException("Scene to unload is invalid");
            var op = new AsyncOperation();
            Action<float> hook = null;
            hook = dt => { Engine.frameHooks.Remove(hook); Unload(scene); op.Complete(); };
            Engine.frameHooks.Add(hook);
            return op;
        }

        static void Unload(Scene scene)
        {
            foreach (var root in scene.Roots()) Engine.DestroyNow(root);
            loaded.Remove(scene.handle);
        }

        static void Build(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) foreach (var h in loaded.Keys.ToList()) Unload(new Scene(h));
            int handle = nextHandle++;
            loaded[handle] = buildList[index].path;
            int before = creatingScene;
            creatingScene = handle;
            try { using (Engine.Defer()) buildList[index].build(); }
            finally { creatingScene = before; }
        }

        internal static void Clear() { buildList.Clear(); loaded.Clear(); creatingScene = 0; loadSeconds = 0.5f; }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => SceneManager.PathOf(buildIndex);
        public static int GetBuildIndexByScenePath(string scenePath) => SceneManager.IndexOf(scenePath);
    }
}

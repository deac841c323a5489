// Plain engine stand-in (not Unity's code): the loaded scenes by name. Loads and unloads finish on
// a later frame; what a scene holds is the host's (Engine.SetSceneContent), and objects made while
// it loads belong to it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal readonly int handle;

        internal Scene(int handle)
        {
            this.handle = handle;
        }

        public string name => SceneManager.names.TryGetValue(handle, out var sceneName) ? sceneName : null;

        public bool isLoaded => SceneManager.loaded.Contains(handle);

        public GameObject[] GetRootGameObjects()
        {
            int self = handle;
            return Engine.AllGameObjects().Where(go => go.transform.parent == null && go.sceneHandle == self).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        internal static readonly List<int> loaded = new List<int>();
        private static readonly List<KeyValuePair<AsyncOperation, System.Action>> pending = new List<KeyValuePair<AsyncOperation, System.Action>>();
        private static int nextHandle = 1;
        private static int activeHandle;
        private static int loadingHandle;

        internal static int handleForNewObjects => loadingHandle != 0 ? loadingHandle : activeHandle;

        internal static void Reset(string firstScene)
        {
            names.Clear();
            loaded.Clear();
            pending.Clear();
            loadingHandle = 0;
            activeHandle = AddScene(firstScene);
        }

        private static int AddScene(string sceneName)
        {
            int handle = nextHandle++;
            names[handle] = sceneName;
            loaded.Add(handle);
            return handle;
        }

        public static int sceneCount => loaded.Count;

        public static Scene GetSceneAt(int index)
        {
            return new Scene(loaded[index]);
        }

        public static Scene GetSceneByName(string sceneName)
        {
            return new Scene(loaded.FirstOrDefault(handle => names[handle] == sceneName));
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Enqueue(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var handle in loaded.ToList())
                    {
                        Unload(handle);
                    }
                }
                int added = AddScene(sceneName);
                if (mode == LoadSceneMode.Single)
                {
                    activeHandle = added;
                }
                Debug.LogFormat("[Engine] Loaded scene {0}", sceneName);
                if (Engine.sceneContents.TryGetValue(sceneName, out var createObjects))
                {
                    loadingHandle = added;
                    try
                    {
                        createObjects();
                    }
                    finally
                    {
                        loadingHandle = 0;
                    }
                }
            });
        }

        /// <summary>
        /// Unity returns null, with an error, for a scene that is not loaded.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var scene = GetSceneByName(sceneName);
            if (!scene.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid: " + sceneName);
                return null;
            }
            // Unity refuses to unload the last loaded scene, logging an error and returning null.
            // This stub queues that unload like any other, leaving no scene loaded.
            return Enqueue(() => Unload(scene.handle));
        }

        internal static AsyncOperation Enqueue(System.Action work)
        {
            var operation = new AsyncOperation();
            pending.Add(new KeyValuePair<AsyncOperation, System.Action>(operation, work));
            return operation;
        }

        private static void Unload(int handle)
        {
            if (!loaded.Contains(handle))
            {
                return;
            }
            foreach (var root in new Scene(handle).GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
            loaded.Remove(handle);
            if (activeHandle == handle)
            {
                activeHandle = loaded.FirstOrDefault();
            }
            Debug.LogFormat("[Engine] Unloaded scene {0}", names[handle]);
        }

        /// <summary>
        /// Called at the start of each frame: operations asked for in an earlier frame finish, in
        /// order; a load held back by allowSceneActivation waits at 90%.
        /// </summary>
        internal static void Update()
        {
            foreach (var entry in pending.ToList())
            {
                var operation = entry.Key;
                if (!operation.allowSceneActivation)
                {
                    operation.progress = 0.9f;
                    continue;
                }
                pending.Remove(entry);
                entry.Value();
                operation.Complete();
            }
        }
    }
}

// Stand-in for Unity's engine API: UnityEngine.SceneManagement. Scenes are art: loading one puts a blank placeholder
// root named after it into the scene (a single load first destroys what is not kept by DontDestroyOnLoad).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string m_name;
        public string name { get { return m_name; } }
        public bool isLoaded { get { return m_name != null && SceneManager.Loaded.ContainsKey(m_name); } }
        public bool IsValid() { return isLoaded; }
    }

    public static class SceneManager
    {
        static Dictionary<string, GameObject> s_loaded = new Dictionary<string, GameObject>();
        static object s_state;
        static string s_active = "Main";

        internal static Dictionary<string, GameObject> Loaded
        {
            get
            {
                if (s_state != SceneState.Current) { s_state = SceneState.Current; s_loaded = new Dictionary<string, GameObject>(); s_active = "Main"; }
                return s_loaded;
            }
        }

        public static Scene GetSceneByName(string name) { return Loaded.ContainsKey(name) ? new Scene { m_name = name } : new Scene(); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// Loads at once in this stub, where Unity finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var loaded = Loaded;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in SceneState.Current.roots.ToArray())
                    if (!root.m_dontDestroy) Object.Destroy(root);
                loaded.Clear();
                s_active = sceneName;
            }
            loaded[sceneName] = GameObject.Placeholder(sceneName, false);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// The load is done before the operation is returned, unlike Unity, which loads over later
        /// frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return new AsyncOperation(); }

        public static bool UnloadScene(string sceneName)
        {
            GameObject root;
            if (!Loaded.TryGetValue(sceneName, out root)) return false;
            Loaded.Remove(sceneName);
            Object.Destroy(root);
            return true;
        }
    }
}

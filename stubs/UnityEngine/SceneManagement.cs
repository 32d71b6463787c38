// Stand-in for UnityEngine.SceneManagement: LoadScene builds the named scene with the builder the host
// registered (Engine.RegisterScene) at the end of the frame, then raises sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return active; }

        internal static void SetActive(string name) { active = new Scene { name = name }; }
        internal static void RaiseLoaded() { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
        internal static void Clear() { sceneLoaded = null; active = new Scene(); }
    }
}

// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): a load takes effect at the end
// of the frame, destroys every object not kept by DontDestroyOnLoad and makes the named scene the
// active one. Scene contents are the host's to build.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "";
        static string pending;

        // Read back by the host: every scene loaded, in order.
        public static readonly List<string> loaded = new List<string>();

        public static Scene GetActiveScene() { Scene s = new Scene(); s.name = active; return s; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void ApplyPendingLoad()
        {
            if (pending == null) return;
            string next = pending;
            pending = null;
            Host.UnloadScene();
            active = next;
            loaded.Add(next);
        }

        internal static void Reset() { active = ""; pending = null; loaded.Clear(); }
    }
}

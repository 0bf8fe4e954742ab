// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is a builder the host registers under the scene's name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pendingScene;

        // Stand-in only: what loading the named scene creates.
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        // Like Unity, a load asked for during a frame happens at its end; between frames it happens at once.
        // The scene's objects (not DontDestroyOnLoad ones) are destroyed, then the scene's builder runs.
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("No scene named '" + sceneName + "' was registered.");
                return;
            }
            pendingScene = sceneName;
            if (!EngineLoop.inFrame)
            {
                RunPendingLoad();
            }
        }

        internal static void RunPendingLoad()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            World.DestroyScene(false);
            Time.levelLoadTimeValue = Time.timeValue;
            builders[sceneName]();
        }

        internal static void Clear()
        {
            builders.Clear();
            pendingScene = null;
        }
    }
}

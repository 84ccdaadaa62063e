// Stand-in for UnityEngine.SceneManagement: scenes are built by builders that the host registers
// by name; a switch destroys the old scene's objects, but for the kept ones, and builds the new.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static AsyncOperation pending;
        internal static string activeScene;

        /// <summary>
        /// Raised after the new scene's Awake and OnEnable.
        /// </summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            builders.Clear();
            pending = null;
            activeScene = null;
            sceneLoaded = null;
        }

        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        public static void LoadScene(string name)
        {
            pending = new AsyncOperation(name);
        }

        /// <summary>
        /// The switch happens at the end of a frame in which allowSceneActivation is true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = new AsyncOperation(name);
            return pending;
        }

        internal static void SwitchIfAllowed()
        {
            if (pending == null || !pending.allowSceneActivation)
            {
                return;
            }
            string name = pending.sceneName;
            pending = null;
            foreach (GameObject go in PlayerLoop.Roots())
            {
                if (go.sceneName != PlayerLoop.DontDestroyScene)
                {
                    PlayerLoop.DestroyNow(go);
                }
            }
            activeScene = name;
            PlayerLoop.building++;
            builders[name]();
            PlayerLoop.building--;
            foreach (GameObject go in PlayerLoop.Roots())
            {
                if (go.sceneName == name)
                {
                    PlayerLoop.Wake(go);
                }
            }
            if (sceneLoaded != null)
            {
                sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
            }
            PlayerLoop.FlushDestroy();
        }
    }
}

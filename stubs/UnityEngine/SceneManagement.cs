// Stand-in for Unity's scene management (not Unity's code): one scene is loaded at a time, and
// the host registers the loader that builds a scene's objects by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal List<GameObject> roots;

        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static Scene activeScene = new Scene { name = "", roots = new List<GameObject>() };
        private static string pendingScene;

        /// <summary>Builds the objects of the named scene; the host sets it.</summary>
        public static Action<string> sceneLoader;

        public static int sceneCount { get { return 1; } }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static Scene GetSceneAt(int index)
        {
            if (index != 0) throw new ArgumentException("Invalid scene index : " + index);
            return activeScene;
        }

        /// <summary>The switch happens once the current frame is over, before the next one.</summary>
        public static void LoadSceneAsync(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void SwitchPendingScene()
        {
            if (pendingScene == null) return;
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (MonoBehaviour behaviour in EngineLoop.Behaviours<MonoBehaviour>(true))
            {
                if (behaviour.started) behaviour.SendMessage("OnDestroy");
            }
            EngineLoop.coroutines.Clear();
            activeScene = new Scene { name = sceneName, roots = new List<GameObject>() };
            sceneLoader(sceneName);
        }
    }
}

// Stand-in for UnityEngine.Resources and UnityEngine.SceneManagement.SceneManager (Unity engine).
// The game's prefabs are not in the repository: a loaded prefab is a blank GameObject named after its path.
// Scenes are not either: loading a scene runs the builder the host registered under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (loaded.TryGetValue(key, out Object found) && found != null) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
                asset = Placeholders.BlankPrefab(name);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                asset = Placeholders.BlankPrefab(name).GetComponent(systemTypeInstance);
            else if (!systemTypeInstance.IsAbstract)
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = name;
            }
            else return null;
            loaded[key] = asset;
            return asset;
        }

        // Nothing is loaded into memory that could be let go.
        public static void UnloadUnusedAssets() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Loads at the end of the frame: objects not kept by DontDestroyOnLoad end, the scene's builder runs.
        public static void LoadScene(string sceneName)
        {
            if (!EngineLoop.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = EngineLoop.CurrentScene }; }
    }
}

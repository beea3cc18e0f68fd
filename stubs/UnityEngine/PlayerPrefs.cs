// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int, float and string settings kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
        }

        /// <summary>
        /// Each setter writes the file at once in this stub. Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value ?? ""; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }

        public static void DeleteKey(string key) { Remove(key); Save(); }

        public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}

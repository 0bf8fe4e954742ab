// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in memory and saved to a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        // The file's shape: one table per kind of value, as Unity keeps each key with its kind.
        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;

        // Read from the file on first use after start or EngineLoop.Reset().
        private static Store Current
        {
            get
            {
                if (store == null)
                {
                    string path = FilePath();
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : null;
                    if (store == null)
                    {
                        store = new Store();
                    }
                }
                return store;
            }
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        private static void Remove(string key)
        {
            Current.ints.Remove(key);
            Current.floats.Remove(key);
            Current.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Current.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Current.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Current.strings[key] = value;
        }

        // A key stored as another kind reads as the default, as in Unity.
        public static int GetInt(string key)
        {
            int value;
            return Current.ints.TryGetValue(key, out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return Current.floats.TryGetValue(key, out value) ? value : 0f;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Current.ints.ContainsKey(key) || Current.floats.ContainsKey(key) || Current.strings.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath(), JsonConvert.SerializeObject(Current, Formatting.Indented));
        }

        // Forgets what is in memory; the next use reads the file again.
        internal static void Clear()
        {
            store = null;
        }
    }
}

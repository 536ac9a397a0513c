// Stand-in for UnityEngine.PlayerPrefs: a typed key-value store kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : null;
                    store ??= new Store();
                }
                return store;
            }
        }

        public static void SetInt(string key, int value)
        {
            DeleteKeyNoSave(key);
            Data.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKeyNoSave(key);
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            DeleteKeyNoSave(key);
            Data.strings[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            DeleteKeyNoSave(key);
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data));

        private static void DeleteKeyNoSave(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }
    }
}

// Stand-in for UnityEngine.PlayerPrefs: a key-value store of strings kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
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

        public static void SetString(string key, string value)
        {
            DeleteKeyNoSave(key);
            Data.strings[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Data.strings.ContainsKey(key);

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
            Data.strings.Remove(key);
        }
    }
}

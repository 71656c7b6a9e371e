// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/value store kept in a JSON file (FilePath), saved on every Set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string FilePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string p && p != ""
            ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escape-game", "playerprefs.json");

        static Store store;
        static string loadedPath;

        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store Data
        {
            get
            {
                if (store == null || loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0f) { return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); Data.Ints[key] = value; Save(); }

        public static void SetFloat(string key, float value) { Remove(key); Data.Floats[key] = value; Save(); }

        public static void SetString(string key, string value) { Remove(key); Data.Strings[key] = value; Save(); }

        public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key); }

        public static void DeleteAll() { store = new Store(); loadedPath = FilePath; Save(); }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        static void Remove(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }
    }
}

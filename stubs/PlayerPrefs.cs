// Stand-in for Unity's PlayerPrefs (UnityEngine is not rebuilt here): only the members the game calls.
// Values live in memory, are loaded once at first use from one file beside the program, and Save()
// writes that file, so what was saved survives a restart and what was not saved does not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly string filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Store store;

        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store Values
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values.Strings.Remove(key);
            Values.Ints[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values.Ints.Remove(key);
            Values.Strings[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values.Ints.Remove(key);
            Values.Strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            File.WriteAllText(filePath, JsonSerializer.Serialize(Values));
        }
    }
}

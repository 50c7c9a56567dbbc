// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file that is written on every change
// (the game never calls Save on its own paths, the phone keeps the values anyway).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static string s_Folder;
        static string s_File;
        static Dictionary<string, object> s_Values;

        static PlayerPrefs()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            // Values are kept in playerprefs.json under GAME_DATA_DIR or the local application
            // data folder, unlike Unity, which uses each platform's own preference store.
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EscapeGame");
            Open(dir);
        }

        /// <summary>保存先のフォルダーを開く（ホストとテストが使う）</summary>
        internal static void Open(string folder)
        {
            Directory.CreateDirectory(folder);
            s_Folder = folder;
            s_File = Path.Combine(folder, "playerprefs.json");
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(s_File)) return;
            foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(s_File)).RootElement.EnumerateObject())
                foreach (JsonProperty v in p.Value.EnumerateObject())
                    s_Values[p.Name] = v.Name == "int" ? v.Value.GetInt32() : v.Name == "float" ? (float)v.Value.GetDouble() : (object)v.Value.GetString();
        }

        // 型が分かるように {"キー": {"int"|"float"|"string": 値}} の形で書く
        static void Write()
        {
            var typed = new Dictionary<string, Dictionary<string, object>>();
            foreach (var pair in s_Values)
                typed[pair.Key] = new Dictionary<string, object> { { pair.Value is int ? "int" : pair.Value is float ? "float" : "string", pair.Value } };
            File.WriteAllText(s_File, JsonSerializer.Serialize(typed, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        /// <summary>
        /// Every change rewrites the whole file at once, so Save only writes it again. Unity
        /// instead keeps changes in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { s_Values[key] = value; Write(); }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (s_Values.Remove(key)) Write(); }
        public static void DeleteAll() { s_Values.Clear(); Write(); }
        public static void Save() { Write(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }
}

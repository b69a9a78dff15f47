// Stand-in for the Unity engine, not Unity's code: time, input, saved preferences, resources and
// level loading, with only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled: 0 while timeScale is 0.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, E, N, R, S, W, Tab, UpArrow, DownArrow, LeftShift, Mouse0 }

    /// <summary>Set by the host between frames.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static float wheel;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, so that a save outlasts the run.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        internal static void Load()
        {
            ints = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        public static void Save() => File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        /// <summary>From the Resources folder beside the game; null where there is no file.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, name + ".*").Length == 0) return null;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
    }

    public static class Application
    {
        /// <summary>Recorded for the host, which has no other level to load.</summary>
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.Log("level loaded " + name);
        }

        internal static void Reset() => loadedLevelName = null;
    }

    public abstract class PropertyAttribute : Attribute
    {
    }
}

// Stand-in for the Unity engine: time, input, player prefs, JSON, application, log, scenes and yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime => Host.FrameTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Space, P }

    public static class Input
    {
        /// <summary>
        /// An axis missing from the table gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    // Kept in a file in Application.persistentDataPath, so that they survive a restart.
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, string> strings = new(); }
        static Store store;
        static string loadedFrom;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Store Prefs
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
                }
                return store;
            }
        }
        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Prefs.ints.Remove(key); Prefs.floats.Remove(key); Prefs.strings.Remove(key);
            into[key] = value;
            // Each set writes the whole store to the file at once, whereas Unity keeps changes in
            // memory until PlayerPrefs.Save is called or the game quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, options));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(Prefs.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Prefs.floats, key, value);
        public static void SetString(string key, string value) => Set(Prefs.strings, key, value);
        public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        public static void DeleteAll()
        {
            store = new Store();
            File.Delete(FilePath);
        }
    }

    // Over public fields, as Unity's.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions compact = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions indented = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        /// <summary>
        /// System.Text.Json also writes public properties, unlike Unity's JsonUtility, which skips
        /// properties.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? indented : compact);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, compact);
    }

    public static class Application
    {
        // The game's version: the Version of the Assembly-CSharp project.
        public static string version
        {
            get
            {
                Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
                string v = game?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
                return v.Split('+')[0];
            }
        }

        static string created;

        // UNITY_PERSISTENT_DATA_PATH, else ~/.config/unity3d/MallowRush.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "MallowRush");
                if (path != created) Directory.CreateDirectory(created = path);
                return path;
            }
        }

        public static void Quit() => Host.QuitRequested = true;

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone is fixed at true in this stub, whereas Unity's AsyncOperation reports false until
        /// the operation has finished.
        /// </summary>
        public virtual bool isDone => true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
        public static Scene GetActiveScene() => Host.activeScene;
    }
}

// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.Serialization): Time, Debug, PlayerPrefs (kept in a file), Random, Resources,
// Application, Input, Screen, scenes, assets and the inspector attributes. Only what the game's
// scripts call is here; UnityHost drives the clock, input and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Every message logged, so the host can read them back.</summary>
        public static readonly List<string> Messages = new List<string>();
        public static bool Echo = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";

        static void Write(string kind, object message)
        {
            var line = kind + ": " + message;
            lock (Messages) Messages.Add(line);
            if (Echo) Console.Error.WriteLine(line);
        }

        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
    }

    /// <summary>
    /// Saved values, loaded from and written to "playerprefs.json" in Folder. The folder is the
    /// UNITY_PREFS_DIR environment variable, else "PlayerPrefs" beside the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string folder;

        public static string Folder
        {
            get { return folder ?? (folder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs")); }
            set { folder = value; values = null; }
        }

        static string FilePath { get { return Path.Combine(Folder, "playerprefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var saved = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
                    foreach (var kv in saved)
                    {
                        var inv = System.Globalization.CultureInfo.InvariantCulture;
                        values[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1], inv) : kv.Value[0] == "f" ? float.Parse(kv.Value[1], inv) : (object)kv.Value[1];
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Only this call writes the file; Unity also writes the saved values by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var saved = Values.ToDictionary(kv => kv.Key, kv => kv.Value is int i ? new[] { "i", i.ToString(inv) }
                : kv.Value is float f ? new[] { "f", f.ToString("R", inv) } : new[] { "s", (string)kv.Value });
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
        }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();
        /// <summary>
        /// When max is not above min this returns min; Unity returns min only when the two are
        /// equal and swaps them when min is greater.
        /// </summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back, while Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    /// <summary>
    /// Text assets come from the Resources folder beside the program (name.txt); prefabs and other
    /// assets are the ones the host registered under their path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored, and the sprite keeps only its texture; Unity cuts the
        /// sprite from that rect around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class AudioClip : Object { }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, Android, IPhonePlayer, WindowsPlayer, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set by Quit, and the URLs OpenURL was asked to open.</summary>
        public static bool quitRequested;
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// The flag is only recorded and the program keeps running; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// The URL is only recorded, and no browser opens as it would in Unity.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); }
    }

    public enum KeyCode { None, Escape, Space, Return, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<int> mouseUp = new HashSet<int>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, while Unity reports the real resolution of the display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        /// <summary>Every scene load asked for, in order.</summary>
        public static readonly List<string> Loaded = new List<string>();
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        /// <summary>
        /// The change of scene is immediate and only the name changes, with no objects loaded or
        /// unloaded; Unity finishes a scene load in a later frame.
        /// </summary>
        public static void LoadScene(string sceneName) { active = sceneName; Loaded.Add(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
        /// <summary>
        /// The scene is already switched on return, and the AsyncOperation carries no progress or
        /// completion state, unlike Unity's.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}

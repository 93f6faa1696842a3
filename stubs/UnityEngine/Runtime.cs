// Stand-in for the Unity engine's runtime services: Time, Screen, Application, Debug, LayerMask, Input,
// PlayerPrefs (one plain text file), Resources, RenderSettings and the asset types (Material, Shader, Texture,
// Sprite). Assets are blank placeholders that the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, whereas Unity reports the actual window or display size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host, whereas Unity reports the platform
        /// the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>Only logs the address; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Debug
    {
        /// <summary>False, as in a release build, unless the host asks for a development build.</summary>
        public static bool isDebugBuild { get; internal set; }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception e) { Log("Exception: " + e); }
    }

    public static class LayerMask
    {
        internal static readonly List<string> layers = new List<string>();
        /// <summary>
        /// Registered names count from 8 and any other name gives -1, so built-in layers such as
        /// Default are unknown here, while Unity returns 0 for Default.
        /// </summary>
        public static int NameToLayer(string layerName) { int i = layers.IndexOf(layerName); return i < 0 ? -1 : i + 8; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { UpArrow = 273, DownArrow = 274 }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    /// <summary>
    /// Kept in one text file, a key a line: key, a tab, i or s, a tab, the value. The file is
    /// $UNITY_PLAYERPREFS_FILE, or playerprefs.txt under ~/.config/unity3d.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_FILE") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "playerprefs.txt");
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
                return values;
            }
        }

        internal static void Unload() { values = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { return assets.TryGetValue(path, out var o) ? o : null; }
        public static Object Load(string path, Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly List<string> propertyNames = new List<string>();

        public static Shader Find(string name) { return shaders.TryGetValue(name, out var s) ? s : null; }

        public static int PropertyToID(string name)
        {
            if (!propertyNames.Contains(name)) propertyNames.Add(name);
            return propertyNames.IndexOf(name);
        }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { name = shader == null ? "Default-Material" : shader.name; }

        public Material(Material source)
        {
            name = source.name;
            // Copies the name and the property table but not mainTexture, which stays null,
            // whereas Unity's copy keeps all of the source's properties, including its main
            // texture.
            properties = new Dictionary<string, object>(source.properties);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get; set; }

        public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out var c) ? (Color)c : Color.white; }
        public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
        public void SetFloat(int nameID, float value) { properties["#" + nameID] = value; }
        public float GetFloat(int nameID) { return properties.TryGetValue("#" + nameID, out var f) ? (float)f : 0f; }
    }
}

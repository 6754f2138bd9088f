// Stand-in for the engine's services (UnityEngine, UnityEngine.SceneManagement): Time, Input, Screen,
// Camera, Debug, Application, PlayerPrefs (kept in a file), Resources and SceneManager. What the
// engine takes from the device (pointer, tilt), the host sets here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Input
    {
        private static bool button;
        private static int downFrame = -1, upFrame = -1;

        /// <summary>The pointer in screen pixels; the host's pointer calls move it.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>The phone's acceleration in g, as the host sets it: (0, -1, 0) held upright; a shake is a large change.</summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && downFrame == Time.frameCount;
        public static bool GetMouseButtonUp(int b) => b == 0 && upFrame == Time.frameCount;

        /// <summary>Presses (true) or releases the button; the next frame sees it as just pressed or released.</summary>
        public static void SetMouseButton(bool pressed)
        {
            button = pressed;
            if (pressed) downFrame = Time.frameCount + 1; else upFrame = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            button = false; downFrame = upFrame = -1;
            mousePosition = Vector3.zero;
            acceleration = new Vector3(0, -1, 0);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        /// <summary>The enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                var all = Object.FindObjectsOfType<Camera>();
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        private float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        private static void Send(string message, string stackTrace, LogType type) =>
            Application.RaiseLog(message, stackTrace, type);

        public static void Log(object message) => Send(message?.ToString(), Environment.StackTrace, LogType.Log);
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Send(message?.ToString(), Environment.StackTrace, LogType.Error);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Send(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Every address that the game opened, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying => true;

        internal static void RaiseLog(string message, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(message, stackTrace, type);

        public static void OpenURL(string url) => openedURLs.Add(url);
    }

    /// <summary>
    /// The player's saved values, kept in a JSON file at path (the variable PLAYERPREFS_PATH sets it;
    /// by default a file in the user's folder), written at each change so that they outlive the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string pathValue = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle-game", "playerprefs.json");
        private static Dictionary<string, JsonElement> values;

        public static string path
        {
            get => pathValue;
            set { pathValue = value; values = null; }
        }

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        /// <summary>The asset that the host registered under path, else null.</summary>
        public static Object Load(string path) => Host.resources.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene = new Scene("");

        /// <summary>At the end of the frame, the scene's objects go (but those kept by DontDestroyOnLoad) and the host builds the named scene.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => activeScene;
    }
}

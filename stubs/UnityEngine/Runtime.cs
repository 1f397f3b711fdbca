// Stand-in for UnityEngine's runtime services: Time, Input (set by the host for one frame),
// PlayerPrefs (written through to the file named by PLAYERPREFS_PATH), Debug, Application,
// Screen, Resources and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Every frame has the same length here, 1/targetFrameRate or 1/30 when no rate is set,
        /// where Unity measures the real time between frames.
        /// </summary>
        public static float unscaledDeltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public enum KeyCode { None, Space, Return, Escape, LeftControl }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] buttonHeld = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
        static float scroll;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return buttonHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
        /// <summary>
        /// Only "Mouse ScrollWheel" is read; other names give 0, where Unity reads the project's
        /// axes and throws on an unknown one.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

        // The host's side: what the player does in the coming frame.
        public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); up.Add(key); }
        public static void Scroll(float amount) { scroll = amount; }

        public static void Mouse(Vector3 position, bool press, bool release)
        {
            mousePosition = position;
            if (press) { buttonHeld[0] = true; buttonDown[0] = true; }
            if (release) { buttonHeld[0] = false; buttonUp[0] = true; }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            Array.Clear(buttonDown, 0, 3);
            Array.Clear(buttonUp, 0, 3);
            scroll = 0f;
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            Array.Clear(buttonHeld, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedPath;

        static string Path
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(p) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-playerprefs.txt") : p;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path;
                if (path == loadedPath) return values;
                values.Clear();
                loadedPath = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(loadedPath, lines);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static IEnumerable<KeyValuePair<string, string>> All { get { return Values; } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Send(object message, LogType type)
        {
            Application.Report(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture), type);
        }

        public static void Log(object message) { Send(message, LogType.Log); }
        public static void LogWarning(object message) { Send(message, LogType.Warning); }
        public static void LogError(object message) { Send(message, LogType.Error); }
        public static void LogException(Exception exception) { Send(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, LogType.Exception); }
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Listeners always get an empty stack trace, where Unity passes the trace of the log call.
        /// </summary>
        internal static void Report(string message, LogType type) { logMessageReceived?.Invoke(message, "", type); }

        /// <summary>
        /// Only raises quitting and leaves the process running, where a Unity player closes.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed and settable, unlike Unity's read-only values for the real screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing and returns an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is swapped at the end of the current frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts only name this namespace.
    internal static class EventSystemsNamespace { }
}

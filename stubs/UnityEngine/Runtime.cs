// Stand-in for the Unity engine's runtime statics: Time (advanced by EngineLoop), Debug (to standard output),
// Application (Quit ends the host's loop), Screen, Input (what the host delivers), PlayerPrefs (kept in a file
// under Application.persistentDataPath) and Resources (the host's prefab table; missing art is a blank asset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Plain deltaTime here; Unity returns a value smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Same as time here and never reset; Unity restarts it when a scene loads.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedDeltaTime { get; set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; }

        static Time()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        /// <summary>
        /// Driven only by the dt the loop passes in: realtimeSinceStartup follows that sum rather
        /// than the wall clock as in Unity.
        /// </summary>
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

        private static void Write(LogType type, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.Out.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
            Application.RaiseLog(text, message is Exception ? ((Exception)message).StackTrace : "", type);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public enum SystemLanguage { English = 10, Unknown = 43 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_PersistentDataPath;

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed values: the app always reports itself as playing, outside the editor, on a mobile
        /// Android device in English; Unity reports the real state and platform.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool runInBackground { get; set; }

        /// <summary>The device's network state; the host may set it (default: on a local network).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.example.tictactoe"; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>The folder for saves; the host sets it (default: a folder under the temp directory).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "tictactoe-data");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>Set by Quit; the host's loop ends when it is true.</summary>
        public static bool QuitRequested { get; set; }

        public static void Quit()
        {
            // Only sets the flag and saves preferences; unlike Unity, nothing here stops the
            // running process.
            QuitRequested = true;
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only logs the URL; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        internal static void RaiseLog(string text, string stack, LogType type)
        {
            var handler = logMessageReceived;
            if (handler != null) handler(text, stack, type);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        static Screen()
        {
            width = 540;
            height = 960;
            dpi = 160f;
            orientation = ScreenOrientation.Portrait;
        }

        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Reports what the host delivers: a key pressed for one frame, the mouse position and buttons.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_ButtonsDown = new HashSet<int>();
        private static readonly HashSet<int> s_ButtonsUp = new HashSet<int>();
        private static readonly HashSet<int> s_ButtonsHeld = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// No touch input exists in this stub: touches is always empty and touchCount is 0.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static bool anyKeyDown { get { return s_KeysDown.Count > 0; } }

        public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("No touches on this device."); }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        /// <summary>
        /// GetKeyUp and GetKey give the same answer as GetKeyDown here, a key pressed this frame;
        /// Unity reports the release frame and the held state instead.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_ButtonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_ButtonsUp.Contains(button); }
        public static bool GetMouseButton(int button) { return s_ButtonsHeld.Contains(button); }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

        /// <summary>The host presses or releases a mouse button for the next frame.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                s_ButtonsDown.Add(button);
                s_ButtonsHeld.Add(button);
            }
            else
            {
                s_ButtonsUp.Add(button);
                s_ButtonsHeld.Remove(button);
            }
        }

        internal static void EndFrame()
        {
            s_KeysDown.Clear();
            s_ButtonsDown.Clear();
            s_ButtonsUp.Clear();
        }
    }

    /// <summary>Key/value preferences kept in a JSON file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_LoadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                var path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            // Every value is kept as a string, so a key stored with SetString("k", "5") reads back
            // as 5 here; Unity keeps each key's type and gives the default for another type.
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            float result;
            return Values.TryGetValue(key, out value) && float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>Writes the file; every change is also written at once, so a save survives a crash.</summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Blanks = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>A prefab from the host's table (Prefabs.Register); art that is not there is a blank placeholder
        /// (a texture when no type is asked for).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var prefab = Prefabs.Load(path);
            if (prefab != null)
            {
                if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
                return typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : null;
            }
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance)
                || systemTypeInstance.IsAbstract && systemTypeInstance != typeof(Object))
            {
                return null;
            }
            if (systemTypeInstance == typeof(Object))
            {
                systemTypeInstance = typeof(Texture2D);
            }
            var key = systemTypeInstance.FullName + ":" + path;
            Object blank;
            if (!s_Blanks.TryGetValue(key, out blank))
            {
                blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
                blank.name = path;
                s_Blanks[key] = blank;
            }
            return blank;
        }

        /// <summary>
        /// Always an empty array, unlike Unity, which loads every asset under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        /// <summary>
        /// Frees nothing and returns an operation already marked done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}

// Stand-in for the Unity engine's player services (Application, Time, Screen, Debug, Input, SystemInfo,
// QualitySettings): plain values; time advances a fixed 0.02 s per frame; Debug prints to stdout.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public class Application
    {
        // Scene list of the build (index -> name); index 0 is the first scene.
        static readonly List<string> levels = new List<string> { "Hall", "YbmjRoom", "MJ_Loading", "YBMJMain" };
        static string loadedName = "";
        internal static bool quitRequested;

        internal static void SetLoaded(string name)
        {
            if (!levels.Contains(name)) levels.Add(name);
            loadedName = name;
        }
        internal static void ResetState() { loadedName = ""; quitRequested = false; }

        public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= levels.Count) { Debug.LogError("Scene index " + index + " is not in the build"); return; }
            LoadLevel(levels[index]);
        }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return EngineHost.pendingLevelOp = new AsyncOperation();
        }
        public static string loadedLevelName { get { return loadedName; } }

        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void CancelQuit() { quitRequested = false; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename) { }

        static string Folder(string n)
        {
            string p = Path.Combine(Directory.GetCurrentDirectory(), n);
            return p.Replace('\\', '/');
        }
        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
    }

    public class Time
    {
        public const float Step = 0.02f;
        static float t, realT, dt = Step;
        static int frames;
        internal static void Advance()
        {
            frames++;
            dt = Step * timeScale;
            t += dt;
            realT += Step;
        }
        internal static void Reset() { t = 0f; realT = 0f; frames = 0; timeScale = 1f; dt = Step; }
        public static float time { get { return t; } }
        public static float deltaTime { get { return dt; } }
        public static float realtimeSinceStartup { get { return realT; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get; set; } = 1f;
    }

    public class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
    public class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
        public static int antiAliasing { get; set; }
    }

    public class SystemInfo
    {
        public static bool supportsImageEffects { get { return false; } }
    }

    public class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception exception) { EngineHost.LogException(exception, "Debug.LogException"); }
    }

    // Nothing is ever pressed or touched: the host drives the game through EngineHost.Click/Type.
    public class Input
    {
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static Vector3 mousePosition { get { return new Vector3(-1000f, -1000f, 0f); } }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, A = 97, Mouse0 = 323, Mouse1 = 324 }

    // iOS on-screen keyboard (Unity 3/4 name): only named as a field type; never opens here.
    public class iPhoneKeyboard { }
}

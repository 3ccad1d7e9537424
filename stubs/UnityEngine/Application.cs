// Stand-in for the Unity engine's player services (Application, Time, Screen, Debug, Input, SystemInfo,
// QualitySettings): plain values; time advances a fixed 0.02 s per frame; Debug prints to stdout.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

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
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(index >= 0 && index < levels.Count ? levels[index] : ""); }
        public static string loadedLevelName { get { return loadedName; } }
        public static int loadedLevel { get { return levels.IndexOf(loadedName); } }
        public static int levelCount { get { return levels.Count; } }
        public static bool isLoadingLevel { get { return EngineHost.pendingLevel != null; } }

        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void CancelQuit() { quitRequested = false; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }
        public static void ExternalCall(string functionName, params object[] args) { }

        static string Folder(string n)
        {
            string p = Path.Combine(Directory.GetCurrentDirectory(), n);
            return p.Replace('\\', '/');
        }
        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        public static string temporaryCachePath { get { return Folder("Temp"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static string unityVersion { get { return "4.6.0f3"; } }
        public static string version { get { return "1.0"; } }
        public static string bundleIdentifier { get { return "stand.in.mahjong"; } }
        public static string productName { get { return "mahjong"; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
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
        public static float unscaledDeltaTime { get { return Step; } }
        public static float smoothDeltaTime { get { return dt; } }
        public static float fixedDeltaTime { get; set; } = Step;
        public static float fixedTime { get { return t; } }
        public static float timeSinceLevelLoad { get { return t; } }
        public static float realtimeSinceStartup { get { return realT; } }
        public static float unscaledTime { get { return realT; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }

    public class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static bool lockCursor { get; set; }
        public static int sleepTimeout { get; set; }
        public static float dpi { get { return 96f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
    }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
    public class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; }
        public static int GetQualityLevel() { return (int)currentLevel; }
        public static void SetQualityLevel(int index) { currentLevel = (QualityLevel)index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = (QualityLevel)index; }
    }

    public class SystemInfo
    {
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return "stand-in"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat f) { return false; }
    }

    public class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogError(object message, Object context) { Log(message); }
        public static void LogException(Exception exception) { EngineHost.LogException(exception, "Debug.LogException"); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }

    // Nothing is ever pressed or touched: the host drives the game through EngineHost.Click/Type.
    public class Input
    {
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string name) { return false; }
        public static bool GetButtonDown(string name) { return false; }
        public static bool GetButtonUp(string name) { return false; }
        public static float GetAxis(string name) { return 0f; }
        public static float GetAxisRaw(string name) { return 0f; }
        public static Vector3 mousePosition { get { return new Vector3(-1000f, -1000f, 0f); } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return ""; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool multiTouchEnabled { get; set; }
        public static bool imeIsSelected { get { return false; } }
        public static string compositionString { get { return ""; } }
        public static Vector2 compositionCursorPos { get; set; }
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    // iOS on-screen keyboard (Unity 3/4 name): never opens here.
    public class iPhoneKeyboard
    {
        public string text { get; set; } = "";
        public bool done { get { return true; } }
        public bool active { get; set; }
        public static bool visible { get { return false; } }
        public static bool hideInput { get; set; }
        public static Rect area { get { return new Rect(); } }
        public static iPhoneKeyboard Open(string text) { return new iPhoneKeyboard { text = text ?? "" }; }
        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) { return Open(text); }
        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure) { return Open(text); }
    }
    public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}

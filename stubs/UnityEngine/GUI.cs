// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event,
// GUIUtility): nothing is drawn; controls record what they show each frame (for EngineHost.Look), and a
// control whose text the host clicked returns "clicked" on the next frame, with the host's mouse button in
// Event.current. Controls without text are named by their image as "<texture name>", else by their style
// as "<style name>"; so are text fields with no control name (GUI.SetNextControlName), which take typed
// text under that name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public delegate void WindowFunction(int id);

        internal static List<string> drawn = new List<string>(), lastDrawn = new List<string>();
        static List<string> clickables = new List<string>(), lastClickables = new List<string>();
        static List<string> fields = new List<string>(), lastFields = new List<string>();
        internal class HostClick { public string text; public int button, nth; }
        internal static List<HostClick> pendingClicks = new List<HostClick>();
        static List<HostClick> clickNow = new List<HostClick>();
        internal static Dictionary<string, string> pendingTyped = new Dictionary<string, string>();
        static Dictionary<string, string> typedNow = new Dictionary<string, string>();
        static string nextControlName, focused;
        static GUISkin skinValue;

        internal static void BeginFrame()
        {
            clickNow = pendingClicks; pendingClicks = new List<HostClick>();
            typedNow = pendingTyped; pendingTyped = new Dictionary<string, string>();
            drawn = new List<string>(); clickables = new List<string>(); fields = new List<string>();
        }
        internal static void EndFrame()
        {
            lastDrawn = drawn; lastClickables = clickables; lastFields = fields;
            clickNow.Clear(); typedNow.Clear();
            Event.current = null;
        }
        internal static void ResetState()
        {
            drawn.Clear(); lastDrawn.Clear(); clickables.Clear(); lastClickables.Clear(); fields.Clear(); lastFields.Clear();
            pendingClicks.Clear(); clickNow.Clear(); pendingTyped.Clear(); typedNow.Clear(); skinValue = null; nextControlName = focused = null;
            color = contentColor = Color.white; changed = false; depth = 0; matrix = Matrix4x4.identity;
        }
        internal static bool HasClickable(string text) { return lastClickables.Contains(text); }
        internal static bool HasTextField(string name) { return lastFields.Contains(name); }

        internal static string Show(GUIContent c, GUIStyle style)
        {
            if (c != null && !string.IsNullOrEmpty(c.text)) return c.text;
            if (c != null && c.image != null) return "<" + c.image.name + ">";
            return style != null && !string.IsNullOrEmpty(style.name) ? "<" + style.name + ">" : "";
        }
        internal static void Record(string kind, string text) { drawn.Add("[" + kind + "] " + text); }
        internal static bool Clickable(string kind, string text)
        {
            Record(kind, text);
            clickables.Add(text);
            nextControlName = null;
            return TakeClick(text);
        }
        // The host's click on this control (the nth of its name drawn this frame, if it named one).
        static bool TakeClick(string text)
        {
            int n = clickables.FindAll(t => t == text).Count;
            HostClick c = clickNow.Find(k => k.text == text && (k.nth == 0 || k.nth == n));
            if (c == null) return false;
            clickNow.Remove(c);
            changed = true;
            if (Event.current != null) Event.current.button = c.button;
            return true;
        }
        internal static string Field(string kind, string text, GUIStyle style = null)
        {
            // An unnamed field goes by its style, as "<style name>" (like a button without text).
            string name = nextControlName ?? (style != null && !string.IsNullOrEmpty(style.name) ? "<" + style.name + ">" : "");
            nextControlName = null;
            string typed;
            if (name.Length > 0 && typedNow.TryGetValue(name, out typed)) { text = typed; changed = true; }
            Record(kind, (name.Length > 0 ? name + ": " : "") + text);
            if (name.Length > 0) fields.Add(name);
            return text;
        }
        internal static int Grid(string kind, int selected, GUIContent[] items, GUIStyle style)
        {
            string[] shown = Array.ConvertAll(items ?? new GUIContent[0], c => Show(c, null));
            Record(kind, string.Join(" | ", shown));
            int result = selected;
            for (int i = 0; i < shown.Length; i++)
            {
                clickables.Add(shown[i]);
                if (TakeClick(shown[i])) result = i;
            }
            return result;
        }

        public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin { name = "default" }); } set { skinValue = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void Label(Rect r, string text) { Label(r, text, null); }
        /// <summary>
        /// Draws nothing and records nothing, unlike Unity, which shows the image, so an image-only
        /// label is missing from the frame's record.
        /// </summary>
        public static void Label(Rect r, Texture image) { }
        public static void Label(Rect r, string text, GUIStyle style) { if (!string.IsNullOrEmpty(text)) Record("Label", text); }
        public static void Box(Rect r, string text, GUIStyle style) { Label(r, text, style); }
        public static void DrawTexture(Rect r, Texture image) { }

        public static bool Button(Rect r, string text) { return Button(r, text, null); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Clickable("Button", Show(new GUIContent(text), style)); }
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
        {
            return Clickable(value ? "Toggle on" : "Toggle", Show(new GUIContent(text), style)) ? !value : value;
        }
        public static string TextField(Rect r, string text) { return Field("TextField", text); }
        /// <summary>
        /// The maxLength argument is ignored here, while Unity cuts the entered text to that
        /// length.
        /// </summary>
        public static string TextField(Rect r, string text, int maxLength) { return Field("TextField", text); }
        public static string TextField(Rect r, string text, GUIStyle style) { return Field("TextField", text, style); }
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) { return Field("TextField", text, style); }
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style)
        {
            return Grid("SelectionGrid", selected, Array.ConvertAll(texts ?? new string[0], t => new GUIContent(t)), style);
        }
        /// <summary>
        /// Returns the value as given, so nothing ever moves a slider in this stub, whereas Unity
        /// returns the value the user drags to.
        /// </summary>
        public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom) { return value; }

        /// <summary>
        /// The scroll position comes back unchanged, where Unity returns the position after the
        /// user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) { return scroll; }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV) { return scroll; }
        public static void EndScrollView() { }

        public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, new GUIContent(text), null); }
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image) { return Window(id, r, func, new GUIContent(image), null); }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) { return Window(id, r, func, content, null); }
        public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) { return Window(id, r, func, new GUIContent(text), style); }
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image, GUIStyle style) { return Window(id, r, func, new GUIContent(image), style); }
        /// <summary>
        /// Returns the rectangle it was given, while Unity returns the window's rectangle after any
        /// dragging.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style)
        {
            Record("Window", Show(content, style));
            if (func != null) func(id);
            return r;
        }
        /// <summary>
        /// Does nothing, so windows cannot be dragged and Window keeps returning its input
        /// rectangle.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BringWindowToFront(int id) { }
        public static void BringWindowToBack(int id) { }
        public static void FocusWindow(int id) { }
        public static void SetNextControlName(string name) { nextControlName = name; }
        public static string GetNameOfFocusedControl() { return focused ?? ""; }
        public static void FocusControl(string name) { focused = name; }
    }

    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(new Rect(), text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(new Rect(), text, style); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(new Rect(), text, style); }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, GUIStyle h, GUIStyle v, params GUILayoutOption[] o) { return scroll; }
        public static void EndScrollView() { }
        /// <summary>
        /// Layout options carry no value, so widths and heights passed here have no effect, unlike
        /// Unity, which applies them when laying out controls.
        /// </summary>
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption { }

    public class GUILayoutUtility
    {
        /// <summary>
        /// Always a fixed 1 by 1 rectangle at the origin, unlike Unity, which gives the rectangle
        /// of the last laid-out control.
        /// </summary>
        public static Rect GetLastRect() { return new Rect(0, 0, 1, 1); }
    }

    public class GUIUtility
    {
        static int nextId = 1;
        public static int hotControl { get; set; }
        /// <summary>
        /// The focus type is ignored and the counter only rises and never resets, unlike Unity,
        /// where a control called in the same order gets the same ID each event.
        /// </summary>
        public static int GetControlID(FocusType focus) { return nextId++; }
        /// <summary>
        /// Returns the point unchanged, while Unity adds the offset of the current GUI group or
        /// window.
        /// </summary>
        public static Vector2 GUIToScreenPoint(Vector2 p) { return p; }
    }

    public sealed class ExitGUIException : Exception { }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public RectOffset padding { get; set; } = new RectOffset();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public ImagePosition imagePosition { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
        public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle verticalScrollbar { get { return GetStyle("verticalscrollbar"); } }
        // The skin's styles are not known (no asset files): a name gives a plain style of that name, kept per skin.
        public GUIStyle GetStyle(string styleName)
        {
            string key = (styleName ?? "").ToLowerInvariant();
            GUIStyle s;
            if (!styles.TryGetValue(key, out s)) styles[key] = s = new GUIStyle { name = styleName ?? "" };
            return s;
        }
    }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; } = EventType.Repaint;
        public int button { get; set; }
        public KeyCode keyCode { get; set; }
        public Vector2 mousePosition { get; set; } = new Vector2(-1000f, -1000f);
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }
    public enum FocusType { Native = 0, Keyboard = 1, Passive = 2 }
    public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

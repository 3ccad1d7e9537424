// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event,
// GUIUtility): nothing is drawn; controls record what they show each frame (for EngineHost.Look), and a
// control whose text the host clicked returns "clicked" on the next frame. Controls without text are named
// by their image as "<texture name>", else by their style as "<style name>".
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
        internal static List<string> pendingClicks = new List<string>();
        static List<string> clickNow = new List<string>();
        internal static Dictionary<string, string> pendingTyped = new Dictionary<string, string>();
        static Dictionary<string, string> typedNow = new Dictionary<string, string>();
        static string nextControlName, focused;
        static GUISkin skinValue;

        internal static void BeginFrame()
        {
            clickNow = pendingClicks; pendingClicks = new List<string>();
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
            color = contentColor = backgroundColor = Color.white; enabled = true; changed = false; depth = 0; matrix = Matrix4x4.identity;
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
            if (enabled && clickNow.Remove(text)) { changed = true; return true; }
            return false;
        }
        internal static string Field(string kind, string text)
        {
            string name = nextControlName ?? "";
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
                if (enabled && clickNow.Remove(shown[i])) { result = i; changed = true; }
            }
            return result;
        }

        public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin { name = "default" }); } set { skinValue = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static string tooltip { get; set; } = "";

        public static void Label(Rect r, string text) { Label(r, new GUIContent(text), skin.label); }
        public static void Label(Rect r, Texture image) { Label(r, new GUIContent(image), skin.label); }
        public static void Label(Rect r, GUIContent content) { Label(r, content, skin.label); }
        public static void Label(Rect r, string text, GUIStyle style) { Label(r, new GUIContent(text), style); }
        public static void Label(Rect r, Texture image, GUIStyle style) { Label(r, new GUIContent(image), style); }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { if (content != null && !string.IsNullOrEmpty(content.text)) Record("Label", content.text); }
        public static void Box(Rect r, string text) { Label(r, text); }
        public static void Box(Rect r, Texture image) { }
        public static void Box(Rect r, GUIContent content) { Label(r, content); }
        public static void Box(Rect r, string text, GUIStyle style) { Label(r, text); }
        public static void Box(Rect r, Texture image, GUIStyle style) { }
        public static void Box(Rect r, GUIContent content, GUIStyle style) { Label(r, content); }
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { }

        public static bool Button(Rect r, string text) { return Button(r, new GUIContent(text), skin.button); }
        public static bool Button(Rect r, Texture image) { return Button(r, new GUIContent(image), skin.button); }
        public static bool Button(Rect r, GUIContent content) { return Button(r, content, skin.button); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text), style); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, new GUIContent(image), style); }
        public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Clickable("Button", Show(content, style)); }
        public static bool RepeatButton(Rect r, string text) { return RepeatButton(r, new GUIContent(text), skin.button); }
        public static bool RepeatButton(Rect r, Texture image) { return RepeatButton(r, new GUIContent(image), skin.button); }
        public static bool RepeatButton(Rect r, string text, GUIStyle style) { return RepeatButton(r, new GUIContent(text), style); }
        public static bool RepeatButton(Rect r, Texture image, GUIStyle style) { return RepeatButton(r, new GUIContent(image), style); }
        public static bool RepeatButton(Rect r, GUIContent content, GUIStyle style) { return Clickable("RepeatButton", Show(content, style)); }
        public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, new GUIContent(text), skin.toggle); }
        public static bool Toggle(Rect r, bool value, Texture image) { return Toggle(r, value, new GUIContent(image), skin.toggle); }
        public static bool Toggle(Rect r, bool value, GUIContent content) { return Toggle(r, value, content, skin.toggle); }
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return Toggle(r, value, new GUIContent(text), style); }
        public static bool Toggle(Rect r, bool value, Texture image, GUIStyle style) { return Toggle(r, value, new GUIContent(image), style); }
        public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style)
        {
            return Clickable(value ? "Toggle on" : "Toggle", Show(content, style)) ? !value : value;
        }

        public static string TextField(Rect r, string text) { return Field("TextField", text); }
        public static string TextField(Rect r, string text, int maxLength) { return Field("TextField", text); }
        public static string TextField(Rect r, string text, GUIStyle style) { return Field("TextField", text); }
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) { return Field("TextField", text); }
        public static string TextArea(Rect r, string text) { return Field("TextArea", text); }
        public static string TextArea(Rect r, string text, int maxLength) { return Field("TextArea", text); }
        public static string TextArea(Rect r, string text, GUIStyle style) { return Field("TextArea", text); }
        public static string TextArea(Rect r, string text, int maxLength, GUIStyle style) { return Field("TextArea", text); }
        public static string PasswordField(Rect r, string password, char maskChar) { return Field("PasswordField", password); }
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength) { return Field("PasswordField", password); }
        public static string PasswordField(Rect r, string password, char maskChar, GUIStyle style) { return Field("PasswordField", password); }
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength, GUIStyle style) { return Field("PasswordField", password); }

        static GUIContent[] Contents(string[] t) { return Array.ConvertAll(t ?? new string[0], s => new GUIContent(s)); }
        static GUIContent[] Contents(Texture[] t) { return Array.ConvertAll(t ?? new Texture[0], s => new GUIContent(s)); }
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return Grid("SelectionGrid", selected, Contents(texts), null); }
        public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount) { return Grid("SelectionGrid", selected, Contents(images), null); }
        public static int SelectionGrid(Rect r, int selected, GUIContent[] content, int xCount) { return Grid("SelectionGrid", selected, content, null); }
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style) { return Grid("SelectionGrid", selected, Contents(texts), style); }
        public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount, GUIStyle style) { return Grid("SelectionGrid", selected, Contents(images), style); }
        public static int SelectionGrid(Rect r, int selected, GUIContent[] content, int xCount, GUIStyle style) { return Grid("SelectionGrid", selected, content, style); }
        public static int Toolbar(Rect r, int selected, string[] texts) { return Grid("Toolbar", selected, Contents(texts), null); }
        public static int Toolbar(Rect r, int selected, Texture[] images) { return Grid("Toolbar", selected, Contents(images), null); }
        public static int Toolbar(Rect r, int selected, GUIContent[] content) { return Grid("Toolbar", selected, content, null); }
        public static int Toolbar(Rect r, int selected, string[] texts, GUIStyle style) { return Grid("Toolbar", selected, Contents(texts), style); }
        public static int Toolbar(Rect r, int selected, Texture[] images, GUIStyle style) { return Grid("Toolbar", selected, Contents(images), style); }
        public static int Toolbar(Rect r, int selected, GUIContent[] content, GUIStyle style) { return Grid("Toolbar", selected, content, style); }

        public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }
        public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) { return value; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom) { return value; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom, GUIStyle slider, GUIStyle thumb) { return value; }
        public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right) { return value; }
        public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right, GUIStyle style) { return value; }
        public static float VerticalScrollbar(Rect r, float value, float size, float top, float bottom) { return value; }
        public static float VerticalScrollbar(Rect r, float value, float size, float top, float bottom, GUIStyle style) { return value; }

        public static void BeginGroup(Rect r) { }
        public static void BeginGroup(Rect r, string text) { Label(r, text); }
        public static void BeginGroup(Rect r, GUIStyle style) { }
        public static void BeginGroup(Rect r, string text, GUIStyle style) { Label(r, text); }
        public static void BeginGroup(Rect r, Texture image, GUIStyle style) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) { return scroll; }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV) { return scroll; }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, GUIStyle h, GUIStyle v) { return scroll; }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV, GUIStyle h, GUIStyle v) { return scroll; }
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        public static void ScrollTo(Rect r) { }

        public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, new GUIContent(text), skin.window); }
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image) { return Window(id, r, func, new GUIContent(image), skin.window); }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) { return Window(id, r, func, content, skin.window); }
        public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) { return Window(id, r, func, new GUIContent(text), style); }
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image, GUIStyle style) { return Window(id, r, func, new GUIContent(image), style); }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style)
        {
            Record("Window", Show(content, style));
            if (func != null) func(id);
            return r;
        }
        public static Rect ModalWindow(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, text); }
        public static Rect ModalWindow(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style) { return Window(id, r, func, content, style); }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BringWindowToFront(int id) { }
        public static void BringWindowToBack(int id) { }
        public static void FocusWindow(int id) { }
        public static void UnfocusWindow() { }
        public static void SetNextControlName(string name) { nextControlName = name; }
        public static string GetNameOfFocusedControl() { return focused ?? ""; }
        public static void FocusControl(string name) { focused = name; }
    }

    public class GUILayout
    {
        static GUIContent C(string t) { return new GUIContent(t); }
        static GUIContent C(Texture t) { return new GUIContent(t); }
        public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(new Rect(), text); }
        public static void Label(Texture image, params GUILayoutOption[] o) { }
        public static void Label(GUIContent content, params GUILayoutOption[] o) { GUI.Label(new Rect(), content); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(new Rect(), text); }
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(new Rect(), content); }
        public static void Box(string text, params GUILayoutOption[] o) { GUI.Label(new Rect(), text); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(new Rect(), text); }
        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] o) { }
        public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(new Rect(), content); }
        public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Button(new Rect(), C(text), GUI.skin.button); }
        public static bool Button(Texture image, params GUILayoutOption[] o) { return GUI.Button(new Rect(), C(image), GUI.skin.button); }
        public static bool Button(GUIContent content, params GUILayoutOption[] o) { return GUI.Button(new Rect(), content, GUI.skin.button); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(new Rect(), C(text), style); }
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(new Rect(), C(image), style); }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(new Rect(), content, style); }
        public static bool RepeatButton(string text, params GUILayoutOption[] o) { return GUI.RepeatButton(new Rect(), C(text), GUI.skin.button); }
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.RepeatButton(new Rect(), C(text), style); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { return GUI.Toggle(new Rect(), value, C(text), GUI.skin.toggle); }
        public static bool Toggle(bool value, Texture image, params GUILayoutOption[] o) { return GUI.Toggle(new Rect(), value, C(image), GUI.skin.toggle); }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(new Rect(), value, C(text), style); }
        public static bool Toggle(bool value, Texture image, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(new Rect(), value, C(image), style); }
        public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(new Rect(), value, content, style); }
        public static string TextField(string text, params GUILayoutOption[] o) { return GUI.TextField(new Rect(), text); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { return GUI.TextField(new Rect(), text); }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.TextField(new Rect(), text); }
        public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] o) { return GUI.TextField(new Rect(), text); }
        public static string TextArea(string text, params GUILayoutOption[] o) { return GUI.TextArea(new Rect(), text); }
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.TextArea(new Rect(), text); }
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] o) { return GUI.PasswordField(new Rect(), password, maskChar); }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] o) { return GUI.SelectionGrid(new Rect(), selected, texts, xCount); }
        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] o) { return GUI.SelectionGrid(new Rect(), selected, texts, xCount, style); }
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] o) { return GUI.Toolbar(new Rect(), selected, texts); }
        public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toolbar(new Rect(), selected, texts, style); }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) { return value; }
        public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] o) { return value; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void BeginArea(Rect r, string text) { }
        public static void BeginArea(Rect r, GUIStyle style) { }
        public static void BeginArea(Rect r, string text, GUIStyle style) { }
        public static void BeginArea(Rect r, Texture image, GUIStyle style) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, GUIStyle style, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, GUIStyle h, GUIStyle v, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, GUIStyle h, GUIStyle v, params GUILayoutOption[] o) { return scroll; }
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, GUIStyle h, GUIStyle v, GUIStyle background, params GUILayoutOption[] o) { return scroll; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] o) { return GUI.Window(id, r, func, text); }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Window(id, r, func, text, style); }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption { }

    public class GUILayoutUtility
    {
        public static Rect GetLastRect() { return new Rect(0, 0, 1, 1); }
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
        public static Rect GetRect(float width, float height, GUIStyle style) { return new Rect(0, 0, width, height); }
    }

    public class GUIUtility
    {
        static int nextId = 1;
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
        public static int GetControlID(FocusType focus) { return nextId++; }
        public static int GetControlID(FocusType focus, Rect position) { return nextId++; }
        public static int GetControlID(int hint, FocusType focus) { return nextId++; }
        public static int GetControlID(int hint, FocusType focus, Rect position) { return nextId++; }
        public static Vector2 GUIToScreenPoint(Vector2 p) { return p; }
        public static Vector2 ScreenToGUIPoint(Vector2 p) { return p; }
        public static void ExitGUI() { throw new ExitGUIException(); }
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
    }

    public sealed class ExitGUIException : Exception { }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public static GUIContent none { get { return new GUIContent(""); } }
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip; }
        public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text ?? ""; this.image = image; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
        public Rect Add(Rect r) { return new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical); }
        public Rect Remove(Rect r) { return new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical); }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        public GUIStyleState onHover { get; set; } = new GUIStyleState();
        public GUIStyleState onActive { get; set; } = new GUIStyleState();
        public GUIStyleState onFocused { get; set; } = new GUIStyleState();
        public RectOffset border { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset overflow { get; set; } = new RectOffset();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public Vector2 contentOffset { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
        public float lineHeight { get { return fontSize > 0 ? fontSize : 16f; } }
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
            onNormal = other.onNormal; onHover = other.onHover; onActive = other.onActive; onFocused = other.onFocused;
            border = other.border; margin = other.margin; padding = other.padding; overflow = other.overflow;
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
            contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
        }
        public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
        public Vector2 CalcSize(GUIContent content)
        {
            int n = content == null || content.text == null ? 0 : content.text.Length;
            return new Vector2(n * (fontSize > 0 ? fontSize : 12) * 0.6f, lineHeight);
        }
        public float CalcHeight(GUIContent content, float width) { return lineHeight; }
        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
    }

    public class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        GUIStyle S(string n) { return GetStyle(n); }
        public Font font { get; set; }
        public GUIStyle box { get { return S("box"); } set { styles["box"] = value; } }
        public GUIStyle label { get { return S("label"); } set { styles["label"] = value; } }
        public GUIStyle button { get { return S("button"); } set { styles["button"] = value; } }
        public GUIStyle toggle { get { return S("toggle"); } set { styles["toggle"] = value; } }
        public GUIStyle textField { get { return S("textfield"); } set { styles["textfield"] = value; } }
        public GUIStyle textArea { get { return S("textarea"); } set { styles["textarea"] = value; } }
        public GUIStyle window { get { return S("window"); } set { styles["window"] = value; } }
        public GUIStyle horizontalSlider { get { return S("horizontalslider"); } set { styles["horizontalslider"] = value; } }
        public GUIStyle horizontalSliderThumb { get { return S("horizontalsliderthumb"); } set { styles["horizontalsliderthumb"] = value; } }
        public GUIStyle verticalSlider { get { return S("verticalslider"); } set { styles["verticalslider"] = value; } }
        public GUIStyle verticalSliderThumb { get { return S("verticalsliderthumb"); } set { styles["verticalsliderthumb"] = value; } }
        public GUIStyle horizontalScrollbar { get { return S("horizontalscrollbar"); } set { styles["horizontalscrollbar"] = value; } }
        public GUIStyle verticalScrollbar { get { return S("verticalscrollbar"); } set { styles["verticalscrollbar"] = value; } }
        public GUIStyle scrollView { get { return S("scrollview"); } set { styles["scrollview"] = value; } }
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
        // The skin's styles are not known (no asset files): a name gives a plain style of that name, kept per skin.
        public GUIStyle GetStyle(string styleName)
        {
            string key = (styleName ?? "").ToLowerInvariant();
            GUIStyle s;
            if (!styles.TryGetValue(key, out s)) styles[key] = s = new GUIStyle { name = styleName ?? "" };
            return s;
        }
        public GUIStyle FindStyle(string styleName) { return GetStyle(styleName); }
    }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; } = EventType.Repaint;
        public EventType rawType { get { return type; } }
        public int button { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public Vector2 mousePosition { get; set; } = new Vector2(-1000f, -1000f);
        public Vector2 delta { get; set; }
        public int clickCount { get; set; }
        public EventModifiers modifiers { get; set; }
        public string commandName { get; set; } = "";
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
        public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
        public bool control { get { return (modifiers & EventModifiers.Control) != 0; } }
        public bool alt { get { return (modifiers & EventModifiers.Alt) != 0; } }
        public void Use() { type = EventType.Used; }
    }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
        DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15, ContextClick = 16
    }
    [Flags] public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8, Numeric = 16, CapsLock = 32, FunctionKey = 64 }
    public enum FocusType { Native = 0, Keyboard = 1, Passive = 2 }
    public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum TextClipping { Overflow = 0, Clip = 1 }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}

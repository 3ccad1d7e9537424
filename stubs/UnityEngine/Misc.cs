// Stand-in for the Unity engine's rendering, animation, audio and physics components and assets
// (Renderer, Material, Texture2D, Camera, Animation, AudioSource, Rigidbody, Collider, Physics, GL, ...):
// nothing is rendered or simulated; they store the values the scripts set and answer plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------------- assets ----------------
    public class Shader : Object
    {
        internal Shader() { }
        public bool isSupported { get { return true; } }
        /// <summary>
        /// Always returns a new shader carrying the given name, so a lookup never fails in this
        /// stub, unlike Unity, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        Shader shader;
        internal Material() { shader = Shader.Find("Diffuse"); }
        public Material(Shader shader) { this.shader = shader; }
        internal Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetMatrix(string n, Matrix4x4 m) { props[n] = m; }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 o) { props[n + "_offset"] = o; }
        public void SetTextureScale(string n, Vector2 s) { props[n + "_scale"] = s; }
        /// <summary>
        /// Always answers true and sets up nothing, whereas Unity activates the given pass for
        /// later immediate-mode drawing.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        internal override Object CloneAsset() { return new Material(this); }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture : Object
    {
        internal int w = 2, h = 2;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] encoded;
        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = Math.Max(1, width); h = Math.Max(1, height); this.format = format;
            pixels = new Color[w * h];
        }
        public TextureFormat format { get; private set; }
        /// <summary>
        /// Empty here because SetPixel and SetPixels already write straight into the pixel array;
        /// in Unity, Apply is what uploads pending pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, w - 1); y = Mathf.Clamp(y, 0, h - 1); return pixels[y * w + x]; }
        /// <summary>
        /// Takes the single pixel at the clamped (int)(u*width), (int)(v*height) with no blending,
        /// unlike Unity's bilinear filtering; on a 2x2 texture, u = 0.75 gives x = 1.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * w), (int)(v * h)); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors, int miplevel) { if (colors != null) Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        /// <summary>
        /// Does nothing, so the pixels stay as they were, whereas Unity copies the given region of
        /// the active render target into this texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        // Keeps the bytes; a PNG header gives the size (pixels stay blank).
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            encoded = data;
            if (data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = Math.Max(1, (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19]);
                h = Math.Max(1, (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
                pixels = new Color[w * h];
            }
            return true;
        }
        /// <summary>
        /// Returns the bytes last handed to LoadImage, or else a fixed short byte array, and
        /// ignores any SetPixel or SetPixels changes, unlike Unity, which encodes the current
        /// pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return encoded ?? new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }; }
        internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        /// <summary>
        /// The depth and format arguments are ignored, and width and height are stored without the
        /// clamp to at least 1 that Texture2D applies.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { w = width; h = height; }
        public static RenderTexture active { get; set; }
        public bool isPowerOfTwo { get; set; }
    }

    // No camera devices here.
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public void Play() { }
        public void Stop() { }
    }
    public struct WebCamDevice { }

    public class Font : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Mesh : Object { }
    public class PhysicMaterial : Object { }

    // ---------------- rendering components ----------------
    public class Renderer : Component
    {
        Material own, shared;
        public bool enabled { get; set; } = true;
        // A renderer always has a material in Unity (a blank prefab's too).
        public Material sharedMaterial { get { return shared ?? material; } set { shared = value; own = null; } }
        // Like Unity, the first read of .material makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (own == null)
                {
                    own = shared != null ? new Material(shared) : new Material(Shader.Find("Diffuse"));
                    own.name = (shared != null ? shared.name : "Default") + " (Instance)";
                    shared = own;
                }
                return own;
            }
            set { own = value; shared = value; }
        }
        /// <summary>
        /// Always a one-element array holding this renderer's own material, whereas Unity returns
        /// one instance for each material slot on the renderer.
        /// </summary>
        public Material[] materials { get { return new Material[] { material }; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public float offsetZ { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class GUITexture : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
    public class Projector : Behaviour
    {
        public Material material { get; set; } = new Material(Shader.Find("Projector"));
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Fixed once from the screen size when the camera is built, so later screen changes do not
        /// update it unless a script sets it again.
        /// </summary>
        public float aspect { get; set; } = Screen.width / (float)Screen.height;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }
        public Matrix4x4 projectionMatrix { get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); } }
        /// <summary>
        /// Draws nothing, unlike Unity, which renders the camera's view into its target when this
        /// is called.
        /// </summary>
        public void Render() { }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(p);
            Vector4 c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
            float w = c.w == 0f ? 1f : c.w;
            Rect r = pixelRect;
            return new Vector3(r.x + (c.x / w + 1f) * 0.5f * r.width, r.y + (c.y / w + 1f) * 0.5f * r.height, -v.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Rect r = pixelRect;
            Vector4 n = (projectionMatrix * worldToCameraMatrix).inverse * new Vector4((p.x - r.x) / r.width * 2f - 1f, (p.y - r.y) / r.height * 2f - 1f, 0.95f, 1f);
            Vector3 far = n.w == 0f ? (Vector3)n : (Vector3)n * (1f / n.w);
            // The ray starts at the camera's position, whereas Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, far - transform.position);
        }

        public static Camera[] allCameras
        {
            get { return Array.FindAll(Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o), c => c.enabled); }
        }
        // The enabled camera tagged "MainCamera"; the scene's "Main Camera" stands in if the code never made one.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
                GameObject go = GameObject.Find("Main Camera");
                if (go == null || !go.standIn) return null;
                go.tag = "MainCamera";
                return go.GetComponent<Camera>();
            }
        }
        public static Camera mainCamera { get { return main; } }
    }

    // ---------------- animation ----------------
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationPlayMode { Stop = 0, Queue = 1, Mix = 2 }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
        internal AnimationClip clip;
    }

    // Plays nothing: Play records the clip name and answers true; nothing is ever "playing".
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip defaultClip;
        public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; } }
        public WrapMode wrapMode { get; set; }
        public string lastPlayed { get; private set; }
        public bool isPlaying { get { return false; } }
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name ?? "", out s)) states[name ?? ""] = s = new AnimationState();
                return s;
            }
        }
        public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }
        public bool Play() { lastPlayed = defaultClip != null ? defaultClip.name : lastPlayed; return true; }
        public bool Play(string animation) { lastPlayed = animation; return true; }
        public bool Play(string animation, AnimationPlayMode mode) { return Play(animation); }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
    }

    // ---------------- audio ----------------
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public string lastPlayed { get; private set; }
        public void Play() { lastPlayed = clip != null ? clip.name : null; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c != null ? c.name : null; }
        public void Stop() { }
    }

    // ---------------- physics ----------------
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
    }
    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
    }
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public PhysicMaterial material { get; set; }
    }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    // No physics world: rays hit nothing, except that the first ray cast during a host click hits the
    // clicked object when it has a collider.
    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            GameObject go = EngineHost.TakePointerTarget();
            if (go != null) hitInfo.collider = go.GetComponent<Collider>();
            return hitInfo.collider != null;
        }
    }

    // Immediate-mode drawing: nothing is drawn.
    public sealed class GL
    {
        public const int QUADS = 7;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord2(float x, float y) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        /// <summary>
        /// Returns the matrix unchanged, with no platform adjustment and no flip for rendering into
        /// a texture as Unity may apply.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
    }
}

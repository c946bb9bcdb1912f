// Stand-in for the Unity engine's assets and built-in components. Nothing is drawn: art is a blank placeholder
// (Sprite, Texture2D, Material, Shader, AudioClip), and renderers, particles, animators and cameras keep the
// values set on them. Also the inspector attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public readonly Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[Math.Max(1, width * height)];
        }

        /// <summary>
        /// An out-of-range coordinate clamps the flat index y * width + x, not each axis, and
        /// wrapMode is ignored: with width 4, GetPixel(-1, 2) reads index 7, the last pixel of row
        /// 1. Unity clamps or repeats each coordinate by wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_Pixels[Math.Min(m_Pixels.Length - 1, Math.Max(0, y * width + x))]; }
        public void SetPixel(int x, int y, Color color) { m_Pixels[Math.Min(m_Pixels.Length - 1, Math.Max(0, y * width + x))] = color; }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// ReadPixels copies nothing here; Unity copies from the active render target into the
        /// pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public bool packed { get { return false; } }
        public Vector4 border { get { return Vector4.zero; } }

        public Sprite()
        {
            texture = new Texture2D();
            rect = new Rect(0, 0, 1, 1);
            pixelsPerUnit = 100f;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Shader : Object
    {
        /// <summary>Every shader name answers: a blank shader of that name.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        /// <summary>
        /// The name's hash, which two names can share; Unity gives each distinct name its own id.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    /// <summary>A material keeps the properties and keywords set on it.</summary>
    public class Material : Object
    {
        private Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private HashSet<string> m_Keywords = new HashSet<string>();

        public Material() : this(Shader.Find("Default")) { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(string name) { return m_Properties.ContainsKey(name); }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public float GetFloat(string name) { object v; return m_Properties.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInt(string name, int value) { m_Properties[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public Color GetColor(string name) { object v; return m_Properties.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        public Vector4 GetVector(string name) { object v; return m_Properties.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public Texture GetTexture(string name) { object v; return m_Properties.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { object v; return m_Properties.TryGetValue(name + "_ST_offset", out v) ? (Vector2)v : Vector2.zero; }
        public void SetTextureScale(string name, Vector2 value) { m_Properties[name + "_ST_scale"] = value; }
        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        internal override Object CloneAsset() { return new Material(this) { name = name }; }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here; Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        private Material m_SharedMaterial;
        private Material[] m_SharedMaterials;

        public bool enabled { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }

        public Renderer() { enabled = true; }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        public Material[] sharedMaterials
        {
            get { return m_SharedMaterials ?? (m_SharedMaterial == null ? new Material[0] : new[] { m_SharedMaterial }); }
            set { m_SharedMaterials = value; m_SharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
        }

        /// <summary>As in Unity, the first read makes this renderer's own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                // Only a null shared material is replaced, with a new Default one; otherwise the
                // shared material itself is returned, so edits made through it reach every
                // renderer holding it, unlike Unity, which on first read gives this renderer its
                // own instance.
                if (m_SharedMaterial == null) m_SharedMaterial = new Material(Shader.Find("Default"));
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; }
        }

        public Material[] materials
        {
            // Returns the shared materials themselves; Unity's materials getter gives this
            // renderer its own copies.
            get { return sharedMaterials; }
            set { sharedMaterials = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        public SpriteRenderer() { color = Color.white; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[2];

        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public bool useWorldSpace { get; set; }

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }

        public int numPositions
        {
            get { return positionCount; }
            set { positionCount = value; }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        /// <summary>
        /// Replaces the array, so positionCount becomes positions.Length; Unity copies into the
        /// existing positions and leaves positionCount unchanged.
        /// </summary>
        public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        /// <summary>
        /// Starts at 0 here; Unity's default speed is 1.
        /// </summary>
        public float speed { get; set; }

        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(name); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>
        /// Starts at 0 here, where Unity's default is 1.
        /// </summary>
        public float volume { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; }
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }

        public Canvas() { scaleFactor = 1f; }
    }

    /// <summary>A camera that maps screen points to world points one to one and renders nothing.</summary>
    public class Camera : Behaviour
    {
        private static Camera s_Main;

        public static Camera main
        {
            get
            {
                // Makes a camera whenever none is held, so this is never null; Unity returns the
                // first enabled camera tagged MainCamera, or null.
                if (!s_Main) s_Main = new GameObject("Main Camera").AddComponent<Camera>();
                return s_Main;
            }
        }

        public RenderTexture targetTexture { get; set; }
        public float orthographicSize { get; set; }
        public Color backgroundColor { get; set; }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public void Render() { }
    }

    /// <summary>A particle system that counts what it emits and keeps its module settings.</summary>
    public class ParticleSystem : Component
    {
        private Particle[] m_Particles = new Particle[0];
        private readonly MainModule m_Main = new MainModule();
        private readonly EmissionModule m_Emission = new EmissionModule();
        private readonly VelocityOverLifetimeModule m_Velocity = new VelocityOverLifetimeModule();

        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public int particleCount { get { return m_Particles.Length; } }
        public MainModule main { get { return m_Main; } }
        public EmissionModule emission { get { return m_Emission; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return m_Velocity; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPaused = true; }
        public void Clear() { m_Particles = new Particle[0]; }

        public void Emit(int count)
        {
            var list = new List<Particle>(m_Particles);
            // Each particle starts at this transform with size 1 and lifetime 1 whatever the main
            // module says, and particles never age or die, so particleCount only drops on Clear or
            // SetParticles; Unity takes start values from the main module and removes particles
            // when their lifetime ends.
            for (var i = 0; i < count; i++) list.Add(new Particle { position = transform.position, startSize = 1f, remainingLifetime = 1f });
            m_Particles = list.ToArray();
        }

        public int GetParticles(Particle[] particles)
        {
            var n = Math.Min(particles.Length, m_Particles.Length);
            Array.Copy(m_Particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles = new Particle[size];
            Array.Copy(particles, m_Particles, size);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float rotation { get; set; }
            public float startSize { get; set; }
            public float remainingLifetime { get; set; }
            public Color32 startColor { get; set; }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public MinMaxCurve(float constant) : this() { this.constant = constant; constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { constant = max; constantMin = min; constantMax = max; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }

            public MinMaxGradient(Color color) : this() { this.color = color; colorMin = color; colorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { color = max; colorMin = min; colorMax = max; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public class MainModule
        {
            public MinMaxGradient startColor { get; set; }
            public MinMaxCurve startRotation { get; set; }
            public MinMaxCurve startLifetime { get; set; }
            public MinMaxCurve startSize { get; set; }
            public MinMaxCurve startSpeed { get; set; }
            public float duration { get; set; }
            public bool loop { get; set; }
            public int maxParticles { get; set; }
        }

        public class EmissionModule
        {
            public bool enabled { get; set; }
            public MinMaxCurve rateOverTime { get; set; }
            public MinMaxCurve rateOverDistance { get; set; }
        }

        public class VelocityOverLifetimeModule
        {
            public bool enabled { get; set; }
            public MinMaxCurve x { get; set; }
            public MinMaxCurve y { get; set; }
            public MinMaxCurve z { get; set; }
        }
    }
}

// Stand-in for the Unity engine: rendering types kept as state only (Camera, Renderer, Material, Shader, Texture, Sprite, Light, Mesh...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }
    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cams = new List<Camera>();
        public Camera() { cams.Add(this); }
        public static Camera main { get { foreach (var c in cams) if (c && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c; return null; } }
        /// <summary>
        /// In Unity, Camera.current is the camera that is rendering right now and is null outside
        /// rendering callbacks, but this stub always returns the main camera.
        /// </summary>
        public static Camera current { get { return main; } }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float depth { get; set; }
        /// <summary>
        /// Unity lets a script set aspect to override the screen ratio, but this stub ignores the
        /// assigned value and always derives it from the screen size.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Unity's pixelWidth and pixelHeight are the size of the camera's viewport rect in pixels,
        /// but this stub always returns the full screen size and ignores rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        /// <summary>
        /// Unity projects through the camera's field of view or orthographic size, but this stub
        /// maps a fixed 10-unit square of camera space linearly onto the screen; for example, a
        /// point 5 units right of the camera lands at the right edge (x = width * 1.0).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = transform.InverseTransformPoint(p); return new Vector3(Screen.width * (0.5f + v.x / 10f), Screen.height * (0.5f + v.y / 10f), v.z); }
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3((p.x / Screen.width - 0.5f) * 10f, (p.y / Screen.height - 0.5f) * 10f, p.z)); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position); }
        public void Render() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity's Shader.Find returns null for a name that matches no shader, but this stub always
        /// returns a new shader with that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        static int Id(string n) { return Shader.PropertyToID(n); }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; } = 2000;
        T Get<T>(int n, T d) { object v; return props.TryGetValue(n, out v) && v is T t ? t : d; }
        public bool HasProperty(string n) { return props.ContainsKey(Id(n)); }
        public void SetColor(string n, Color v) { props[Id(n)] = v; }
        public void SetColor(int n, Color v) { props[n] = v; }
        public Color GetColor(string n) { return Get(Id(n), Color.white); }
        public Color GetColor(int n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { props[Id(n)] = v; }
        public void SetFloat(int n, float v) { props[n] = v; }
        public float GetFloat(string n) { return Get(Id(n), 0f); }
        public float GetFloat(int n) { return Get(n, 0f); }
        public void SetInt(string n, int v) { props[Id(n)] = v; }
        public void SetInt(int n, int v) { props[n] = v; }
        public int GetInt(string n) { return Get(Id(n), 0); }
        public int GetInt(int n) { return Get(n, 0); }
        public void SetTexture(string n, Texture v) { props[Id(n)] = v; }
        public void SetTexture(int n, Texture v) { props[n] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(Id(n), null); }
        public Texture GetTexture(int n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 v) { props[Id(n + "_ST_o")] = v; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; pixels = new Color[Math.Max(0, width * height)]; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        public void Compress(bool highQuality) { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
        /// <summary>
        /// pixelsPerUnit is ignored, so bounds always assume 100 pixels per unit; bounds are also
        /// centred at the origin whatever the pivot, whereas in Unity both affect them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public int subMeshCount { get; set; } = 1;
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var v = new List<Vector3>(); var tri = new List<int>(); var uvs = new List<Vector2>();
            foreach (var c in combine)
            {
                if (c.mesh == null) continue;
                int off = v.Count;
                v.AddRange(useMatrices ? Array.ConvertAll(c.mesh.vertices, p => c.transform.MultiplyPoint3x4(p)) : c.mesh.vertices);
                uvs.AddRange(c.mesh.uv); foreach (var i in c.mesh.triangles) tri.Add(i + off);
            }
            // Unlike Unity, normals and colors are not combined and keep their earlier arrays, and
            // subMeshIndex is ignored.
            vertices = v.ToArray(); triangles = tri.ToArray(); uv = uvs.ToArray(); subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
        }
        public Bounds bounds { get; set; }
        /// <summary>
        /// Unity's Clear also empties normals, but this stub leaves them as they were.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
        public void RecalculateBounds() { var b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero); foreach (var v in vertices) b.Encapsulate(v); bounds = b; }
    }

    public struct CombineInstance { public Mesh mesh { get; set; } public int subMeshIndex { get; set; } public Matrix4x4 transform { get; set; } }

    /// <summary>
    /// Unity's mesh getter gives the renderer its own copy of a shared mesh, but here mesh and
    /// sharedMesh are the same reference, so a change made through mesh also changes the shared
    /// asset.
    /// </summary>
    public class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only when some camera actually sees the renderer; here it is
        /// true whenever the renderer is enabled and its object is active.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material material { get { return materials.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; instanced = true; } }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; instanced = false; } }
        /// <summary>Reading materials gives this renderer its own copies, as Unity does.</summary>
        public Material[] materials
        {
            get { if (!instanced) { mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }); instanced = true; } return mats; }
            set { mats = value ?? new Material[0]; instanced = true; }
        }
        /// <summary>
        /// Unity's Renderer.bounds covers the drawn mesh in world space, but this stub always gives
        /// a zero-size box at the transform position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> p = new Dictionary<string, object>();
        public void SetColor(string n, Color c) { p[n] = c; }
        public void SetFloat(string n, float f) { p[n] = f; }
        public void SetTexture(string n, Texture t) { p[n] = t; }
        public void Clear() { p.Clear(); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } public Transform[] bones { get; set; } = new Transform[0]; public Transform rootBone { get; set; } public bool updateWhenOffscreen { get; set; } public Bounds localBounds { get; set; } }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }


    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
    }

    public static class QualitySettings
    {
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        static int level = 3;
    }

    public static class Graphics
    {
    }
}

namespace UnityEngine.Rendering
{
}

// Stand-in for the Unity engine: Android bridge (no Java: no-ops and default answers), immediate-mode GUI and Gizmos (no drawing), Caching, Social (never signs in), JsonUtility.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The constructor creates no Java object and ignores className and args, unlike Unity on
        /// Android, which instantiates the Java class.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        /// <summary>
        /// Returns default(T) without invoking any Java method, where Unity on Android returns the
        /// Java method's result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }

    public sealed class GUILayoutOption { }
    public class GUIStyle { public GUIStyle() { } public GUIStyle(GUIStyle other) { } public string name { get; set; } public int fontSize { get; set; } public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; } }
    public sealed class GUISkin : ScriptableObject { public GUIStyle scrollView { get; set; } = new GUIStyle(); public GUIStyle box { get; set; } = new GUIStyle(); public GUIStyle button { get; set; } = new GUIStyle(); public GUIStyle label { get; set; } = new GUIStyle(); }
    public class GUIContent { public string text { get; set; } public GUIContent() { } public GUIContent(string text) { this.text = text; } }
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static void SetNextControlName(string name) { }
        public static void Label(Rect position, string text) { }
        /// <summary>
        /// Always returns false, so code that acts on a click never runs here; Unity returns true
        /// in the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        public static void Box(Rect position, string text) { }
    }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        /// <summary>
        /// Returns value unchanged, where Unity returns the flipped state when the toggle is
        /// clicked.
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Caching
    {
        /// <summary>
        /// Reports the free space of the drive holding temporaryCachePath, or long.MaxValue if that
        /// lookup throws, rather than Unity's unused bytes within the cache's size limit.
        /// </summary>
        public static long spaceFree { get { try { return new System.IO.DriveInfo(System.IO.Path.GetPathRoot(Application.temporaryCachePath)).AvailableFreeSpace; } catch (Exception) { return long.MaxValue; } } }
        /// <summary>
        /// Deletes nothing, yet reports success.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    /// <summary>Social: the default platform has no signed-in user and never signs in; a plug-in platform may be set as Active.</summary>
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new SocialPlatforms.Impl.Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
    }

    /// <summary>Unity's JSON rules: public fields and [SerializeField] non-public fields, no properties.</summary>
    public static class JsonUtility
    {
        class Resolver : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type t)
            {
                var r = new System.Collections.Generic.List<MemberInfo>();
                for (var ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                    r.InsertRange(0, System.Linq.Enumerable.Where(ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly));
                return r;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms) { var p = base.CreateProperty(member, ms); p.Readable = p.Writable = true; return p; }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Resolver(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings); }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type) { return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } string id { get; } }
    public interface ILocalUser : IUserProfile { void Authenticate(Action<bool> callback); bool authenticated { get; } }
    public interface ISocialPlatform { ILocalUser localUser { get; } }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return "0"; } }
        public bool authenticated { get { return false; } }
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
    }
    public class Local : ISocialPlatform { readonly LocalUser user = new LocalUser(); public ILocalUser localUser { get { return user; } } }
}

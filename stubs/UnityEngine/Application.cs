// Stand-in for the Unity engine: Application, PlayerPrefs (kept in a file), Resources (from a folder on disk), TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string st, LogType t) { logMessageReceived?.Invoke(c, st, t); }

        static string data, persistent;
        /// <summary>The asset root: the repository's 005_PelveBex folder, found by walking up from the current
        /// directory and then from this assembly's folder; a host or test may set it.</summary>
        public static string dataPath
        {
            get { return data ?? (data = FindDataPath()); }
            set { data = value; }
        }
        static string FindDataPath()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(Application).Assembly.Location) })
                for (var d = start; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
                    if (Directory.Exists(Path.Combine(d, "005_PelveBex"))) return Path.Combine(d, "005_PelveBex").Replace('\\', '/');
            return Directory.GetCurrentDirectory().Replace('\\', '/');
        }
        /// <summary>Writable per-user folder (~/.local/share/PelveBex, else the temp folder); a host or test may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent != null) return persistent;
                var b = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                persistent = Path.Combine(string.IsNullOrEmpty(b) ? Path.GetTempPath() : b, "PelveBex").Replace('\\', '/');
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set { persistent = value; }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { var p = Path.Combine(Path.GetTempPath(), "PelveBex").Replace('\\', '/'); Directory.CreateDirectory(p); return p; } }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get; set; } = "com.pelvebex.evilofdarkness";
        public static string identifier { get { return bundleIdentifier; } }
        public static string productName { get; set; } = "PelveBex";
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { PlayerLoop.QuitRequested = true; }
    }

    /// <summary>Preferences kept in a text file (key \t type \t value, one a line) under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split(new[] { '\t' }, 3); if (p.Length < 3) continue;
                        var v = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
                        values[Encoding.UTF8.GetString(Convert.FromBase64String(p[0]))] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                    }
                return values;
            }
        }
        static string Base64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Base64(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Base64(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())).ToArray());
        }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        /// <summary>Drops the cached values so the next access re-reads the file (for hosts/tests that change persistentDataPath).</summary>
        public static void Reload() { values = null; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation { internal Object result; public Object asset { get { return result; } } }

    /// <summary>Loads from Application.dataPath + "/Resources": text files become TextAsset; anything else is not there (null).</summary>
    public static class Resources
    {
        static readonly string[] textExt = { ".txt", ".bytes", ".csv", ".json", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        internal static bool IsText(string file) { return textExt.Contains(Path.GetExtension(file).ToLowerInvariant()); }
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }
        static Object LoadFile(string file, Type type)
        {
            if (Path.GetExtension(file) == ".prefab" && (type == null || type == typeof(GameObject))) return LoadPrefab(file);
            if (!IsText(file)) return null;
            if (type != null && !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }
        /// <summary>A prefab in its plainest form: a text file naming one component type a line, a line "Child/Sub/Type"
        /// (or "Child/" alone) naming a child object by its path under the root, a line "Type.field[N]" giving that component's
        /// array or list field N elements, a line "Type.field=value" setting its field or property (a vector "x,y,z"; empty: a reference left empty; a child's path: the component on that child; "Type.field[i].member=value" a member of an element; "UnityEngine.GameObject.layer=Name" the object's layer), a line "Type.list+=Path/Target.Method" adding to that component's
        /// list of callbacks (NGUI's EventDelegate) the method of the component of type Target on the object at Path under the root (the
        /// root without a path), "+=Path/Target.Method(Path/Type)" with the component given as its argument. The asset is an inactive object holding
        /// those components, its serialized references filled as PlayerLoop.FillReferences does, and not one of the scene's objects (not
        /// kept by the scene, nor walked by its searches and physics step, however often it is loaded); Instantiate makes an active copy.</summary>
        static Object LoadPrefab(string file)
        {
            var g = new GameObject(Path.GetFileNameWithoutExtension(file)) { asset = true };
            g.SetActive(false);
            foreach (var text in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                int wire = text.IndexOf("+=");
                var line = wire < 0 ? text : text.Substring(0, wire);
                var owner = g.transform;
                var parts = line.Split('/');
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    var child = owner.Find(parts[i]);
                    if (child == null) { child = new GameObject(parts[i]).transform; child.SetParent(owner, false); }
                    owner = child;
                }
                var last = parts[parts.Length - 1];
                if (wire > 0) { Wire(owner, last, g.transform, text.Substring(wire + 2)); continue; }
                int open = last.IndexOf('['), dot = open < 0 ? -1 : last.LastIndexOf('.', open);
                int eq = last.IndexOf('=');
                if (eq > open && open > 0) { SetElementValue(owner, last.Substring(0, eq), last.Substring(eq + 1)); continue; }
                if (dot > 0) { SetArray(owner, last.Substring(0, dot), last.Substring(dot + 1, open - dot - 1), int.Parse(last.Substring(open + 1, last.Length - open - 2))); continue; }
                int equals = last.IndexOf('='), dot2 = equals < 0 ? -1 : last.LastIndexOf('.', equals);
                if (dot2 > 0) { SetValue(owner, last.Substring(0, dot2), last.Substring(dot2 + 1, equals - dot2 - 1), last.Substring(equals + 1)); continue; }
                var type = last.Length == 0 ? null : FindType(last);
                if (type != null) PlayerLoop.FillReferences(owner.gameObject.AddComponent(type));
            }
            g.Unlist();
            return g;
        }
        /// <summary>A line "Type.list+=Path/Target.Method(Path/Type)": the callback made from the target's method (and argument) added to the list.</summary>
        static void Wire(Transform owner, string typeAndList, Transform root, string call)
        {
            var m = System.Text.RegularExpressions.Regex.Match(call, @"^(?:([^(]+)/)?([^/(]+)\.(\w+)(?:\((?:(.+)/)?([^/]+)\))?$");
            Func<System.Text.RegularExpressions.Group, System.Text.RegularExpressions.Group, Component> at = (path, type) => (path.Success ? root.Find(path.Value) : root).GetComponent(FindType(type.Value));
            int dot = typeAndList.LastIndexOf('.');
            var component = owner.GetComponent(FindType(typeAndList.Substring(0, dot)));
            var list = (System.Collections.IList)component.GetType().GetField(typeAndList.Substring(dot + 1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(component);
            var target = at(m.Groups[1], m.Groups[2]);
            list.Add(m.Groups[5].Success ? Activator.CreateInstance(list.GetType().GetGenericArguments()[0], target, m.Groups[3].Value, at(m.Groups[4], m.Groups[5]))
                : Activator.CreateInstance(list.GetType().GetGenericArguments()[0], target, m.Groups[3].Value));
        }
        static Type FindType(string name) { return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null); }
        /// <summary>A line "Type.field=value": that component's field or property holds the value.</summary>
        static void SetValue(Transform owner, string typeName, string fieldName, string value)
        {
            if (typeName == "UnityEngine.GameObject" && fieldName == "layer") { owner.gameObject.layer = LayerMask.NameToLayer(value); return; } // the object's layer by its name
            var component = owner.GetComponent(FindType(typeName));
            var field = component.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (value.Length == 0 && field?.GetValue(component) is Component made) // "Type.field=": the reference left empty, the child made for it gone
            {
                if (made.transform.parent == owner) Object.DestroyImmediate(made.gameObject);
                field.SetValue(component, null);
                return;
            }
            if (field != null && typeof(Component).IsAssignableFrom(field.FieldType)) { field.SetValue(component, owner.Find(value).GetComponent(field.FieldType)); return; } // "Type.field=Child/Sub": the one on that child
            Assign(component, fieldName, value);
        }
        /// <summary>The field, or else the property (an engine component's, e.g. Transform.localPosition), of that name holds the
        /// value: a number, bool, string, enum or a vector written "x,y,z".</summary>
        static void Assign(object target, string name, string value)
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var field = target.GetType().GetField(name, flags);
            var property = field == null ? target.GetType().GetProperty(name, flags) : null;
            var type = field != null ? field.FieldType : property.PropertyType;
            var n = value.Split(',').Select(x => float.TryParse(x, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : 0f).ToArray();
            object v = type.IsEnum ? Enum.Parse(type, value) : type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2])
                : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(target, v); else property.SetValue(target, v);
        }
        /// <summary>A line "Type.field[i].member=value": that member of element i of the component's array or list field holds the value.</summary>
        static void SetElementValue(Transform owner, string path, string value)
        {
            var m = System.Text.RegularExpressions.Regex.Match(path, @"^(.+)\.(\w+)\[(\d+)\]\.(\w+)$");
            var component = owner.GetComponent(FindType(m.Groups[1].Value));
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var element = ((System.Collections.IList)component.GetType().GetField(m.Groups[2].Value, flags).GetValue(component))[int.Parse(m.Groups[3].Value)];
            Assign(element, m.Groups[4].Value, value);
        }
        /// <summary>A line "Type.field[N]": that component's array or list field holds N elements, plain values at their
        /// default, components, game objects, plain classes and serializable structs on (or as) child objects named field0, field1... filled
        /// as PlayerLoop.FillReferences does.</summary>
        static void SetArray(Transform owner, string typeName, string fieldName, int length)
        {
            var component = owner.GetComponent(FindType(typeName));
            var field = component.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            var t = field.FieldType;
            var items = Array.CreateInstance(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0], length);
            var e = items.GetType().GetElementType();
            bool plain = e.IsClass && !typeof(Object).IsAssignableFrom(e) && e.Assembly != typeof(object).Assembly
                && e.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                || e.IsValueType && e.IsSerializable && !e.IsPrimitive && !e.IsEnum && e.Assembly != typeof(object).Assembly && e.Assembly != typeof(Object).Assembly;
            for (int i = 0; i < length && (typeof(Component).IsAssignableFrom(e) || e == typeof(GameObject) || plain); i++)
            {
                var child = new GameObject(fieldName + i);
                child.transform.SetParent(owner, false);
                var c = typeof(Component).IsAssignableFrom(e) ? child.AddComponent(e) : e == typeof(GameObject) ? child : Activator.CreateInstance(e, true);
                if (c is Component k) PlayerLoop.FillReferences(k); else if (!(c is GameObject)) PlayerLoop.FillReferences(c, child.transform);
                items.SetValue(c, i);
            }
            field.SetValue(component, t.IsArray ? items : Activator.CreateInstance(t, items));
        }
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var full = Path.Combine(Root, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir, name + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == name) { var o = LoadFile(f, systemTypeInstance); if (o != null) return o; }
            return null;
        }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { result = Load(path) }; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { result = Load<T>(path) }; }
        public static Object[] LoadAll(string path) { return LoadAll(path, null); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).OfType<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(f => LoadFile(f, systemTypeInstance)).Where(o => o != null).ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}

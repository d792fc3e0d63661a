// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, position, rotation); }
        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component is only shallow-copied here,
            // so its reference-type fields are shared with the original; Unity builds the clone
            // from a serialized copy of the object's fields instead.
            if (src == null) { var c = (Object)original.MemberwiseClone(); c.destroyed = false; c.name = original.name + "(Clone)"; return c; }
            var map = new Dictionary<Object, Object>();
            var copy = GameObject.CloneTree(src, map);
            foreach (var kv in map) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
            copy.name = src.name + "(Clone)";
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, worldStays);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            copy.Activate();
            return map[original];
        }

        /// <summary>The copy gets the original's serialized state: the engine's own components all their fields; a script's fields
        /// that Unity serializes (public or [SerializeField], not [NonSerialized], of a kind it keeps), references into the copied tree
        /// pointing into the copy. A script's other fields (a private dictionary, a delegate...) keep what the copy's own
        /// initializers give them, as in Unity.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var ty = from.GetType(); ty != typeof(Component) && ty != typeof(Behaviour) && ty != typeof(MonoBehaviour) && ty != null; ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Stand_in(ty) && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsNotSerialized || !Kept(f.FieldType))) continue;
                    var v = f.GetValue(from);
                    Object mapped;
                    if (v is Object o && map.TryGetValue(o, out mapped)) v = mapped;
                    else if (v is Array a) { var n = (Array)a.Clone(); for (int i = 0; i < n.Length; i++) n.SetValue(n.GetValue(i) is Object e && map.TryGetValue(e, out mapped) ? mapped : Copy(n.GetValue(i), map), i); v = n; }
                    else if (v is System.Collections.IList l && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    { var n = (System.Collections.IList)Activator.CreateInstance(f.FieldType); foreach (var e in l) n.Add(e is Object eo && map.TryGetValue(eo, out mapped) ? mapped : Copy(e, map)); v = n; }
                    f.SetValue(to, v);
                }
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
        }
        /// <summary>A serializable plain element of a list or array (an NGUI callback, a struct of widgets) is the copy's own, its
        /// references into the copied tree pointing into the copy and no delegate cached from the original.</summary>
        static object Copy(object e, Dictionary<Object, Object> map)
        {
            if (e == null || e is Object || e is string || e.GetType().IsPrimitive || e.GetType().IsEnum || !e.GetType().IsSerializable || e.GetType().Assembly == typeof(object).Assembly) return e;
            var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(e, null);
            foreach (var f in e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                else if (f.GetValue(c) is Delegate) f.SetValue(c, null);
            return c;
        }
        static bool Stand_in(Type t) { return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins"; }
        static bool Kept(Type t)
        {
            if (t.IsArray) return Kept(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Kept(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Stand_in(t)
                || (t.IsSerializable && t.Assembly != typeof(object).Assembly && !t.IsGenericType);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) PlayerLoop.Delay(t, () => Destroy(obj));
            else PlayerLoop.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored in this stub, so an asset is destroyed either
        /// way; Unity refuses to destroy an asset with DestroyImmediate unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }
        /// <summary>
        /// This stub does nothing here, so the target stays in the scene's list and unloads as it
        /// would without the call; in Unity the object and its hierarchy are kept when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfField = true;
        internal bool asset;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) { foreach (var c in components) AddComponent(c); }
        GameObject(string name, bool register)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity only accepts a layer from 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf { get { return activeSelfField; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy { get { return !destroyed && activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool parentActive = tr.parent == null || tr.parent.gameObject.activeInHierarchy;
            if (!value && parentActive) Deactivate();
            activeSelfField = value;
            if (value && parentActive) Activate();
        }

        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) if (c is Behaviour b && !c.destroyed) b.OnActivated();
            foreach (Transform ch in tr.children.ToArray()) if (ch.gameObject.activeSelfField) ch.gameObject.Activate();
        }

        internal void Deactivate(bool force = false)
        {
            if (!force && !activeInHierarchy) return;
            foreach (var c in components.ToArray()) if (c is Behaviour b && !c.destroyed) b.OnDeactivated();
            foreach (Transform ch in tr.children.ToArray()) if (ch.gameObject.activeSelfField) ch.gameObject.Deactivate(force);
        }

        /// <summary>
        /// This stub adds only a MeshFilter and a MeshRenderer, with no mesh assigned; Unity's
        /// CreatePrimitive also assigns the primitive's mesh and adds a matching collider, for
        /// example a BoxCollider on a Cube.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { var g = new GameObject(type.ToString()); g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>(); return g; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 }) if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.OnActivated();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in components) if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c; return null; }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return Collect(type, includeInactive, true).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), includeInactive, false).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, includeInactive, false).ToArray(); }
        IEnumerable<Component> Collect(Type type, bool includeInactive, bool first)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) { yield return c; if (first) yield break; }
            foreach (Transform ch in tr.children.ToArray())
                foreach (var c in ch.gameObject.Collect(type, includeInactive, false)) yield return c;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type) { for (var t = tr; t != null; t = t.parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; } return null; }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { var r = new List<T>(); for (var t = tr; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents<T>()); return r.ToArray(); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in components.ToArray()) if (c is MonoBehaviour mb && !c.destroyed) any |= mb.Call(methodName, value, true);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.tr; int i = parts.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true);
            g.activeSelfField = false;
            g.tag = src.tag; g.layer = src.layer; g.isStatic = src.isStatic;
            g.tr.localPosition = src.tr.localPosition; g.tr.localRotation = src.tr.localRotation; g.tr.localScale = src.tr.localScale;
            map[src] = g; map[src.tr] = g.tr;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.components.Add(n); map[c] = n;
            }
            foreach (Transform ch in src.tr.children) CloneTree(ch.gameObject, map).tr.SetParent(g.tr, false);
            g.activeSelfField = src.activeSelfField || src.asset;
            return g;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            DestroyTree();
            tr.SetParent(null, false);
        }
        /// <summary>The object and its children leave the scene's list (an asset's objects are not the scene's).</summary>
        internal void Unlist()
        {
            foreach (Transform ch in tr.children) ch.gameObject.Unlist();
            all.Remove(this);
        }
        void DestroyTree()
        {
            foreach (Transform ch in tr.children.ToArray()) ch.gameObject.DestroyTree();
            foreach (var c in components.ToArray()) if (c is Transform) c.destroyed = true; else c.DestroyNow();
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { go.GetComponents(results); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { go.GetComponentsInChildren(results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { go.GetComponentsInChildren(includeInactive, results); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        internal virtual void DestroyNow()
        {
            if (destroyed) return;
            // Here destroying a Transform destroys its whole GameObject; Unity refuses to destroy
            // a Transform component on its own and logs an error instead.
            if (this is Transform && go != null && !go.destroyed) { go.DestroyNow(); return; }
            if (this is Behaviour b) b.OnDestroyed();
            destroyed = true;
            go?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken, started, enabledCalled;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (go == null || !go.activeInHierarchy || !awoken) return;
                if (value) { enabledCalled = true; PlayerLoop.Register(this); Call("OnEnable"); }
                else if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && go != null && go.activeInHierarchy; } }

        internal void OnActivated()
        {
            if (!awoken) { awoken = true; PlayerLoop.Register(this); Call("Awake"); }
            if (enabledField && !enabledCalled && !destroyed && go.activeInHierarchy) { enabledCalled = true; Call("OnEnable"); }
        }
        internal void OnDeactivated()
        {
            (this as MonoBehaviour)?.StopAllCoroutines();
            if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
        }
        internal void OnDestroyed()
        {
            if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
            (this as MonoBehaviour)?.StopAllCoroutines();
            PlayerLoop.CancelInvokes(this as MonoBehaviour);
            if (awoken) Call("OnDestroy");
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        /// <summary>The most derived method of that name (any access) taking no parameter, or with oneArg also one taking one.</summary>
        internal static MethodInfo Find(Type type, string name, bool oneArg = false)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name, oneArg), out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
                m = ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? (oneArg ? ms.FirstOrDefault(x => x.GetParameters().Length == 1) : null);
            }
            return methods[(type, name, oneArg)] = m;
        }
        internal bool Call(string name, object arg = null, bool oneArg = false)
        {
            var m = Find(GetType(), name, oneArg);
            if (m == null) return false;
            var ps = m.GetParameters();
            object r;
            try { r = m.Invoke(this, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
            catch (TargetInvocationException e) { PlayerLoop.Report(e.InnerException); return true; }
            if (r is IEnumerator en && this is MonoBehaviour mb && mb.isActiveAndEnabled) mb.StartCoroutine(en);
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (go == null || !go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            PlayerLoop.Register(this);
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step(PlayerLoop.Phase.Now);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Find(GetType(), methodName, true);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var en = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = StartCoroutine(en);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvokes(this); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// Only the first Awake found, walking from the type toward ScriptableObject, is invoked,
        /// and OnEnable is never called; Unity calls Awake and then OnEnable on a newly created
        /// ScriptableObject.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { var s = (ScriptableObject)Activator.CreateInstance(type, true); for (var t = type; t != typeof(ScriptableObject); t = t.BaseType) { var m = t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null); if (m != null) { m.Invoke(s, null); break; } } return s; }
    }
}

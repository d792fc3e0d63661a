// Stand-in for the Unity engine: the player loop (messages, one fixed step a frame with its trigger messages, coroutines, Invoke, destroys), Time and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>Host entry: RunFrame() runs one frame of the game.</summary>
    public static class PlayerLoop
    {
        internal enum Phase { Now, Update, FixedUpdate, EndOfFrame }
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<float, Action>> delayed = new List<KeyValuePair<float, Action>>();
        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }

        public static bool QuitRequested { get; set; }
        public static event Action<Exception> ExceptionThrown;

        internal static void Register(Behaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }
        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        internal static void Delay(float t, Action a) { delayed.Add(new KeyValuePair<float, Action>(Time.time + t, a)); }

        internal static void AddInvoke(MonoBehaviour mb, string m, float t, float rate) { invokes.Add(new InvokeEntry { owner = mb, method = m, at = Time.time + t, rate = rate }); }
        internal static void CancelInvokes(MonoBehaviour mb, string m = null) { if (mb != null) invokes.RemoveAll(i => ReferenceEquals(i.owner, mb) && (m == null || i.method == m)); }
        internal static bool IsInvoking(MonoBehaviour mb, string m) { return invokes.Exists(i => ReferenceEquals(i.owner, mb) && (m == null || i.method == m)); }

        static void Each(Action<Behaviour> a)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.enabledField || b.go == null || !b.go.activeInHierarchy) continue;
                try { a(b); } catch (Exception e) { Report(e); }
            }
        }
        internal static void Report(Exception e) { Debug.LogException(e); ExceptionThrown?.Invoke(e); }

        /// <summary>Runs one frame: advances Time, Start, one fixed step (FixedUpdate, the trigger messages), Update, coroutines, Invoke, LateUpdate, end of frame, destroys.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            behaviours.RemoveAll(b => b.destroyed);
            Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
            // Unity runs FixedUpdate and the physics step as many times a frame as fixedDeltaTime
            // fits into the elapsed time, zero or several, but here it runs exactly once per frame
            // whatever the frame length.
            Each(b => b.Call("FixedUpdate"));
            try { Physics.Step(); } catch (Exception e) { Report(e); }
            Coroutines(Phase.FixedUpdate);
            Each(b => { if (b.started) b.Call("Update"); });
            Coroutines(Phase.Update);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time || !invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.rate >= 0f) inv.at += Math.Max(inv.rate, 0.0001f); else invokes.Remove(inv);
                if (inv.owner.gameObject != null && inv.owner.gameObject.activeInHierarchy) try { inv.owner.Call(inv.method); } catch (Exception e) { Report(e); }
            }
            foreach (var d in delayed.ToArray()) if (d.Key <= Time.time) { delayed.Remove(d); try { d.Value(); } catch (Exception e) { Report(e); } }
            Each(b => { if (b.started) b.Call("LateUpdate"); });
            Coroutines(Phase.EndOfFrame);
            FlushDestroys();
        }

        /// <summary>What a prefab's serialized references hold: each public or [SerializeField] field that is still
        /// empty gets the component of that type on an object above, else a child object for a component or GameObject
        /// type, a blank asset for an engine asset type (texture, material...; no text, which is data), a new instance for a [Serializable]
        /// class, filled the same way a few levels down; a list or array is empty.</summary>
        public static void FillReferences(Component owner) { Fill(owner, owner.transform, 3); }
        /// <summary>The same for a serializable object that a component holds (an element of its list), objects made under parent.</summary>
        public static void FillReferences(object target, Transform parent) { Fill(target, parent, 3); }

        static void Fill(object target, Transform parent, int depth)
        {
            if (depth == 0) return;
            for (var ty = target.GetType(); ty != typeof(MonoBehaviour) && ty != typeof(object) && ty != null; ty = ty.BaseType)
                foreach (var f in ty.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var t = f.FieldType;
                    var value = f.GetValue(target);
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || t.IsAbstract || (value != null && !(value is Object o && o.destroyed))) continue;
                    Component above = null;
                    for (var p = typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) ? parent.parent : null; p != null && above == null; p = p.parent) above = p.GetComponent(t);
                    if (above != null) { f.SetValue(target, above); continue; }
                    if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                    {
                        var child = new GameObject(f.Name);
                        child.transform.SetParent(parent, false);
                        value = t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : child.AddComponent(t);
                    }
                    else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                        value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t);
                    else if ((typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(TextAsset)) || (t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly))
                        value = t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null : Activator.CreateInstance(t, true);
                    else continue;
                    if (value == null) continue;
                    f.SetValue(target, value);
                    Fill(value is GameObject ? ((GameObject)value).transform : value, value is Component c ? c.transform : parent, depth - 1);
                }
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour and writes the preferences, as Unity does before the player exits.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.awoken) b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Runs the destroys that Object.Destroy queued (RunFrame does it at the end of each frame).</summary>
        public static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0]; destroyQueue.RemoveAt(0);
                try { Object.DestroyImmediate(o); } catch (Exception e) { Report(e); }
            }
        }

        static void Coroutines(Phase phase)
        {
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour mb && !mb.destroyed)
                    foreach (var c in mb.coroutines.ToArray()) c.Step(phase);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float waitUntil;
        int frame;
        public bool done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        bool Ready(PlayerLoop.Phase phase)
        {
            switch (waitFor)
            {
                case null: return phase == PlayerLoop.Phase.Update;
                case WaitForSeconds w: return phase == PlayerLoop.Phase.Update && Time.time >= waitUntil;
                case WaitForSecondsRealtime w: return phase == PlayerLoop.Phase.Update && Time.realtimeSinceStartup >= waitUntil;
                case WaitForEndOfFrame w: return phase == PlayerLoop.Phase.EndOfFrame;
                case WaitForFixedUpdate w: return phase == PlayerLoop.Phase.FixedUpdate;
                case Coroutine c: return phase == PlayerLoop.Phase.Update && c.done;
                case AsyncOperation a: return phase == PlayerLoop.Phase.Update && a.isDone;
                default: return phase == PlayerLoop.Phase.Update;
            }
        }

        internal void Step(PlayerLoop.Phase phase)
        {
            if (done || (phase != PlayerLoop.Phase.Now && (!Ready(phase) || (phase != PlayerLoop.Phase.EndOfFrame && frame >= Time.frameCount)))) return;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { PlayerLoop.Report(e); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); if (stack.Count == 0) { Stop(); return; } continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                else if (y is WaitForSecondsRealtime wr) waitUntil = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { if (until < 0f) until = Time.realtimeSinceStartup + waitTime; if (Time.realtimeSinceStartup < until) return true; until = -1f; return false; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return !p(); } } }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return p(); } } }

    public static class Time
    {
        /// <summary>
        /// The stopwatch starts when Time is first touched, so realtimeSinceStartup counts from
        /// that moment, whereas Unity counts from application start.
        /// </summary>
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastReal;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// The loop never reads fixedDeltaTime, unlike Unity, where it sets how often the fixed
        /// step runs; changing it here alters no timing.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = captureFramerate > 0 ? 1f / captureFramerate : (float)Math.Min(now - lastReal, maximumDeltaTime);
            lastReal = now;
            if (frameCount == 0 && captureFramerate <= 0) dt = 0f;
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
    }
}

// Stand-in for the Unity engine: physics, particles and navigation. Colliders are axis-aligned boxes (their world bounds):
// once per fixed step a trigger and each collider overlapping it get OnTriggerEnter/Stay/Exit, and the ray queries answer
// against the bounds; nothing moves by physics (Rigidbody is state). Particles are state; NavMesh finds the straight path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        /// <summary>Built-in layers by their numbers; a project layer gets the next free number (8 up) on its first look-up.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            if (names.Count >= 32) return -1;
            // Unity's NameToLayer returns -1 for a name that is not a layer, but this stub adds
            // the unknown name as a new layer and returns its number, so a typo quietly becomes a
            // working layer here.
            names.Add(layerName); return names.Count - 1;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        /// <summary>The nearest active, enabled collider on a layer of the mask whose bounds the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (var c in Live())
            {
                RaycastHit h;
                // The hit test uses each collider's axis-aligned world bounds rather than its real
                // shape, so a ray can hit the empty corners around a capsule, where Unity would
                // report a miss.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            }
            return any;
        }

        static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

        static IEnumerable<Collider> Live()
        {
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider col && !c.destroyed && col.enabled) yield return col;
        }

        /// <summary>One fixed step: each trigger and each other collider whose bounds overlap it send OnTriggerEnter (newly
        /// overlapping), OnTriggerStay (still overlapping) or OnTriggerExit (apart again) to the scripts of both objects, each with the
        /// other collider; a pair whose collider was disabled, deactivated or destroyed is dropped without a message.</summary>
        internal static void Step()
        {
            var live = Live().ToList();
            var now = new List<KeyValuePair<Collider, Collider>>();
            // Unity sends trigger messages only when at least one of the two objects has a
            // Rigidbody, but this stub pairs every trigger with every overlapping collider whether
            // or not either has one.
            foreach (var t in live.Where(c => c.isTrigger))
                foreach (var c in live)
                    if (c.gameObject != t.gameObject && !(c.isTrigger && now.Contains(new KeyValuePair<Collider, Collider>(c, t))) && t.bounds.Intersects(c.bounds))
                        now.Add(new KeyValuePair<Collider, Collider>(t, c));
            var before = touching;
            touching = now;
            foreach (var p in before)
                if (!now.Contains(p) && live.Contains(p.Key) && live.Contains(p.Value)) Send(p, "OnTriggerExit");
            foreach (var p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        static void Send(KeyValuePair<Collider, Collider> p, string message)
        {
            foreach (var side in new[] { p, new KeyValuePair<Collider, Collider>(p.Value, p.Key) })
                if (!side.Key.destroyed && !side.Value.destroyed)
                    foreach (var b in side.Key.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (!b.destroyed) b.Call(message, side.Value, true);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>The ray against the world bounds (slab test): the entry point, its distance and the face's normal; a ray starting inside meets it at once.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Bounds b = bounds;
            float near = 0f, far = maxDistance;
            Vector3 normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > near) { near = t1; normal = Vector3.zero; normal[i] = d > 0 ? -1f : 1f; }
                far = Math.Min(far, t2);
                if (near > far) return false;
            }
            hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, normal = normal, collider = this };
            return true;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds { get { return CapsuleBounds(this, center, radius, height, direction); } }
        internal static Bounds CapsuleBounds(Collider c, Vector3 center, float radius, float height, int direction)
        {
            var size = Vector3.one * radius * 2f;
            size[direction] = Math.Max(height, radius * 2f);
            return new Bounds(c.transform.TransformPoint(center), Vector3.Scale(size, c.transform.lossyScale));
        }
    }
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        public Vector3 velocity { get; private set; }
        public override Bounds bounds { get { return CapsuleCollider.CapsuleBounds(this, center, radius, height, 1); } }
        /// <summary>
        /// Unity's CharacterController.Move slides against colliders and reports what it touched,
        /// but this stub moves the transform by the full motion and always returns None.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero; return CollisionFlags.None; }
    }
    public class Rigidbody : Component
    {
        /// <summary>
        /// Unity applies velocity, drag and gravity to a Rigidbody each fixed step, but here these
        /// values are only stored and nothing moves the body.
        /// </summary>
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void Sleep() { }
    }
    public class Collision { public Collider collider { get; set; } public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } } public Transform transform { get { return collider != null ? collider.transform : null; } } }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
        public float startLifetime { get; set; } = 5f;
        public float startDelay { get; set; }
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In Unity, Play starts emitting particles after startDelay, and the withChildren
        /// overloads also affect child systems; here these methods only set isPlaying, withChildren
        /// is ignored and Clear does nothing.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
    public class NavMeshPath
    {
        internal Vector3[] points = new Vector3[0];
        public Vector3[] corners { get { return points; } }
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { points = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
    }
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }
    /// <summary>No baked mesh: the ground is open, so a path is the straight line and nothing blocks a ray.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        { path.points = new[] { sourcePosition, targetPosition }; path.status = NavMeshPathStatus.PathComplete; return true; }
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        { hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition), mask = areaMask }; return false; }
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        { hit = new NavMeshHit { position = sourcePosition, mask = areaMask, hit = true }; return true; }
    }
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        public float speed { get; set; } = 3.5f;
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Unity's agent then walks toward the destination at speed each frame, but this stub only
        /// stores the target, so the agent never moves.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}

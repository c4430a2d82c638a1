// Stand-in for the Unity engine: ray casts against collider bounds, and trigger enter/exit by bounds overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Headless physics kept in static state: casts test each live collider's bounds on the mask's
    /// layers, and each step moves rigidbodies and compares the set of trigger pairs overlapping
    /// now with the set kept from the previous step.
    /// </summary>
    public static class Physics
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = -5;
        public const int IgnoreRaycastLayer = 4;
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        static bool live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        // Nearest hit of the ray against the bounds (grown by radius) of the colliders on the mask's layers;
        // as in Unity, a collider the cast starts inside is not hit.
        static bool cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            if (direction.sqrMagnitude == 0f) return false;
            Ray ray = new Ray(origin, direction);
            Vector3 grow = new Vector3(2f * radius, 2f * radius, 2f * radius);
            foreach (Collider c in EngineHost.sceneComponents<Collider>())
            {
                if (!live(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                b = new Bounds(b.center, b.size + grow);
                float d;
                if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > distance || d >= best) continue;
                best = d;
                hit.collider = c;
                hit.distance = d;
                hit.point = ray.GetPoint(d);
                hit.normal = faceNormal(b, hit.point);
            }
            return hit.collider != null;
        }

        // The normal of the box face the point lies on.
        static Vector3 faceNormal(Bounds b, Vector3 p)
        {
            Vector3 q = p - b.center, e = b.extents;
            float dx = Mathf.Abs(Mathf.Abs(q.x) - e.x), dy = Mathf.Abs(Mathf.Abs(q.y) - e.y), dz = Mathf.Abs(Mathf.Abs(q.z) - e.z);
            if (dx <= dy && dx <= dz) return new Vector3(Mathf.Sign(q.x), 0f, 0f);
            if (dy <= dz) return new Vector3(0f, Mathf.Sign(q.y), 0f);
            return new Vector3(0f, 0f, Mathf.Sign(q.z));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return cast(origin, 0f, direction, out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return cast(origin, 0f, direction, out hit, distance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return cast(ray.origin, 0f, ray.direction, out hitInfo, distance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return cast(origin, radius, direction, out hitInfo, distance, layerMask);
        }

        /// <summary>
        /// Empty body in this stub, so ignored layer pairs still hit and trigger, unlike Unity,
        /// which stops collisions between those layers.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }

        // Called by EngineHost.step after FixedUpdate: rigidbodies that are not kinematic move by their velocity
        // (under gravity where they use it), then OnTriggerEnter/Exit for trigger pairs that began/stopped overlapping.
        internal static void engineStep()
        {
            foreach (Rigidbody r in EngineHost.sceneComponents<Rigidbody>())
            {
                if (r.isKinematic || !r.gameObject.activeInHierarchy) continue;
                // Gravity is fixed here at -9.81 on y, where Unity uses the settable
                // Physics.gravity.
                if (r.useGravity) r.velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;
                r.position += r.velocity * Time.deltaTime;
            }
            List<Collider> all = new List<Collider>();
            foreach (Collider c in EngineHost.sceneComponents<Collider>())
                if (live(c)) all.Add(c);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Pairs count here without any Rigidbody, whereas Unity sends trigger messages
                    // only when at least one of the two objects has a Rigidbody.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!overlapping.Remove((a, b)) && !overlapping.Remove((b, a))) entered.Add((a, b));
                }
            HashSet<(Collider, Collider)> exited = overlapping;
            overlapping = now;
            foreach ((Collider a, Collider b) in entered)
            {
                EngineHost.send(a.gameObject, "OnTriggerEnter", b);
                EngineHost.send(b.gameObject, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in exited)
            {
                if (a != null && b != null)
                {
                    EngineHost.send(a.gameObject, "OnTriggerExit", b);
                    EngineHost.send(b.gameObject, "OnTriggerExit", a);
                }
            }
        }
    }
}

// Stand-in for the Unity engine: Physics, Rigidbody, RigidbodyConstraints, Collider, BoxCollider, CapsuleCollider and
// Collision. AddForce changes the velocity as a force (ForceMode.Force) over one fixed step would; bounds are the world
// box of the collider's shape. After each FixedUpdate a plain step runs: a non-kinematic body falls with gravity, moves
// by its velocity and stands on the top of a solid collider it comes down on (OnCollisionEnter/Exit); colliders whose
// boxes start/stop overlapping, one a trigger and one moved by a body, send OnTriggerEnter/Exit to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<Rigidbody> grounded = new HashSet<Rigidbody>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { grounded.Clear(); touching.Clear(); }

        internal static void Step(IEnumerable<GameObject> live)
        {
            float dt = Time.fixedDeltaTime;
            grounded.RemoveWhere(r => !r);
            var cols = live.SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).Select(c => (c, rb: c.GetComponentInParent<Rigidbody>())).ToList();
            // A body is stepped only if an enabled collider reaches it, so one without a collider
            // never moves, unlike Unity; FreezePositionY also stops its x and z motion, where
            // Unity freezes y alone.
            foreach (var rb in cols.Select(x => x.rb).Where(r => r != null && !r.isKinematic && (r.constraints & RigidbodyConstraints.FreezePositionY) == 0).Distinct().ToList())
            {
                if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
                Transform t = rb.transform;
                t.position = t.position + rb.velocity * dt;
                bool onGround = false;
                foreach (var (own, _) in cols.Where(x => x.rb == rb && !x.c.isTrigger))
                    foreach (var (g, _) in cols.Where(x => !x.c.isTrigger && x.rb != rb))
                    {
                        Bounds a = own.bounds, b = g.bounds;
                        float top = b.max.y;
                        // Only landing on a collider's top is resolved; side contacts are not
                        // pushed apart, so bodies pass through walls, unlike Unity.
                        if (!a.Intersects(b) || a.center.y - rb.velocity.y * dt < top) continue;   // only what it stands or comes down on
                        t.position = t.position + new Vector3(0f, top - a.min.y, 0f);
                        if (rb.velocity.y < 0f) rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
                        onGround = true;
                    }
                if (onGround == grounded.Contains(rb)) continue;
                if (onGround) grounded.Add(rb); else grounded.Remove(rb);
                // Only the moving body's object is told, and the Collision is empty; Unity also
                // sends the message to the other object, with contact data.
                Send(rb.gameObject, onGround ? "OnCollisionEnter" : "OnCollisionExit", new Collision());
            }
            var boxes = cols.Select(x => x.c.bounds).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = 0; j < cols.Count; j++)
                {
                    var (a, ra) = cols[i];
                    var (b, rbb) = cols[j];
                    if (ra == null || rbb != null && j <= i || ra == rbb || !a.isTrigger && !b.isTrigger || !boxes[i].Intersects(boxes[j])) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p))) { Send(a.gameObject, "OnTriggerEnter", b); Send(b.gameObject, "OnTriggerEnter", a); }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item2.enabled && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
            { Send(a.gameObject, "OnTriggerExit", b); Send(b.gameObject, "OnTriggerExit", a); }
            touching = now;
        }

        /// <summary>
        /// Disabled MonoBehaviours are skipped, whereas Unity sends collision and trigger messages
        /// to them too.
        /// </summary>
        static void Send(GameObject g, string message, object arg) { if (g.activeInHierarchy) foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray()) if (mb.enabled) EngineHost.Call(mb, message, arg); }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force * (Time.fixedDeltaTime / mass); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        protected virtual Vector3 LocalCenter => Vector3.zero;
        protected virtual Vector3 LocalSize => Vector3.zero;

        // 世界坐标下包住碰撞体的轴对齐盒子
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent) { Vector3 l = t.localScale; s = new Vector3(s.x * l.x, s.y * l.y, s.z * l.z); }
                Vector3 c = LocalCenter, z = LocalSize;
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(z.x * s.x, 0f, 0f), ay = r * new Vector3(0f, z.y * s.y, 0f), az = r * new Vector3(0f, 0f, z.z * s.z);
                Vector3 size = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.position + r * new Vector3(c.x * s.x, c.y * s.y, c.z * s.z), size);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize => size;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize
        {
            get
            {
                float d = radius * 2f, h = Mathf.Max(height, d);
                return direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
            }
        }
    }

    public class Collision
    {
    }
}

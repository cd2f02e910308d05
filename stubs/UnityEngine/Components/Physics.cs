// Stand-in for the Unity engine: Physics, Rigidbody, RigidbodyConstraints, Collider, BoxCollider, CapsuleCollider and
// Collision. No simulation runs: each keeps what the game sets and gives it back; AddForce changes the velocity as a
// force (ForceMode.Force) over one fixed step would; bounds are the world box of the collider's shape.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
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

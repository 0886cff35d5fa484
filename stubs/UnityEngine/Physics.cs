// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Colliders keep their shape and give world bounds; Physics.Raycast tests the bounds of the enabled colliders
// of the scene. Bodies and joints keep what they are given; nothing is simulated.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        PhysicMaterial m_material;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }

        public PhysicMaterial material
        {
            get
            {
                if (m_material == null)
                    m_material = sharedMaterial == null ? new PhysicMaterial() : Instantiate(sharedMaterial);
                return m_material;
            }
            set { m_material = value; sharedMaterial = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // the shape in the object's local space
        internal virtual Bounds LocalBounds { get { return new Bounds(); } }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; ++i)
                    b.Encapsulate(m.MultiplyPoint3x4(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * (radius * 2f)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Bounds LocalBounds
        {
            get
            {
                Vector3 size = Vector3.one * (radius * 2f);
                size[direction] = Mathf.Max(height, radius * 2f);
                return new Bounds(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds LocalBounds { get { return sharedMesh == null ? new Bounds() : sharedMesh.bounds; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Rigidbody : Component
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public class ConstantForce : Behaviour
    {
    }

    public class HingeJoint : Component
    {
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // the nearest enabled collider of an active object on the layers of the mask whose world bounds the ray
        // enters (a ray that starts inside a collider does not hit it, as in Unity)
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude == 0f)
                return false;
            Ray ray = new Ray(origin, direction);
            float best = maxDistance;
            bool found = false;
            foreach (GameObject go in GameObject.s_all)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    float d;
                    Bounds b = c.bounds;
                    if (!c.enabled || b.Contains(origin) || !b.IntersectRay(ray, out d) || d > best)
                        continue;
                    Vector3 p = ray.GetPoint(d);
                    best = d;
                    found = true;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = p, normal = FaceNormal(b, p) };
                }
            }
            return found;
        }

        static Vector3 FaceNormal(Bounds b, Vector3 p)
        {
            Vector3 local = p - b.center;
            Vector3 e = b.extents;
            Vector3 n = Vector3.zero;
            float best = -1f;
            for (int i = 0; i < 3; ++i)
            {
                float f = e[i] > 0f ? Mathf.Abs(local[i]) / e[i] : 0f;
                if (f > best)
                {
                    best = f;
                    n = Vector3.zero;
                    n[i] = local[i] < 0f ? -1f : 1f;
                }
            }
            return n;
        }
    }
}

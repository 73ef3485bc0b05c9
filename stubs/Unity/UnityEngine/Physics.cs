// Stand-in for Unity's physics, navigation and camera (UnityEngine): axis-aligned boxes, rays, triggers, a walking agent and a simple perspective.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Bounds bounds { get { return box(Vector3.zero, Vector3.one); } }
        internal bool body { get { return GetComponent<Rigidbody>() != null || this is CharacterController; } }
        internal Bounds box(Vector3 center, Vector3 size)
        {
            Vector3 s = transform.lossyScale, d = Vector3.Scale(s, size);
            return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds bounds { get { return box(center, size); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2, radius = 0.5f;
        internal override Bounds bounds { get { return box(center, new Vector3(radius * 2, height, radius * 2)); } }
        /// <summary>
        /// The only response to colliders is lifting onto solid ones whose top was at or below the
        /// feet before the move. Unlike Unity, walls neither block nor slide the controller, its
        /// shape is a box rather than a capsule, and no CollisionFlags are returned.
        /// </summary>
        public void Move(Vector3 motion)
        {
            float feet = bounds.min.y;
            transform.position += motion;
            foreach (Collider c in Physics.colliders().Where(c => !c.isTrigger && c.transform.root != transform.root))
            {
                Bounds b = bounds, o = c.bounds;
                if (b.min.x < o.max.x && b.max.x > o.min.x && b.min.z < o.max.z && b.max.z > o.min.z && b.min.y < o.max.y && feet >= o.max.y - 0.01f)
                    transform.position += new Vector3(0, o.max.y - b.min.y, 0);
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
    }

    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        bool stopped;
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }
        /// <summary>
        /// The agent walks straight toward the destination at its current height, ignoring the
        /// navmesh and obstacles; Unity plans a path.
        /// </summary>
        void Update()
        {
            if (destination == null || stopped) return;
            Vector3 ground = new Vector3(destination.Value.x, transform.position.y, destination.Value.z);
            transform.position = Vector3.MoveTowards(transform.position, ground, speed * Time.deltaTime);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> colliders()
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
        }

        internal static bool overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;
        }

        static float at(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        /// <summary>
        /// This tests axis-aligned bounds that ignore rotation. The default mask -1 includes every
        /// layer, whereas Unity's default leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            Vector3 d = direction.normalized;
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in colliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                Bounds b = c.bounds;
                float near = float.MinValue, far = float.MaxValue;
                Vector3 normal = Vector3.zero;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = at(origin, i), v = at(d, i), lo = at(b.min, i), hi = at(b.max, i);
                    if (Mathf.Abs(v) < 1e-8f)
                    {
                        if (o < lo || o > hi) far = float.MinValue;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    if (Mathf.Min(t1, t2) > near)
                    {
                        near = Mathf.Min(t1, t2);
                        normal = new Vector3(i == 0 ? -Mathf.Sign(v) : 0, i == 1 ? -Mathf.Sign(v) : 0, i == 2 ? -Mathf.Sign(v) : 0);
                    }
                }
                if (near <= far && near >= 0 && near <= maxDistance && near < hit.distance)
                    hit = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = c };
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Distances are multiples of a sampling step of max(radius/2, 0.25), not the exact sweep
        /// distance Unity reports.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in colliders())
            {
                Bounds b = c.bounds;
                for (float t = 0; t <= maxDistance; t += Mathf.Max(radius / 2, 0.25f))
                {
                    Vector3 p = origin + direction.normalized * t;
                    Vector3 q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
                    if (Vector3.Distance(p, q) > radius) continue;
                    hits.Add(new RaycastHit { point = q, normal = (p - q).normalized, distance = t, collider = c });
                    break;
                }
            }
            return hits.ToArray();
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Direction is ignored: only colliders whose position lies within radius of the origin are
        /// returned, whereas Unity sweeps the circle along the direction.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && ((Vector2)c.transform.position - origin).magnitude <= radius)
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get { return Engine.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        float scale { get { return (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f); } }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(transform.position, transform.rotation * new Vector3((p.x - Screen.width / 2f) * scale, (p.y - Screen.height / 2f) * scale, 1));
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(Screen.width / 2f + l.x / l.z / scale, Screen.height / 2f + l.y / l.z / scale, l.z);
        }
    }
}

// Stand-in for the Unity engine, written for this project: plain 2D physics (forces, overlap
// callbacks, raycasts), the 3D raycast onto the map quad, and the perspective camera.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No gravity, no drag: a force changes the velocity over the fixed step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        [System.NonSerialized]
        public Vector2 velocity;
        private Vector2 force;

        public void AddForce(Vector2 added)
        {
            force += added;
        }

        internal void Step(float seconds)
        {
            velocity += force * (seconds / mass);
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * seconds);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal Vector2 center
        {
            get { return transform.position; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// The radius times the object's larger scale.
        /// </summary>
        internal float worldRadius
        {
            get { return radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y)); }
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal Vector2 WorldPoint(int i)
        {
            return center + (Vector2)Vector3.Scale(transform.lossyScale, points[i]);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest circle or edge on the mask's layers; a collider the ray starts inside is
        /// passed over.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float nearest = distance;
            direction = direction.normalized;
            foreach (Collider2D collider in Host.SceneComponents<Collider2D>())
            {
                if (((1 << collider.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                float t = collider is CircleCollider2D circle ? CastCircle(origin, direction, circle) : CastEdge(origin, direction, (EdgeCollider2D)collider);
                if (t >= 0 && t <= nearest)
                {
                    nearest = t;
                    best.collider = collider;
                }
            }
            return best;
        }

        private static float CastCircle(Vector2 origin, Vector2 direction, CircleCollider2D circle)
        {
            Vector2 toCenter = circle.center - origin;
            float r = circle.worldRadius;
            float along = Dot(toCenter, direction);
            float squeeze = along * along - (Dot(toCenter, toCenter) - r * r);
            // Unity, with its default query settings, reports a ray that starts inside a collider
            // as a hit at the origin; here such a circle gives no hit.
            if (toCenter.magnitude <= r || squeeze < 0)
            {
                return -1;
            }
            return along - Mathf.Sqrt(squeeze);
        }

        private static float CastEdge(Vector2 origin, Vector2 direction, EdgeCollider2D edge)
        {
            float nearest = -1;
            for (int i = 0; i + 1 < edge.points.Length; i++)
            {
                Vector2 start = edge.WorldPoint(i);
                Vector2 along = edge.WorldPoint(i + 1) - start;
                float denominator = Cross(direction, along);
                if (Mathf.Abs(denominator) < 1e-6f)
                {
                    continue;
                }
                float t = Cross(start - origin, along) / denominator;
                float s = Cross(start - origin, direction) / denominator;
                if (t >= 0 && s >= 0 && s <= 1 && (nearest < 0 || t < nearest))
                {
                    nearest = t;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Moves the bodies, then sends OnCollisionEnter2D for a new overlap and
        /// OnCollisionStay2D for a lasting one, to both objects.
        /// </summary>
        internal static void Step(float seconds)
        {
            foreach (Rigidbody2D body in Host.SceneComponents<Rigidbody2D>())
            {
                body.Step(seconds);
            }
            List<Collider2D> colliders = Host.SceneComponents<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (a.gameObject == b.gameObject || !moving || !Overlap(a, b))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Host.SendTo(a.gameObject, message, new Collision2D { gameObject = b.gameObject });
                    Host.SendTo(b.gameObject, message, new Collision2D { gameObject = a.gameObject });
                }
            }
            // Unity also sends OnCollisionExit2D when an overlap ends and pushes overlapping
            // bodies apart; this stub does neither, so a pair that separates just drops out of
            // contacts, and bodies pass through each other.
            contacts = touching;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is EdgeCollider2D)
            {
                (a, b) = (b, a);
            }
            if (!(a is CircleCollider2D circle))
            {
                return false;
            }
            if (b is CircleCollider2D other)
            {
                return (circle.center - other.center).magnitude < circle.worldRadius + other.worldRadius;
            }
            EdgeCollider2D edge = (EdgeCollider2D)b;
            for (int i = 0; i + 1 < edge.points.Length; i++)
            {
                Vector2 start = edge.WorldPoint(i);
                Vector2 along = edge.WorldPoint(i + 1) - start;
                float s = Mathf.Clamp01(Dot(circle.center - start, along) / Mathf.Max(Dot(along, along), 1e-6f));
                if ((start + along * s - circle.center).magnitude < circle.worldRadius)
                {
                    return true;
                }
            }
            return false;
        }

        private static float Dot(Vector2 a, Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }
        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }
    }

    /// <summary>
    /// The collider of a quad: a rectangle the size of its scale, facing along z.
    /// </summary>
    public class MeshCollider : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            // Unlike Unity, every quad is tested whatever its layer, and a quad is hit from behind
            // as well as from the front.
            foreach (MeshCollider quad in Host.SceneComponents<MeshCollider>())
            {
                Vector3 center = quad.transform.position;
                Vector3 half = quad.transform.lossyScale / 2;
                float t = (center.z - ray.origin.z) / ray.direction.z;
                Vector3 point = ray.origin + ray.direction * t;
                if (t >= 0 && t <= nearest && Mathf.Abs(point.x - center.x) <= Mathf.Abs(half.x) && Mathf.Abs(point.y - center.y) <= Mathf.Abs(half.y))
                {
                    nearest = t;
                    hitInfo = new RaycastHit { point = point, transform = quad.transform };
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// A perspective camera looking along +z, unturned.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        /// <summary>
        /// The camera on the object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            // Unity takes the first enabled camera with this tag; here the camera's enabled flag
            // is not checked.
            get { return Host.SceneComponents<Camera>().Find(c => c.gameObject.tag == "MainCamera"); }
        }

        // Half the view's width and height at one unit in front of the camera.
        private Vector2 halfView
        {
            get
            {
                float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                return new Vector2(halfHeight * Screen.width / Screen.height, halfHeight);
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            Vector2 half = halfView;
            // Unity starts this ray on the near clip plane; here it starts at the camera's
            // position, and nearClipPlane is not used.
            return new Ray(transform.position, new Vector3((viewport.x * 2 - 1) * half.x, (viewport.y * 2 - 1) * half.y, 1));
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            Vector2 half = halfView;
            return new Vector3((offset.x / (offset.z * half.x) + 1) / 2, (offset.y / (offset.z * half.y) + 1) / 2, offset.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}

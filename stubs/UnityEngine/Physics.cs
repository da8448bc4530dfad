// A plain stand-in for the Unity engine: vectors, bounds, box colliders, rigidbodies, rays and an
// orthographic camera looking down z.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0.0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        /// <summary>
        /// There are no components here, so every rotation passed in is dropped.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }
        public Vector3 center => (min + max) / 2;

        public void Encapsulate(Vector3 point)
        {
            min = Vector3.Min(min, point);
            max = Vector3.Max(max, point);
        }

        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider under a ray cast down z.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray's direction is ignored and every hit lies along +z. Only collider is set,
            // and unlike Unity there is no point or distance.
            hit = new RaycastHit
            {
                collider = UnityEngine.Object.FindObjectsOfType<Collider>()
                    .Where(c => c.enabled && c.bounds.min.x <= ray.origin.x && ray.origin.x <= c.bounds.max.x
                        && c.bounds.min.y <= ray.origin.y && ray.origin.y <= c.bounds.max.y && c.bounds.max.z >= ray.origin.z)
                    .OrderBy(c => c.bounds.min.z).FirstOrDefault()
            };
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5.0f;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        Vector3 Half => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 0);

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / Screen.width * 2 - 1) * Half.x, (p.y / Screen.height * 2 - 1) * Half.y, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3((d.x / Half.x + 1) / 2 * Screen.width, (d.y / Half.y + 1) / 2 * Screen.height, d.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }
}

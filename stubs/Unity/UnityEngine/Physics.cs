// Stand-in for Unity's engine API: Collider, BoxCollider and Physics.Raycast against the box colliders of the scene.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // Distance along the ray to this collider, or -1 when it misses.
        internal virtual float Hit(Ray ray, float maxDistance) { return -1f; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Hit(Ray ray, float maxDistance)
        {
            var t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin) - center;
            Vector3 far = t.InverseTransformPoint(ray.origin + ray.direction) - center;
            Vector3 d = far - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Mathf.Abs(size[i]) / 2f;
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < -half || o[i] > half) return -1f; continue; }
                float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
                if (a > b) { var x = a; a = b; b = x; }
                tmin = Mathf.Max(tmin, a);
                tmax = Mathf.Min(tmax, b);
                if (tmin > tmax) return -1f;
            }
            if (tmax < 0f) return -1f;
            // A ray starting inside the box hits it at distance 0, while Unity's raycasts do not
            // detect a collider the ray starts inside.
            float dist = Mathf.Max(tmin, 0f);
            return dist <= maxDistance ? dist : -1f;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
            {
                // No layer is skipped here, so colliders on the Ignore Raycast layer are hit,
                // unlike Unity's default raycast.
                if (!c.enabled) continue;
                float d = c.Hit(ray, maxDistance);
                if (d >= 0f && d < best) { best = d; hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) }; }
            }
            return hitInfo.collider != null;
        }
    }
}

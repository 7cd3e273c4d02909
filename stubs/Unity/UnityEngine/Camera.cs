// Stand-in for Unity's engine API (UnityEngine.Camera): its settings are kept, the screen/world mapping is computed
// for Unity's default camera (perspective, 60 degrees vertical field of view), nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        const float FieldOfView = 60f, NearClipPlane = 0.3f;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }

        public void Render() { }

        // Half the view's height at a distance, in world units.
        static float HalfHeight(float distance) { return Mathf.Max(distance, 0.0001f) * Mathf.Tan(FieldOfView * Mathf.Deg2Rad / 2f); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = transform.InverseTransformPoint(position);
            float h = pixelHeight, scale = h / 2f / HalfHeight(local.z);
            return new Vector3(pixelWidth / 2f + local.x * scale, h / 2f + local.y * scale, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = pixelHeight, scale = h == 0f ? 0f : HalfHeight(position.z) / (h / 2f);
            return transform.TransformPoint(new Vector3((position.x - pixelWidth / 2f) * scale, (position.y - h / 2f) * scale, position.z));
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
            return new Ray(origin, (origin - transform.position).normalized);
        }
    }
}

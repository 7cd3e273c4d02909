// Stand-in for Unity's engine API (UnityEngine.Camera): its settings are kept, the screen/world mapping is computed,
// nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }

        public void Render() { }

        // Orthographic mapping: the camera's view spans 2*orthographicSize vertically around its position.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = transform.InverseTransformPoint(position);
            float h = pixelHeight, w = pixelWidth;
            float half = orthographic ? orthographicSize : Mathf.Max(local.z, 0.0001f) * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float scale = half == 0f ? 0f : h / 2f / half;
            return new Vector3(w / 2f + local.x * scale, h / 2f + local.y * scale, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = pixelHeight, w = pixelWidth;
            float half = orthographic ? orthographicSize : Mathf.Max(position.z, 0.0001f) * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float scale = h == 0f ? 0f : half / (h / 2f);
            return transform.TransformPoint(new Vector3((position.x - w / 2f) * scale, (position.y - h / 2f) * scale, position.z));
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var dir = orthographic ? transform.forward : (origin - transform.position).normalized;
            return new Ray(origin, dir);
        }
    }
}

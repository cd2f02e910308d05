// Stand-in for the Unity engine: Camera, Light and RenderSettings. Nothing is drawn; a camera keeps its settings and
// projects points between the world and the screen (Screen.width x height, the camera's viewport rect) for real,
// perspective or orthographic, looking down its own +z axis (its scale is ignored, as in Unity).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float[] layerCullDistances = new float[32];

        // 第一台启用且标为 MainCamera 的摄像机，没有就用第一台启用的摄像机
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public float aspect { get { Rect p = PixelRect; return p.height > 0f ? p.width / p.height : 1f; } }

        // 视口上 (x, y) 在距离 z 处对应的半宽半高
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 e = HalfExtent(l.z);
            Rect p = PixelRect;
            float nx = e.x != 0f ? l.x / e.x : 0f, ny = e.y != 0f ? l.y / e.y : 0f;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = PixelRect;
            float nx = p.width != 0f ? (position.x - p.x) / p.width * 2f - 1f : 0f, ny = p.height != 0f ? (position.y - p.y) / p.height * 2f - 1f : 0f;
            Vector2 e = HalfExtent(position.z);
            return transform.position + transform.rotation * new Vector3(nx * e.x, ny * e.y, position.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }
}

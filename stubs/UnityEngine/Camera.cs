// Stand-in for Unity's Camera: holds its settings and maps between world, screen and viewport by a plain perspective (or orthographic) projection over the whole Screen; renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? fixedAspect;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public float aspect
        {
            get { return fixedAspect ?? (float)Screen.width / Screen.height; }
            set { fixedAspect = value; }
        }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Only set while a camera renders, which the stand-in never does.
        public static Camera current { get { return null; } }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        Vector2 HalfExtent(float depth)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
            return new Vector2(h * aspect, h);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector2 half = HalfExtent(p.z);
            Vector3 local = new Vector3((p.x * 2f - 1f) * half.x, (p.y * 2f - 1f) * half.y, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfExtent(local.z);
            float vx = half.x == 0f ? 0.5f : (local.x / half.x + 1f) * 0.5f;
            float vy = half.y == 0f ? 0.5f : (local.y / half.y + 1f) * 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, local.z);
        }
    }
}

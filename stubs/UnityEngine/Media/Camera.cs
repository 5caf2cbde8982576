// Stand-in for UnityEngine.Camera and Light: they hold their settings and render nothing.
// The camera's projection is computed from its transform, field of view / orthographic size and
// the screen size, so points map to and from the viewport and screen as in the engine.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The enabled camera tagged "MainCamera", found in the live scene.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
        public int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }

        float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        // Half of the view's height at a distance ahead of the camera.
        float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = HalfHeightAt(local.z);
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2f * halfH * aspect) + 0.5f, local.y / (2f * halfH) + 0.5f, local.z);
        }

        // z of the viewport point is the distance ahead of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeightAt(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfH * aspect, (position.y - 0.5f) * 2f * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = new Vector3(position.x / pixelWidth, position.y / pixelHeight, nearClipPlane);
            Vector3 origin = ViewportToWorldPoint(viewport);
            Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
            return new Ray(origin, direction);
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }
}

// Stand-in for UnityEngine.Camera: a perspective or orthographic model over the camera's transform and the Screen size;
// nothing is rendered.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float? aspectOverride;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }

        public float aspect
        {
            get => aspectOverride ?? (float)Screen.width / Screen.height;
            // A set aspect stays until it is set again; Unity's Camera.ResetAspect, which returns
            // to the screen ratio, has no counterpart here.
            set => aspectOverride = value;
        }

        /// <summary>The first enabled, active camera tagged "MainCamera".</summary>
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));

        public static Camera[] allCameras =>
            FindObjectsOfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).OrderBy(c => c.depth).ToArray();

        private float TanHalfFov => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        /// <summary>Camera-space point (x right, y up, z forward) for a viewport point and distance.</summary>
        private Vector3 ViewportToLocal(Vector3 v)
        {
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            return orthographic
                ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, v.z)
                : new Vector3(nx * TanHalfFov * aspect * v.z, ny * TanHalfFov * v.z, v.z);
        }

        private Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * local;

        public Vector3 ViewportToWorldPoint(Vector3 position) => ToWorld(ViewportToLocal(position));

        /// <summary>
        /// Divides by the whole screen size; Unity divides by the camera's own pixel rect, so the
        /// two agree only for a full-screen camera.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.rotation * Vector3.forward : near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }
}

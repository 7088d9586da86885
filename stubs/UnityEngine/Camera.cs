// Stand-in for the Unity engine: Camera, a component whose projections are plain linear maps over the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_OrthographicSize = 1f;
        [SerializeField] private int m_CullingMask = -1;

        /// <summary>
        /// Stored only: the projections below never read it, unlike Unity, where a perspective
        /// camera projects through its field of view.
        /// </summary>
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        // Half the visible height in world units; the width follows the screen's aspect.
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        // Enabled cameras on active objects, in scene order.
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject root in Engine.Roots())
                {
                    foreach (Camera cam in root.GetComponentsInChildren<Camera>())
                    {
                        if (cam.enabled)
                        {
                            list.Add(cam);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        private float HalfWidth
        {
            get { return m_OrthographicSize * Screen.width / Screen.height; }
        }

        // Viewport (0..1 across the screen), z = distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Always an orthographic map that ignores the camera's rotation, unlike Unity, which
            // applies the camera's projection and full transform.
            Vector3 c = transform.position;
            return new Vector3(0.5f + (position.x - c.x) / (2f * HalfWidth), 0.5f + (position.y - c.y) / (2f * m_OrthographicSize), position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2f * HalfWidth, c.y + (position.y - 0.5f) * 2f * m_OrthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}

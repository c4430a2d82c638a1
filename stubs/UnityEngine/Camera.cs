// Stand-in for the Unity engine: a camera that only projects points (full-screen viewport).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;

        /// <summary>
        /// This stub computes the aspect from the screen size and it cannot be set, unlike Unity,
        /// where it can be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        // The first enabled camera tagged MainCamera on an active object, else the first enabled one.
        public static Camera main
        {
            // When no enabled camera is tagged MainCamera, this stub falls back to the first
            // enabled camera, unlike Unity, whose Camera.main is then null.
            get
            {
                Camera[] all = allCameras;
                foreach (Camera c in all)
                    if (c.gameObject.tag == "MainCamera") return c;
                return all.Length > 0 ? all[0] : null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in EngineHost.sceneComponents<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
                return list.ToArray();
            }
        }

        // Half extents of the view at distance 1 (perspective) or absolute (orthographic).
        void halfSize(out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hw = hh * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hw, hh;
            halfSize(out hw, out hh);
            float d = orthographic ? 1f : l.z;
            return new Vector3(0.5f + l.x / (2f * hw * d), 0.5f + l.y / (2f * hh * d), l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hw, hh;
            halfSize(out hw, out hh);
            float d = orthographic ? 1f : position.z;
            Vector3 l = new Vector3((position.x - 0.5f) * 2f * hw * d, (position.y - 0.5f) * 2f * hh * d, position.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>
        /// The viewport here is always the full screen, because this stub has no rect. In Unity, a
        /// camera's viewport rect would also scale and offset these points.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 f = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(o, f - o);
        }
    }
}

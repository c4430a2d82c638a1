// Stand-in for the Unity engine: a screen-space image placed by viewport position plus pixelInset.
namespace UnityEngine
{
    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
        }

        /// <summary>
        /// Ignores the camera here; Unity tests against that camera.
        /// </summary>
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
    }
}

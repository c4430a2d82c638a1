// Stand-in for the Unity engine: sphere collider; world bounds are the sphere's box.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Renderer.absScale(transform.localScale);
                float d = 2f * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
                return new Bounds(transform.position + center, new Vector3(d, d, d));
            }
        }
    }
}

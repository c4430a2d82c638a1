// Stand-in for the Unity engine: box collider; world bounds ignore rotation.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, Renderer.absScale(Vector3.Scale(size, transform.localScale))); }
        }
    }
}

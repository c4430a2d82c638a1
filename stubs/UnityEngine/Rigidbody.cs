// Stand-in for the Unity engine: a rigidbody that the physics step moves by its velocity; no collision response.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.deltaTime; }
    }
}

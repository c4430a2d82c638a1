// Stand-in for the Unity engine: a renderer draws nothing; it keeps materials and bounds.
namespace UnityEngine
{
    public class Renderer : Component, IEngineCloneable
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        bool instanced;
        Bounds? hostBounds;

        // The first access makes a per-renderer copy (S14).
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); sharedMaterial.name += " (Instance)"; }
                instanced = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }

        // World bounds: a unit box at the position scaled by localScale, unless the host set them.
        public Bounds bounds
        {
            get { return hostBounds ?? new Bounds(transform.position, absScale(transform.localScale)); }
            set { hostBounds = value; }
        }

        internal static Vector3 absScale(Vector3 s)
        {
            return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }

        void IEngineCloneable.engineCloned() { instanced = false; }
    }
}

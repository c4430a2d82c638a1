// Stand-in for the Unity engine: a font with its material.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Material material = new Material();
    }
}

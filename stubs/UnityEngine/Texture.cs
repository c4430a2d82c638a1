// Stand-in for the Unity engine: a blank texture asset.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}

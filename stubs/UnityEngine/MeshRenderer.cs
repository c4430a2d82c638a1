// Stand-in for the Unity engine: the common renderer type.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}

// Stand-in for the Unity engine: a screen-space text label.
namespace UnityEngine
{
    public sealed class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
        public Font font = new Font();
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

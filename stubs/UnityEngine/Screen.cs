// Stand-in for the Unity engine: screen size and dpi, set through EngineHost.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return EngineHost.screenWidth; } }
        public static int height { get { return EngineHost.screenHeight; } }
        public static float dpi { get { return EngineHost.dpi; } }
    }
}

// Stand-in for the Unity engine: platform and level loading (levels are built by registered scene builders).
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return EngineHost.platform; } }
        public static bool isPlaying { get { return true; } }
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// This stub builds the level at once, inside this call; Unity loads it later.
        /// </summary>
        public static void LoadLevel(int index)
        {
            System.Action builder;
            if (EngineHost.scenes.TryGetValue(index, out builder)) Lifecycle.destroyScene();
            loadedLevel = index;
            if (builder != null) builder();
        }

        public static void Quit() { EngineHost.quitRequested = true; }
    }
}

// Stand-in for the Unity engine: host-side API (stand-in only) that owns the frame loop, scenes, input and assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal interface IEngineTick { void engineTick(float scaledDeltaTime); }
    internal interface IEngineCloneable { void engineCloned(); }

    public static class EngineHost
    {
        internal class PendingInvoke { public MonoBehaviour target; public string method; public double due; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Component> deferred = new List<Component>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static bool building, loadingAsset;

        public static List<string> log = new List<string>();
        public static bool echoLog;
        public static bool quitRequested;
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static int screenWidth = 800, screenHeight = 480;
        public static float dpi = 160f;

        static string _resources, _prefs;
        public static string resourcesFolder
        {
            get { return _resources ?? (_resources = findResources(Directory.GetCurrentDirectory()) ?? findResources(AppContext.BaseDirectory)); }
            set { _resources = value; Resources.cache.Clear(); }
        }
        public static string playerPrefsFile
        {
            get { return _prefs ?? (_prefs = Path.Combine(Path.GetTempPath(), "unity-standin-playerprefs.txt")); }
            set { _prefs = value; PlayerPrefs.drop(); }
        }

        static string findResources(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return null;
        }

        public static void reset()
        {
            GameObject[] all = scene.ToArray();
            building = false;
            try { Lifecycle.destroyScene(); }
            finally
            {
                foreach (GameObject go in all) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
                scene.Clear(); deferred.Clear(); toDestroy.Clear(); invokes.Clear(); log.Clear();
                Input.reset();
                Time.reset();
                Random.InitState(0);
                platform = RuntimePlatform.WindowsPlayer;
                screenWidth = 800; screenHeight = 480; dpi = 160f;
                Application.loadedLevel = 0;
                quitRequested = false;
            }
        }

        /// <summary>
        /// FixedUpdate and the physics step run exactly once per step whenever timeScale is above
        /// zero, whatever dt is, unlike Unity, which runs them zero or more times per frame to keep
        /// a fixed timestep.
        /// </summary>
        public static void step(float dt = 1f / 30f)
        {
            Time.advance(dt);
            List<MonoBehaviour> all = sceneComponents<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in all) if (ready(b, false)) { b.started = true; Lifecycle.call(b, "Start"); }
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour b in all) if (ready(b, true)) Lifecycle.call(b, "FixedUpdate");
                Physics.engineStep();
            }
            foreach (MonoBehaviour b in all) if (ready(b, true)) Lifecycle.call(b, "Update");
            foreach (MonoBehaviour b in all) if (ready(b, true)) Lifecycle.call(b, "LateUpdate");
            foreach (IEngineTick t in sceneComponents<IEngineTick>().ToList())
                if (((Component)t).go.activeInHierarchy && !((Component)t).destroyed) t.engineTick(Time.deltaTime);
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Lifecycle.call(i.target, i.method);
            }
            while (toDestroy.Count > 0) { Object o = toDestroy[0]; toDestroy.RemoveAt(0); Lifecycle.destroyNow(o); }
            Input.endFrame();
        }

        static bool ready(MonoBehaviour b, bool started)
        {
            return !b.destroyed && b.awoken && b.started == started && b._enabled && b.go.activeInHierarchy;
        }

        public static void run(int frames, float dt = 1f / 30f) { for (int i = 0; i < frames; i++) step(dt); }

        public static void beginScene() { building = true; }
        public static void endScene()
        {
            building = false;
            Component[] list = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in list) if (c is MonoBehaviour) Lifecycle.refresh((MonoBehaviour)c);
        }

        public static void registerScene(int index, Action builder) { scenes[index] = builder; }

        public static void makeAsset(GameObject go)
        {
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            foreach (Transform t in Lifecycle.tree(go.transform)) { t.gameObject.asset = true; scene.Remove(t.gameObject); }
        }

        public static void setMousePosition(Vector3 position) { Input.mousePosition = position; }
        public static void setMouseButton(int button, bool down) { Input.setMouseButton(button, down); }
        public static void setKey(KeyCode key, bool down) { Input.setKey(key, down); }
        public static void setAxis(string axisName, float value) { Input.axes[axisName] = value; }
        public static void setTouches(params Touch[] touches) { Input.touchList = (Touch[])touches.Clone(); }
        public static void setAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void seed(int seed) { Random.InitState(seed); }
        public static void reloadPlayerPrefs() { PlayerPrefs.drop(); }

        public static void sendMessageToAll(string method, object arg)
        {
            foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.activeInHierarchy) send(go, method, arg);
        }

        internal static void send(GameObject go, string method, object arg)
        {
            // Disabled behaviours are skipped in this stub, unlike Unity, where SendMessage also
            // reaches behaviours that are disabled on an active object.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c)._enabled && !c.destroyed) Lifecycle.call(c, method, arg);
        }

        internal static IEnumerable<T> sceneComponents<T>()
        {
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is T && !c.destroyed) yield return (T)(object)c;
        }

        internal static bool isAsset(GameObject go) { return go.asset; }
    }
}

// Stand-in for the Unity engine: Resources.Load reads prefab text files (Resources/<path>.txt, see PrefabLoader).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object o;
            if (cache.TryGetValue(path, out o)) return o;
            string file = EngineHost.resourcesFolder == null ? null : Path.Combine(EngineHost.resourcesFolder, path + ".txt");
            if (file == null || !File.Exists(file)) return null;
            return cache[path] = PrefabLoader.load(file, Path.GetFileName(path));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>
        /// Does nothing here; Unity unloads the assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}

// Stand-in for the Unity engine: layer masks and layer names (built-ins plus ProjectSettings/TagManager.txt).
using System;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        static string[] names;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        static string[] layers()
        {
            if (names != null) return names;
            string[] n = new string[32];
            n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
            // Extra layer names come from the first ProjectSettings/TagManager.txt found walking
            // up from the working or base directory, one "index name" per line, read once and
            // cached.
            string file = find(Directory.GetCurrentDirectory()) ?? find(AppContext.BaseDirectory);
            if (file != null)
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Trim().Split(new[] { ' ' }, 2);
                    int i;
                    if (p.Length == 2 && int.TryParse(p[0], out i) && i >= 0 && i < 32) n[i] = p[1].Trim();
                }
            return names = n;
        }

        static string find(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string f = Path.Combine(d.FullName, "ProjectSettings", "TagManager.txt");
                if (File.Exists(f)) return f;
            }
            return null;
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers(), layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? layers()[layer] ?? "" : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string s in layerNames)
            {
                int i = NameToLayer(s);
                if (i >= 0) m |= 1 << i;
            }
            return m;
        }
    }
}

// Stand-in for the Unity engine: PlayerPrefs kept in a text file (EngineHost.playerPrefsFile), one "key<TAB>type<TAB>value" line each.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads the prefs file once into a dictionary that keeps int, float or string values, and
    /// rewrites the whole file after every set or delete, whereas Unity writes prefs to disk only
    /// on Save or on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static Dictionary<string, object> prefs
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(EngineHost.playerPrefsFile))
                    foreach (string line in File.ReadAllLines(EngineHost.playerPrefsFile))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string v = unescape(p[2]);
                        data[unescape(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return data;
            }
        }

        internal static void drop() { data = null; }

        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { prefs[key] = value; Save(); }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
        public static void DeleteAll() { prefs.Clear(); Save(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in prefs)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(escape(v)).Append('\n');
            }
            File.WriteAllText(EngineHost.playerPrefsFile, sb.ToString());
        }

        static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

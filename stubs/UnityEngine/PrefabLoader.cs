// Stand-in for the Unity engine: builds an asset GameObject from a prefab text file (format in the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Builds an asset from a prefab text file with EngineHost.loadingAsset set to true and
    /// restored afterwards. Blank and # lines are skipped. The first object line is the root and
    /// gets rootName. Each later "path: tokens" line makes a Texture or a child GameObject under
    /// the object named by the path's prefix. Tokens add components by type name or set pos, inset,
    /// active, text, layer, clips or a public field or property. The new object is then stored into
    /// the owner's component field, or array or list slot, named by the path's last segment. An
    /// "alias = path" line reuses an object already made. Errors are rethrown tagged with file and
    /// line, and type lookups are cached.
    /// </summary>
    internal static class PrefabLoader
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Object load(string file, string rootName)
        {
            bool was = EngineHost.loadingAsset;
            EngineHost.loadingAsset = true;
            try
            {
                Dictionary<string, Object> objects = new Dictionary<string, Object>();
                GameObject root = null;
                int lineNo = 0;
                foreach (string raw in File.ReadAllLines(file))
                {
                    lineNo++;
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    try
                    {
                        int colon = line.IndexOf(':'), eq = line.IndexOf('=');
                        if (colon < 0 || (eq >= 0 && eq < colon))
                        {
                            string alias = line.Substring(0, eq).Trim();
                            assign(root, objects, alias, objects[alias] = objects[line.Substring(eq + 1).Trim()]);
                            continue;
                        }
                        string path = line.Substring(0, colon).Trim();
                        string[] tokens = line.Substring(colon + 1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        string last = path.Substring(path.LastIndexOf('.') + 1);
                        Object made;
                        if (tokens.Length == 1 && tokens[0] == "Texture") made = new Texture { name = last };
                        else
                        {
                            GameObject go = new GameObject(root == null ? rootName : last);
                            if (root != null) go.transform.SetParent(owner(root, objects, path).transform, false);
                            build(go, tokens);
                            made = go;
                        }
                        if (root == null) root = (GameObject)made;
                        else { assign(root, objects, path, made); objects[path] = made; }
                    }
                    catch (Exception e) when (!(e is PrefabException))
                    {
                        throw new PrefabException(file + ":" + lineNo + ": " + e.Message, e);
                    }
                }
                return root;
            }
            finally { EngineHost.loadingAsset = was; }
        }

        class PrefabException : Exception { public PrefabException(string m, Exception e) : base(m, e) { } }

        static GameObject owner(GameObject root, Dictionary<string, Object> objects, string path)
        {
            int dot = path.LastIndexOf('.');
            return dot < 0 ? root : (GameObject)objects[path.Substring(0, dot)];
        }

        static void build(GameObject go, string[] tokens)
        {
            foreach (string tok in tokens)
            {
                int eq = tok.IndexOf('=');
                if (eq < 0) { go.AddComponent(type(tok)); continue; }
                string key = tok.Substring(0, eq), value = tok.Substring(eq + 1);
                float[] n = key == "pos" || key == "inset" ? Array.ConvertAll(value.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture)) : null;
                if (key == "pos") go.transform.localPosition = new Vector3(n[0], n[1], n[2]);
                else if (key == "inset") (go.GetComponent<GUITexture>() ?? go.AddComponent<GUITexture>()).pixelInset = new Rect(n[0], n[1], n[2], n[3]);
                else if (key == "active") go.SetActive(bool.Parse(value));
                else if (key == "text") (go.GetComponent<GUIText>() ?? go.AddComponent<GUIText>()).text = value.Replace('_', ' ');
                else if (key == "layer") go.layer = LayerMask.NameToLayer(value);
                else if (key == "clips")
                {
                    Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
                    string[] clips = value.Split(',');
                    foreach (string c in clips) { string[] p = c.Split(':'); anim.engineAddClip(p[0], float.Parse(p[1], CultureInfo.InvariantCulture)); }
                    anim.clip = anim[clips[0].Split(':')[0]].clip;
                }
                else setMember(go, key, value);
            }
        }

        static void setMember(GameObject go, string key, string value)
        {
            foreach (Component c in go.components)
            {
                FieldInfo f = c.GetType().GetField(key);
                PropertyInfo p = f == null ? c.GetType().GetProperty(key) : null;
                if (f == null && (p == null || !p.CanWrite)) continue;
                Type t = f != null ? f.FieldType : p.PropertyType;
                object v = t.IsEnum ? Enum.Parse(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                return;
            }
            throw new Exception("no member " + key);
        }

        // Assigns obj to the field (or array element) named by the last segment of path.
        static void assign(GameObject root, Dictionary<string, Object> objects, string path, Object obj)
        {
            string seg = path.Substring(path.LastIndexOf('.') + 1);
            int br = seg.IndexOf('[');
            string field = br < 0 ? seg : seg.Substring(0, br);
            int index = br < 0 ? -1 : int.Parse(seg.Substring(br + 1, seg.IndexOf(']') - br - 1));
            foreach (Component c in owner(root, objects, path).components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                    if (f == null) continue;
                    Type ft = f.FieldType;
                    if (index < 0) { f.SetValue(c, convert(obj, ft)); return; }
                    if (ft.IsArray)
                    {
                        Array a = (Array)f.GetValue(c), n = Array.CreateInstance(ft.GetElementType(), Math.Max(index + 1, a == null ? 0 : a.Length));
                        if (a != null) Array.Copy(a, n, a.Length);
                        n.SetValue(convert(obj, ft.GetElementType()), index);
                        f.SetValue(c, n);
                        return;
                    }
                    IList l = (IList)(f.GetValue(c) ?? Activator.CreateInstance(ft));
                    Type et = ft.GetGenericArguments()[0];
                    while (l.Count <= index) l.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                    l[index] = convert(obj, et);
                    f.SetValue(c, l);
                    return;
                }
            throw new Exception("no field " + field);
        }

        static object convert(Object obj, Type t)
        {
            GameObject go = obj as GameObject;
            if (go == null || t.IsInstanceOfType(go)) return obj;
            object c = go.GetComponent(t);
            if (c == null) throw new Exception(go.name + " has no " + t.Name);
            return c;
        }

        static Type type(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            t = typeof(Object).Assembly.GetType("UnityEngine." + name);
            if (t == null)
            {
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) if ((t = a.GetType(name)) != null) break;
            }
            if (t == null) throw new Exception("unknown type " + name);
            return types[name] = t;
        }
    }
}

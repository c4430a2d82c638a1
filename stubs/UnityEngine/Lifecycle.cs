// Stand-in for the Unity engine: message dispatch, activation, Instantiate (deep copy) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The most-derived declaration of a message (any accessibility, at most one parameter), cached per type.
        internal static MethodInfo find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(All))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        internal static void call(Component target, string name, object arg = null)
        {
            MethodInfo m = find(target.GetType(), name);
            // A message returning IEnumerator, such as a coroutine Start, is only invoked here, so
            // its iterator is dropped and its body never runs, unlike Unity, which starts it as a
            // coroutine.
            if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
        }

        internal static void attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (EngineHost.building && !go.asset) EngineHost.deferred.Add(c);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activity.
        internal static void refresh(MonoBehaviour b)
        {
            if (EngineHost.building || b.destroyed || b.go == null || b.go.asset) return;
            if (!b.awoken && b.go.activeInHierarchy) { b.awoken = true; call(b, "Awake"); }
            bool on = b.awoken && !b.destroyed && b._enabled && b.go.activeInHierarchy;
            if (on == b.enableSent) return;
            b.enableSent = on;
            call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void refreshTree(GameObject root)
        {
            if (EngineHost.building || root.asset) return;
            foreach (Transform t in tree(root.transform))
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour) refresh((MonoBehaviour)c);
        }

        internal static List<Transform> tree(Transform root)
        {
            List<Transform> r = new List<Transform> { root };
            for (int i = 0; i < r.Count; i++) r.AddRange(r[i].children);
            return r;
        }

        internal static void destroyNow(Object o)
        {
            if (o.destroyed || o.destroying) return;
            o.destroying = true;
            GameObject go = o as GameObject;
            if (go != null)
            {
                List<Transform> all = tree(go.transform);
                foreach (Transform t in all) t.gameObject.destroying = true;
                foreach (Transform t in all) foreach (Component c in t.gameObject.components.ToArray()) farewell(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Transform t in all)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    EngineHost.scene.Remove(t.gameObject);
                }
            }
            else if (o is Component && !(o is Transform))
            {
                Component c = (Component)o;
                farewell(c);
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Transform)) o.destroyed = true;
            o.destroying = false;
        }

        static void farewell(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.go.asset) return;
            if (b.enableSent) { b.enableSent = false; call(b, "OnDisable"); }
            if (b.awoken) call(b, "OnDestroy");
            b.CancelInvoke();
        }

        internal static void destroyScene()
        {
            foreach (GameObject go in EngineHost.scene.ToArray())
                if (!go.destroyed && go.transform.parent == null) destroyNow(go);
        }

        // Instantiate: deep copy of the hierarchy, references inside it remapped to the clones (S14).
        internal static Object instantiate(Object original)
        {
            Component comp = original as Component;
            GameObject src = comp != null ? comp.go : original as GameObject;
            if (src == null)
            {
                Object o = (Object)original.cloneShallow();
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = EngineHost.loadingAsset;
            EngineHost.loadingAsset = false;
            GameObject clone;
            try { clone = cloneObject(src, null, map); }
            finally { EngineHost.loadingAsset = wasLoading; }
            clone.name = src.name + "(Clone)";
            clone.transform.lp = src.transform.position;
            clone.transform.lr = src.transform.rotation;
            foreach (KeyValuePair<Object, Object> kv in map) if (kv.Key is Component) copyFields((Component)kv.Key, (Component)kv.Value, map);
            foreach (Object o in map.Values) if (o is IEngineCloneable) ((IEngineCloneable)o).engineCloned();
            refreshTree(clone);
            return comp != null ? map[comp] : clone;
        }

        static GameObject cloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeFlag = src.activeFlag;
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) attach(go, n);
                map[c] = n;
            }
            Transform t = go.transform, st = src.transform;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            if (parent != null) { t._parent = parent; parent.children.Add(t); }
            foreach (Transform child in st.children) cloneObject(child.gameObject, t, map);
            return go;
        }

        static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && serialized(f.FieldType)))
                        f.SetValue(dst, copyValue(f.GetValue(src), map));
        }

        static bool serialized(Type t)
        {
            // Nested arrays and lists such as int[][] or List<List<int>> pass this check and get
            // copied, unlike Unity, which does not serialize jagged arrays or lists of lists.
            if (t.IsArray) return serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serialized(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t)) return false;
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly || t.IsSerializable;
        }

        static object copyValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            Object mapped;
            if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(copyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IDictionary)
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in (IDictionary)v) d[copyValue(e.Key, map)] = copyValue(e.Value, map);
                return d;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) l.Add(copyValue(e, map));
                return l;
            }
            // Any other reference object, including a [Serializable] class instance, is shared
            // between original and clone here, unlike Unity, which serializes such fields by value
            // so the clone gets its own copy.
            return v;
        }
    }
}

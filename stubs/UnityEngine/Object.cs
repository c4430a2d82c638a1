// Stand-in for the Unity engine: base of every engine object; destroyed objects compare equal to null.
namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects: a component reads and writes its GameObject's name, Destroy queues
    /// the object once in EngineHost.toDestroy, and == treats a destroyed object as null.
    /// </summary>
    public class Object
    {
        string _name = "";
        internal bool destroyed, destroying;

        public string name
        {
            get { Component c = this as Component; return c != null ? ((Object)c.gameObject)._name : _name; }
            set { Component c = this as Component; if (c != null) ((Object)c.gameObject)._name = value; else _name = value; }
        }

        public static Object Instantiate(Object original) { return Lifecycle.instantiate(original); }
        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null) && !obj.destroyed && !EngineHost.toDestroy.Contains(obj)) EngineHost.toDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) Lifecycle.destroyNow(obj); }

        static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
        internal object cloneShallow() { return MemberwiseClone(); }
    }
}

// Stand-in for the Unity engine: a scene object holding a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, activeFlag = true;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            Lifecycle.attach(this, _transform);
            asset = EngineHost.loadingAsset;
            if (!asset) EngineHost.scene.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { Transform p = _transform.parent; return activeFlag && (p == null || p.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Lifecycle.refreshTree(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in Lifecycle.tree(_transform)) t.gameObject.activeFlag = state;
            Lifecycle.refreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Lifecycle.attach(this, c);
            // While a scene is being built, Awake and OnEnable wait for endScene, unlike Unity,
            // which calls Awake inside AddComponent on an active object.
            if (c is MonoBehaviour) Lifecycle.refresh((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in components) if (c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> r = new List<T>();
            foreach (Transform t in Lifecycle.tree(_transform))
                if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents<T>());
            return r.ToArray();
        }

        /// <summary>
        /// A message that no component declares is silently ignored here, unlike Unity, whose
        /// default SendMessage logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null) { EngineHost.send(this, methodName, value); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }
}

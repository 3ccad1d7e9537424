// Stand-in for the Unity engine (UnityEngine.GameObject): name, tag, layer, active state, components,
// Find by name/path with the stand-in rule for scene content (unknown names give blank objects).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroy;
        internal bool standIn;          // blank scene/prefab stand-in: GetComponent<T> adds T, unknown children are made
        internal bool isPrefabAsset;    // Resources.Load placeholder: not in the scene
        Transform tf;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            standIn = EngineHost.building;
            tf = new Transform();
            tf.AttachTo(this);
            this.components.Add(tf);
            EngineHost.Register(this);
            if (components != null) foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            isPrefabAsset = asset;
            standIn = true;
            this.name = name;
            tf = new Transform();
            tf.AttachTo(this);
            this.components.Add(tf);
            if (!asset) EngineHost.Register(this);
        }

        public override string name
        {
            get { return base.name; }
            set
            {
                base.name = value;
                EngineHost.knownNames.Add(base.name);
                if (tf != null && tf.parent != null) tf.parent.KnowChild(base.name);
            }
        }
        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag in this stub; Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isPrefabAsset || !activeSelfFlag) return false;
                return tf.parent == null || tf.parent.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            EngineHost.ChangeActive(this, () => activeSelfFlag = value);
        }
        public void SetActiveRecursively(bool state)
        {
            EngineHost.ChangeActive(this, () => SetFlagDeep(this, state));
        }
        static void SetFlagDeep(GameObject go, bool state)
        {
            go.activeSelfFlag = state;
            foreach (Transform c in go.transform.children.ToArray()) SetFlagDeep(c.gameObject, state);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType, standIn); }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (standIn && !destroyed) return EngineHost.AddStandInComponent(this, type);
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            Type t = EngineHost.FindType(type);
            return t == null ? null : GetComponent(t);
        }
        internal Component FindOwn(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class { return Array.ConvertAll(GetComponents(typeof(T)), c => c as T); }
        public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
        public Component GetComponentInChildren(Type type)
        {
            Component[] found = GetComponentsInChildren(type, false);
            if (found.Length > 0) return found[0];
            if (standIn && !destroyed) return EngineHost.AddStandInComponent(this, type);
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : class
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), false), c => c as T);
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, includeInactive, list, true);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool inactive, List<Component> list, bool first)
        {
            if (!inactive && !first && !go.activeSelfFlag) return;
            if (!inactive && first && !go.activeInHierarchy && !go.isPrefabAsset) return;
            foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
            foreach (Transform ch in go.transform.children) Collect(ch.gameObject, type, inactive, list, false);
        }
        // Unity 4 shortcuts
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = tf; t != null; t = t.parent) any |= EngineHost.Send(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = Broadcast(this, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static bool Broadcast(GameObject go, string m, object p)
        {
            if (!go.activeInHierarchy) return false;
            bool any = EngineHost.Send(go, m, p);
            foreach (Transform c in go.transform.children.ToArray()) any |= Broadcast(c.gameObject, m, p);
            return any;
        }

        // ---- lookups ----
        public static GameObject Find(string name) { return EngineHost.FindByName(name); }
        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub; Unity throws.
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineHost.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

// Stand-in for the Unity engine: GameObject (components, activity, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelfValue = true, inScene, live;
        readonly Transform trans;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            inScene = !EngineHost.buildingAsset;
            EngineHost.SyncRoot(this);
            EngineHost.Refresh(this);
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool _) { this.name = name; trans = new Transform(); Attach(trans); }
        internal void Attach(Component c) { c.go = this; comps.Add(c); }

        public Transform transform => trans;
        public GameObject gameObject => this;
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (trans.parentT == null || trans.parentT.gameObject.activeInHierarchy);
        internal bool InScene => trans.parentT == null ? inScene : trans.parentT.gameObject.InScene;
        public void SetActive(bool value) { if (activeSelfValue == value) return; activeSelfValue = value; EngineHost.Refresh(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(EngineHost.FindType(className));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (live && c is MonoBehaviour mb) EngineHost.Activate(mb);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            trans.SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.comps.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = trans; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (var mb in comps.OfType<MonoBehaviour>().ToArray()) got |= EngineHost.Call(mb, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) EngineHost.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            string rest = string.Join("/", parts.Skip(1));
            foreach (var g in EngineHost.LiveObjects())
                if (g.name == parts[0] && (!name.StartsWith("/") || g.trans.parentT == null))
                {
                    var t = parts.Length == 1 ? g.trans : g.trans.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag simply matches nothing here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}

// Stand-in for UnityEngine.GameObject: name, tag, active state (with Awake/OnEnable/OnDisable),
// components by class, base class or interface, and GameObject.Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class GameObject : Object {
        internal List<Component> comps = new List<Component>();
        internal bool act = true, prefab;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        // Passing typeof(RectTransform) gives the object a RectTransform, as in Unity.
        public GameObject(string name = "New Game Object", params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            comps.Add(transform);
            Host.objects.Add(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => act;
        public bool activeInHierarchy => act && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // Prefabs are assets: not in the scene, never woken or updated.
        internal bool asset => transform.parent == null ? prefab : transform.parent.gameObject.asset;
        internal bool live => Host.loaded && !dead && !asset && activeInHierarchy;

        /// <summary>
        /// Called on a destroyed object this still sets the flag and syncs the tree, unlike Unity,
        /// which throws a MissingReferenceException.
        /// </summary>
        public void SetActive(bool value) {
            if (act == value) return;
            act = value;
            Host.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) {
            Component c = Attach(type);
            if (c is MonoBehaviour b) b.Sync(live);
            return c;
        }
        internal Component Attach(Type type) {
            var c = (Component)New(type);
            c.gameObject = this;
            comps.Add(c);
            return c;
        }

        /// <summary>
        /// A type argument that is neither a Component nor an interface just gives null here,
        /// unlike Unity, which throws an ArgumentException for it.
        /// </summary>
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var l = new List<T>();
            foreach (GameObject g in Tree()) if (includeInactive || g.activeInHierarchy) l.AddRange(g.comps.OfType<T>());
            return l.ToArray();
        }
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        // Active scene objects only, as in Unity.
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => g.name == name && !g.asset && g.activeInHierarchy);

        // This object and all below it, depth first.
        internal List<GameObject> Tree() {
            var l = new List<GameObject> { this };
            foreach (Transform k in transform.kids) l.AddRange(k.gameObject.Tree());
            return l;
        }
    }
}

// Stand-in for UnityEngine.Object, Component, Behaviour and ScriptableObject: names, Unity's rule that a
// destroyed object equals null, Instantiate (a copy of the serialized fields, references into the
// copied hierarchy pointed at the copy) and Destroy. Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public class Object {
        string n = "";
        internal bool dead;
        public virtual string name { get => n; set => n = value; }

        static bool Null(Object o) => (object)o == null || o.dead;
        public static implicit operator bool(Object o) => !Null(o);
        public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : !Null(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        // At the end of the frame, or t seconds (scaled) later.
        public static void Destroy(Object obj, float t = 0) { if (obj) Host.pending.Add((obj, Time.t + t)); }
        /// <summary>
        /// A Transform passed here is left in place with no message, unlike Unity, which logs an
        /// error that a Transform can't be destroyed.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Host.Kill(obj);

        // The clone is placed (at the given world position, or as the original) before its Awake.
        static Object Clone(Object o, Transform parent, Vector3? position, Quaternion rotation) {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (o is ScriptableObject s) {
                var c = (ScriptableObject)New(s.GetType());
                Fields(s, c, map);
                c.name = s.name + "(Clone)";
                Host.Send(c, "Awake");
                Host.Send(c, "OnEnable");
                return c;
            }
            GameObject src = o as GameObject ?? ((Component)o).gameObject;
            var pairs = new List<(Component, Component)>();
            GameObject g = Copy(src, parent, map, pairs);
            g.name = src.name + "(Clone)";
            if (position != null) { g.transform.position = position.Value; g.transform.rotation = rotation; }
            else if (parent == null) { g.transform.position = src.transform.position; g.transform.rotation = src.transform.rotation; }
            foreach (var (a, b) in pairs) {
                Fields(a, b, map);
                if (a is Behaviour x) ((Behaviour)b).en = x.en;
            }
            Host.SyncTree(g);
            return (Object)map[o];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs) {
            Transform st = s.transform;
            var g = new GameObject(s.name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = s.tag, act = s.act };
            Transform t = g.transform;
            map[s] = g;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.rotation = st.rotation;
            if (st is RectTransform r) ((RectTransform)t).sizeDelta = r.sizeDelta;
            t.Link(parent);
            foreach (Component c in s.comps)
                if (c != st) { Component k = g.Attach(c.GetType()); map[c] = k; pairs.Add((c, k)); }
            foreach (Transform k in st.kids) Copy(k.gameObject, t, map, pairs);
            return g;
        }

        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly HashSet<Type> core = new HashSet<Type> {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        // Unity serializes plain values, Objects, [Serializable] classes and structs, and arrays and Lists of those.
        internal static bool Ser(Type t) {
            // An element type that is itself an array or List passes this check, so jagged arrays
            // and Lists of Lists count as serialized here, unlike Unity, which serializes neither.
            if (t.IsArray) return t.GetArrayRank() == 1 && Ser(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Ser(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // Every value type counts here, even a struct without [Serializable], unlike Unity,
            // which serializes only primitives, enums, its own structs and [Serializable] structs.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsClass && !t.IsAbstract
                && t.Assembly != typeof(object).Assembly && (t.Assembly == stubs || t.IsDefined(typeof(SerializableAttribute), false));
        }

        // A field Unity serializes: public or [SerializeField] (all fields of the engine's own types).
        internal static bool Kept(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Ser(f.FieldType)
            && (f.IsPublic || f.DeclaringType.Assembly == stubs || f.IsDefined(typeof(SerializeField)));

        internal static IEnumerable<FieldInfo> FieldsOf(Type t) {
            for (; !core.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Kept(f)) yield return f;
        }

        static void Fields(object s, object d, Dictionary<object, object> map) {
            foreach (FieldInfo f in FieldsOf(s.GetType())) f.SetValue(d, Dup(f.GetValue(s), map));
        }

        static object Dup(object v, Dictionary<object, object> map) {
            if (v is Object o) return map.TryGetValue(o, out object c) ? c : o;
            // A null array, List or [Serializable] class field stays null in the clone, unlike
            // Unity, whose serializer gives an empty one or a new default instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            // A plain class object reached from two fields gives one shared copy here, unlike
            // Unity, whose serializer copies it separately at each field.
            if (map.TryGetValue(v, out object done)) return done;
            Type t = v.GetType();
            if (v is Array a) {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Dup(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l) {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object x in l) n.Add(Dup(x, map));
                return n;
            }
            object m = New(t);
            map[v] = m;
            Fields(v, m, map);
            return m;
        }

        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component {
        internal bool en = true;
        // Turning a MonoBehaviour on or off calls its OnEnable/OnDisable; Update runs only while enabled.
        public bool enabled {
            get => en;
            set { if (en == value) return; en = value; if (this is MonoBehaviour b) b.Sync(gameObject?.live == true); }
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) {
            var s = (ScriptableObject)New(type);
            Host.Send(s, "Awake");
            Host.Send(s, "OnEnable");
            return s;
        }
        // The class is looked up by name in every loaded assembly.
        public static ScriptableObject CreateInstance(string className) {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetType(className) is Type t && typeof(ScriptableObject).IsAssignableFrom(t)) return CreateInstance(t);
            Debug.LogError("Instance of " + className + " couldn't be created: no such ScriptableObject class.");
            return null;
        }
    }
}

// Stand-in for the Unity player itself: the scene's objects, the prefabs (assets), scene load and the
// player loop, plus what the player does (keys, mouse) for the next frame. The example and the tests
// do the engine's part through this class. A frame has a fixed length, so a run is repeatable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        public static float frameLength = 0.02f;
        public static bool quit;                                   // set by Application.Quit
        public static readonly List<string> errors = new List<string>();   // every Debug.LogError and script exception
        internal static bool loaded;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object, double)> pending = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Collider hover, pressed;

        // Forgets every object, prefab and loaded resource, and starts time, input and Random afresh.
        public static void Reset(int seed = 0) {
            objects.Clear(); prefabs.Clear(); sprites.Clear(); routines.Clear(); pending.Clear(); touching.Clear(); errors.Clear();
            hover = pressed = null;
            loaded = quit = false;
            frame = 0;
            Time.t = Time.rt = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = frameLength;
            Input.keys.Clear(); Input.last.Clear();
            Input.buttons = new bool[3]; Input.lastButtons = new bool[3];
            Input.mousePosition = default;
            Input.scroll = 0;
            Random.rng = new System.Random(seed);
            PlayerPrefs.p = null;
            Physics.autoSyncTransforms = false;
        }

        // The objects of the scene (not the prefabs), active or not, in the order they were made.
        public static IEnumerable<GameObject> sceneObjects => objects.Where(g => !g.asset).ToArray();

        // Makes a root object an asset (a prefab): out of the scene, found by Resources.Load(path) if given.
        public static GameObject Prefab(GameObject go, string path = null) {
            go.prefab = true;
            if (path != null) prefabs[path] = go;
            return go;
        }

        // Loads the scene the host has built: every component of an active object gets Awake then OnEnable.
        public static void LoadScene() {
            loaded = true;
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) SyncTree(g);
        }

        // One frame: Start, Update, coroutines, triggers, mouse events, then the destroys that are due.
        public static void Step() {
            frame++;
            Time.unscaledDeltaTime = frameLength;
            Time.deltaTime = frameLength * Time.timeScale;
            Time.t += Time.deltaTime;
            Time.rt += frameLength;
            GameObject[] gs = objects.ToArray();
            foreach (MonoBehaviour b in Behaviours(gs)) if (b.live && !b.started && !b.dead) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours(gs)) if (b.live && b.started && !b.dead) Send(b, "Update");
            foreach (Coroutine c in routines.ToArray()) if (!c.done && c.Ready) c.Advance();
            routines.RemoveAll(c => c.done);
            // Objects made during this frame join the physics next frame, after their Start (as in Unity).
            List<Collider> cs = gs.Where(g => g.live).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToList();
            Triggers(cs);
            Mouse(cs);
            foreach (var d in pending.ToArray()) if (d.Item2 <= Time.t) { pending.Remove(d); Kill(d.Item1); }
            Input.last = new HashSet<KeyCode>(Input.keys);
            Input.lastButtons = (bool[])Input.buttons.Clone();
            Input.scroll = 0;
        }

        // Runs frames for that many seconds of unscaled time.
        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0; i--) Step();
        }

        // Input for the next frames: a key or mouse button held or released, the pointer on the screen,
        // the scroll wheel for one frame.
        public static void Key(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void Key(string name, bool down) => Key(Input.Code(name), down);
        public static void Button(int button, bool down) => Input.buttons[button] = down;
        public static void Pointer(Vector3 screen) => Input.mousePosition = new Vector3(screen.x, screen.y, 0);
        public static void Scroll(float delta) => Input.scroll = delta;
        // The UI object the pointer is over (what the EventSystem's raycast finds), or null.
        public static void PointerOver(GameObject g) => EventSystems.EventSystem.current.pointerOver = g;

        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] gs) =>
            gs.SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>();

        internal static void SyncTree(GameObject root, bool off = false) {
            foreach (GameObject g in root.Tree())
                foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray()) if (!b.dead) b.Sync(!off && g.live);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls a message method (private ones of base classes too) the way Unity does; an exception is
        // logged and the loop goes on.
        internal static void Send(object o, string message, Collider arg = null) {
            Type type = o.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m)) {
                Type[] ps = arg == null ? Type.EmptyTypes : new[] { typeof(Collider) };
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, ps, null);
                methods[(type, message)] = m;
            }
            try { m?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new object[] { arg }, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        static void Tell(GameObject g, string message, Collider arg = null) {
            foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray()) if (b.awake && !b.dead) Send(b, message, arg);
        }

        // Overlaps of a trigger with another collider: Enter, Stay each frame, Exit when they part (not when
        // one is destroyed or switched off, as in Unity).
        static void Triggers(List<Collider> cs) {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++) {
                    Collider a = cs[i], b = cs[j];
                    if (a.gameObject == b.gameObject || !a.isTrigger && !b.isTrigger || !Collider.Overlap(a, b)) continue;
                    string m = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    now.Add((a, b));
                    Tell(a.gameObject, m, b);
                    Tell(b.gameObject, m, a);
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && a && b && a.enabled && b.enabled && a.gameObject.live && b.gameObject.live) {
                    Tell(a.gameObject, "OnTriggerExit", b);
                    Tell(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        // OnMouse events on the nearest collider under the pointer, seen through Camera.main.
        static void Mouse(List<Collider> cs) {
            Camera cam = Camera.main;
            Collider hit = null;
            float best = float.MaxValue;
            if (cam) foreach (Collider c in cs) {
                float d = c.Center.z - cam.transform.position.z;
                Vector3 p = Input.mousePosition;
                if (d > 0 && d < best && c.Contains(cam.ScreenToWorldPoint(new Vector3(p.x, p.y, d)))) { best = d; hit = c; }
            }
            if (hit != hover) {
                if (hover) Tell(hover.gameObject, "OnMouseExit");
                if (hit) Tell(hit.gameObject, "OnMouseEnter");
                hover = hit;
            }
            if (hit) Tell(hit.gameObject, "OnMouseOver");
            if (hit && Input.GetMouseButtonDown(0)) { pressed = hit; Tell(hit.gameObject, "OnMouseDown"); }
            if (pressed && Input.GetMouseButtonUp(0)) { Tell(pressed.gameObject, "OnMouseUp"); pressed = null; }
        }

        // Destroys now: OnDisable and OnDestroy, then the object (and all below it) equals null.
        internal static void Kill(Object o) {
            if (!o) return;
            if (o is GameObject g) {
                SyncTree(g, true);
                foreach (GameObject h in g.Tree()) {
                    foreach (Component c in h.comps.ToArray()) Gone(c);
                    h.dead = true;
                    objects.Remove(h);
                }
                g.transform.Link(null);
            } else if (o is Component c) {
                if (c is Transform) return;
                if (c is MonoBehaviour b) b.Sync(false);
                Gone(c);
                c.gameObject.comps.Remove(c);
            } else {
                if (o is ScriptableObject) { Send(o, "OnDisable"); Send(o, "OnDestroy"); }
                o.dead = true;
            }
        }

        static void Gone(Component c) {
            if (c is MonoBehaviour b && b.awake) Send(b, "OnDestroy");
            c.dead = true;
        }
    }
}

// The start: builds the scene, loads it, prints the screen, then runs the frames and passes on what
// the player types, one command a line (blank lines and lines starting with # are skipped):
//   key <k>                 press a key and let it go (a letter, escape, uparrow, leftshift, ...)
//   hold <k> <seconds>      hold a key down that long, then let it go; or the left button on a target
//   click <target>          press the left button over the target and let go: a UI button or toggle
//                           gets its click, a world object its OnMouseDown/Up (a tech node, a cell, ...)
//   rclick <target>         the same with the right button (it selects a piece on the board)
//   drag <from> <to>        press over <from>, move to <to> in ten frames and let go there: a piece on
//                           the board or in the shop, or a bag item (its drag events)
//   call <object> <Component>.<method> [args]
//                           call what a button of the scene calls, e.g. "call gameManager
//                           gameManager.onGameStart"; an argument is a number, true/false, an enum
//                           value, or an object (for a GameObject or component parameter)
//   set <Class>.<field> <value> ...
//                           start anew (what was saved stays) with static switches of the scripts
//                           set before the scene loads, as a caller would: "set gameManager.isCardMode
//                           true gameManager.isSTSMode true"
//   choose <object> <value> pick option <value> (0, 1, ...) of a dropdown, or move a slider to <value>
//   wait <seconds>          let the game run that long
//   show                    print every active text with its object's path; in battle, then the board:
//                           wave, cash, the pieces on the cells (and what they wear), the enemies and loose equipment, with their positions
//   quit                    end (so does the game's own quit)
// An object is a path from a root ("Canvas/menuCanvas/battleModeToggle") or a name (the first active
// object so named); "#n" after either picks the n-th of that path or name, from 0, as show prints
// them ("grids/grid(Clone)#12"). A target is an object or a point of the world, "x,y" (the board's
// cells are 3.5 apart, "-15.75,-3.5"). A frame is Host.frameLength (0.02 s).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Play {
    public static TextWriter Out = Console.Out;

    static Dictionary<FieldInfo, object> firstStatics;

    // A fresh start, as a new run of the player: the game's static fields as they first were, the
    // scene built and loaded, and its first half second run.
    public static void Start(params (FieldInfo, object)[] switches) {
        var statics = typeof(gameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (firstStatics == null) firstStatics = statics.ToDictionary(f => f, f => f.GetValue(null));
        else foreach (var (f, v) in firstStatics) f.SetValue(null, v);
        foreach (var (f, v) in switches) f.SetValue(null, v);
        Host.Reset();
        Scene.Build();
        Host.LoadScene();
        Host.Run(0.5f);
    }

    public static void Main() {
        Start();
        Do("show");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Do(line) || Host.quit) break;
    }

    // Runs one command; false once the player quits.
    public static bool Do(string line) {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try {
            switch (w[0]) {
                case "quit": return false;
                case "key": Key(w[1], 0); break;
                case "hold": if (Enum.GetNames(typeof(KeyCode)).Any(k => k.Equals(w[1], StringComparison.OrdinalIgnoreCase))) Key(w[1], Num(w[2])); else Click(w[1], 0, Num(w[2])); break;
                case "click": Click(w[1], 0); break;
                case "rclick": Click(w[1], 1); break;
                case "drag": Drag(w[1], w[2]); break;
                case "call": Out.WriteLine(Call(Find(w[1]), w[2], w.Skip(3).ToArray()) ?? "ok"); Host.Step(); break;
                case "set": Start(w.Skip(1).Chunk(2).Select(Switch).ToArray()); break;
                case "choose": Choose(Find(w[1]), w[2]); break;
                case "wait": Host.Run(Num(w[1])); break;
                case "show": Show(); break;
                default: Out.WriteLine("unknown command: " + w[0]); break;
            }
        } catch (Exception e) {
            Out.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e));
        }
        return true;
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Key(string k, float seconds) {
        Host.Key(k, true);
        Host.Step();
        if (seconds > 0) Host.Run(seconds);
        Host.Key(k, false);
        Host.Step();
    }

    // ------------------------------------------------------------ objects

    static IEnumerable<GameObject> All(GameObject g) {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
            foreach (GameObject d in All(g.transform.GetChild(i).gameObject)) yield return d;
    }

    // The root objects of the scene (those made since it loaded too), in the order they were made.
    static IEnumerable<GameObject> Roots() => Host.sceneObjects.Where(g => g.transform.parent == null);

    public static IEnumerable<GameObject> Objects() => Roots().SelectMany(All);

    // A path from a root ("Canvas/menuCanvas/battleModeToggle") or a name, the first active object
    // so named; "#n" after either picks the n-th object of that path or name (from 0, in scene order).
    public static GameObject Find(string handle) {
        string[] h = handle.Split('#');
        int n = h.Length > 1 ? int.Parse(h[1]) : 0;
        var all = Objects().ToList();
        GameObject g = all.Where(o => Path(o) == h[0]).Skip(n).FirstOrDefault()
            ?? all.Where(o => o.name == h[0]).OrderBy(o => h.Length > 1 || o.activeInHierarchy ? 0 : 1).Skip(n).FirstOrDefault();
        return g ?? throw new ArgumentException("no object " + handle);
    }

    public static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    // Every object's handle: its path, and "#n" if other objects share it (what Find takes back).
    public static Dictionary<GameObject, string> Handles() {
        var all = Objects().Select(o => (o, path: Path(o))).ToList();
        var count = all.GroupBy(x => x.path).ToDictionary(x => x.Key, x => x.Count());
        var seen = new Dictionary<string, int>();
        var handles = new Dictionary<GameObject, string>();
        foreach (var (o, path) in all) {
            seen[path] = seen.TryGetValue(path, out int n) ? n + 1 : 0;
            handles[o] = count[path] == 1 ? path : path + "#" + seen[path];
        }
        return handles;
    }

    // ------------------------------------------------------------ pointer

    static Vector3 Screen(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);

    // A target: an object, or "x,y", a point of the world (the board's cells are 3.5 apart).
    static (GameObject, Vector3) Target(string s) {
        string[] xy = s.Split(',');
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            return (null, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        GameObject g = Find(s);
        // A UI object has no place in the world here: the pointer over it is over no world object.
        return (g, IsUi(g) ? new Vector3(-1, -1, 0) : Screen(g));
    }

    static bool IsUi(GameObject g) => g.GetComponent<RectTransform>() != null;

    // The pointer over a UI object (what the EventSystem's raycast would find), or at a point of
    // the screen, with the left button held or not.
    static void Mouse((GameObject g, Vector3 at) t, bool down, int button = 0) {
        Host.PointerOver(t.g != null && IsUi(t.g) ? t.g : null);
        Host.Pointer(t.at);
        Host.Button(button, down);
    }

    static IEnumerable<T> Handlers<T>(GameObject g) => g != null && IsUi(g) ? g.GetComponents<Component>().OfType<T>().ToList() : new List<T>();

    // Pressed (held that long) and let go over the target; a UI object gets the pointer's enter, click and exit.
    static void Click(string target, int button, float seconds = 0) {
        var t = Target(target);
        Mouse(t, false, button);
        foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(t.Item1)) h.OnPointerEnter(new PointerEventData());
        Host.Step();
        Mouse(t, true, button);
        Host.Step();
        Host.Run(seconds);
        Mouse(t, false, button);
        foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(t.Item1)) h.OnPointerClick(new PointerEventData());
        Host.Step();
        Mouse((null, t.Item2), false);
        foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(t.Item1)) h.OnPointerExit(new PointerEventData());
        Host.Step();
    }

    // Pressed over <from> (a bag item begins its drag), moved in ten frames to <to>, let go there.
    static void Drag(string fromTarget, string toTarget) {
        var data = new PointerEventData();
        var from = Target(fromTarget);
        var to = Target(toTarget);
        Vector3 a = from.Item1 != null && IsUi(from.Item1) ? to.Item2 : from.Item2, b = to.Item2;
        Mouse((from.Item1, a), false);
        Host.Step();
        Mouse((from.Item1, a), true);
        foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(from.Item1)) h.OnBeginDrag(data);
        Host.Step();
        Host.PointerOver(null);
        for (int i = 1; i <= 10; i++) {
            Host.Pointer(a + (b - a) * (i / 10f));
            foreach (IDragHandler h in Handlers<IDragHandler>(from.Item1)) h.OnDrag(data);
            Host.Step();
        }
        Host.Button(0, false);
        foreach (IEndDragHandler h in Handlers<IEndDragHandler>(from.Item1)) h.OnEndDrag(data);
        Host.Step();
        Host.Step();
    }

    // An option of a dropdown picked, or a slider moved to a value.
    static void Choose(GameObject g, string v) {
        if (g.GetComponent<Dropdown>() is Dropdown d) d.value = int.Parse(v);
        else if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown t) t.value = int.Parse(v);
        else if (g.GetComponent<Slider>() is Slider s) s.value = Num(v);
        else throw new ArgumentException(Path(g) + " is no dropdown or slider");
        Host.Step();
    }

    // ------------------------------------------------------------ call

    // The method of that name on the object's component that takes the arguments given (the
    // optional ones after them keep their defaults); what it returns, if anything, as text.
    public static string Call(GameObject g, string target, string[] args) {
        string[] cm = target.Split('.');
        Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == cm[0])
            ?? throw new ArgumentException(Path(g) + " has no " + cm[0]);
        MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(x => x.Name == cm[1] && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length)
            .OrderBy(x => Math.Abs(x.GetParameters().Length - args.Length)).FirstOrDefault(x => Fits(x, args))
            ?? throw new ArgumentException(cm[0] + " has no " + cm[1] + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = m.GetParameters();
        object[] values = ps.Select((p, i) => i < args.Length ? Arg(p.ParameterType, args[i]) : p.DefaultValue).ToArray();
        return m.Invoke(c, values)?.ToString();
    }

    static (FieldInfo, object) Switch(string[] fv) {
        string[] cf = fv[0].Split('.');
        FieldInfo f = typeof(gameManager).Assembly.GetType(cf[0])?.GetField(cf[1], BindingFlags.Static | BindingFlags.Public)
            ?? throw new ArgumentException("no static field " + fv[0]);
        return (f, Arg(f.FieldType, fv[1]));
    }

    static bool Fits(MethodInfo m, string[] args) {
        try {
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++) Arg(ps[i].ParameterType, args[i]);
            return true;
        } catch (Exception) {
            return false;
        }
    }

    static object Arg(Type t, string s) {
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t.IsPrimitive) return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
        if (t == typeof(GameObject)) return Find(s);
        if (typeof(Component).IsAssignableFrom(t)) return Find(s).GetComponent(t) ?? throw new ArgumentException(s + " has no " + t.Name);
        throw new ArgumentException("cannot pass " + t.Name);
    }

    // ------------------------------------------------------------ show

    public static void Show() {
        Dictionary<GameObject, string> handles = Handles();
        foreach (GameObject g in handles.Keys.Where(o => o.activeInHierarchy)) {
            foreach (Component c in g.GetComponents<Component>()) {
                string text = c is Text t ? t.text : c is TMP_Text m ? m.text : null;
                if (!string.IsNullOrWhiteSpace(text)) Out.WriteLine(handles[g] + ": " + text.Replace("\n", " | "));
            }
        }
        gameManager gm = Scene.gameManagerObject.GetComponent<gameManager>();
        if (!gameManager.inBattle) return;
        playerManager p = gm.playermanager;
        Out.WriteLine($"board: wave {waveManager.waveNumber}, cash {p.cash}, level {p.playerLevel}, population {p.currentPopulation}/{p.getMaxPopulation()}");
        foreach (baseGrid b in gm.friendlyGrids.Concat(gm.specGrids.Cast<baseGrid>()).Concat(gm.shopGrids.Cast<baseGrid>()).Concat(gm.specialGrids))
            if (b != null && b.placedObject != null)
                Out.WriteLine($"  {handles[b.gameObject]} ({b.transform.position.x}, {b.transform.position.y}): {Describe(b.placedObject)}");
        foreach (Enemy e in gm.enemiesList)
            if (e != null) Out.WriteLine($"  enemy {handles[e.gameObject]} at ({e.transform.position.x:0.0}, {e.transform.position.y:0.0}) health {e.currentHealth:0.#}/{e.health:0.#}");
        foreach (abstractEquipment q in handles.Keys.Select(o => o.GetComponent<abstractEquipment>()).Where(q => q != null && !q.equippedToRunic && q.gameObject.activeInHierarchy))
            Out.WriteLine($"  equipment {handles[q.gameObject]} at ({q.transform.position.x:0.0}, {q.transform.position.y:0.0}): {q.equipmentID} level {q.level}");
    }

    static string Describe(placeableObject o) =>
        o is runic r ? $"{r.runicID} star {r.star}, health {r.currentHealth:0.#}/{r.health:0.#}" + (r.equipped1 != null ? $", {r.equipped1.equipmentID} level {r.equipped1.level}" : "") : o.name;
}

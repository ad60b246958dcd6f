// Stand-in for UnityEngine's Time, Input, KeyCode, Application, PlayerPrefs, JsonUtility, Resources,
// Random, Debug, the attributes the scripts use, and UnityEngine.SceneManagement: only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class Time {
        internal static double t, rt;
        public static float timeScale = 1;
        public static float time => (float)t;
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float unscaledDeltaTime { get; internal set; } = 0.02f;
    }

    public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightShift = 303, LeftShift, Escape = 27 }

    // What the host set for this frame; Down/Up compare it with the frame before.
    public static class Input {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        internal static bool[] buttons = new bool[3], lastButtons = new bool[3];
        internal static float scroll;
        public static Vector3 mousePosition { get; internal set; }
        internal static KeyCode Code(string name) => Enum.Parse<KeyCode>(name, true);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// The name is parsed as a KeyCode member name with case ignored, so "a" works, but Unity's
        /// key names such as "up" or "left shift" throw here.
        /// </summary>
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && last.Contains(key);
        public static bool GetKeyUp(string name) => GetKeyUp(Code(name));
        public static bool GetMouseButtonDown(int button) => buttons[button] && !lastButtons[button];
        public static bool GetMouseButtonUp(int button) => !buttons[button] && lastButtons[button];
        /// <summary>
        /// Any axis other than the scroll wheel reads 0 here, where Unity reports Horizontal and
        /// Vertical input and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
    }

    public static class Application {
        static string sa, pd;
        // <repo>/Assets/StreamingAssets, found upwards from the current folder or the program's.
        public static string streamingAssetsPath {
            get {
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (string d = start; sa == null && d != null; d = Path.GetDirectoryName(d))
                        if (Directory.Exists(Path.Combine(d, "Assets", "StreamingAssets"))) sa = Path.Combine(d, "Assets", "StreamingAssets");
                return sa;
            }
            set => sa = value;
        }
        // $PERSISTENT_DATA_PATH, or a folder under ~/.local/share.
        public static string persistentDataPath {
            get {
                pd ??= Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "runics");
                Directory.CreateDirectory(pd);
                return pd;
            }
            set => pd = value;
        }
        public static void Quit() => Host.quit = true;
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs {
        internal static Dictionary<string, object> p;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> P => p ??= System.IO.File.Exists(File)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, object>();
        static void Set(string key, object value) { P[key] = value; System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(p)); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out object v) && v is int or long ? Convert.ToInt32(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => P.TryGetValue(key, out object v) && v is float or double ? Convert.ToSingle(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    // The fields Unity serializes (public or [SerializeField], of serializable types), through Newtonsoft.Json.
    public static class JsonUtility {
        class Fields : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type t) =>
                Object.FieldsOf(t).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            // Made as Instantiate makes a copy: a class without a parameterless constructor runs none.
            protected override JsonObjectContract CreateObjectContract(Type t) {
                JsonObjectContract c = base.CreateObjectContract(t);
                if (!t.IsValueType) { c.DefaultCreator = () => Object.New(t); c.DefaultCreatorNonPublic = false; }
                return c;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                if (p.PropertyType != typeof(string)) p.ValueProvider = new NotNull(p.ValueProvider, p.PropertyType);
                return p;
            }
        }
        // Unity writes a null array, List or class field as an empty one.
        class NotNull : IValueProvider {
            readonly IValueProvider v;
            readonly Type t;
            public NotNull(IValueProvider v, Type t) { this.v = v; this.t = t; }
            public object GetValue(object target) => v.GetValue(target) ?? (t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Object.New(t));
            public void SetValue(object target, object value) => v.SetValue(target, value);
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
            ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    // A prefab path gives the prefab the host registered; any other path a blank Sprite named by it.
    public static class Resources {
        public static Object Load(string path) {
            if (Host.prefabs.TryGetValue(path, out GameObject g)) return g;
            if (!Host.sprites.TryGetValue(path, out Sprite s)) Host.sprites[path] = s = new Sprite { name = path };
            return s;
        }
        public static Object Load(string path, Type systemTypeInstance) {
            Object o = Load(path);
            if (o is GameObject g && typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public static class Random {
        /// <summary>
        /// Seeded with 0, so every run draws the same sequence, unlike Unity, whose Random starts
        /// from a seed chosen at startup.
        /// </summary>
        internal static System.Random rng = new System.Random(0);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Also adds the message to Host.errors, which Unity's Debug.LogError does not do.
        /// </summary>
        public static void LogError(object message) { Host.errors.Add(message + ""); Console.Error.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

// Only named in a `using` by the scripts.
namespace UnityEngine.SceneManagement { class Placeholder { } }

// A plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement):
// no engine can be had here, so this holds only the types and members that the game's scripts call,
// doing their work in the plainest way (no rendering, sound or real physics), and PlayerLoop,
// through which a host runs the frames. The host hands in its scenes (SceneManager.scenes) and
// prefabs (Resources.prefabs); art and sounds come back as blank placeholders named after the asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => MathF.Pow(f, p);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        /// <summary>
        /// This stub always gives a fixed 1080 by 1920, whatever the display, whereas Unity reports
        /// the screen's current resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920 };
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static KeyCode keyDown;  // set by the host for one frame
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// In this stub the call only raises quitting, whereas Unity also closes the running
        /// player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>Saves in the file PlayerPrefs.txt of the working directory, a line a key.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] == "i" ? (object)int.Parse(p[2]) : p[2])
            : new Dictionary<string, object>();

        static void Set(string key, object value)
        {
            if (value == null) prefs.Remove(key); else prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteKey(string key) => Set(key, null);
        public static void DeleteAll() { prefs.Clear(); Set("", null); }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override string ToString() => name;

        /// <summary>
        /// The original is cast to GameObject here, so passing a component throws, whereas Unity
        /// clones the object the component is on.
        /// </summary>
        public static Object Instantiate(Object original) => PlayerLoop.Instantiate((GameObject)original);
        /// <summary>
        /// At the end of Frame only GameObjects are taken away, so a destroyed component stays on
        /// its object in this stub, whereas Unity removes it at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => PlayerLoop.destroying.Add(obj);
        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.roots.ToList().SelectMany(r => r.transform.Tree()).Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent here, whereas Unity calls them when the object's active
        /// state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake call here, whereas Unity awakes it at once on an
            // active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>By a path from a root object ("UI/game/gold"), over active objects only.</summary>
        public static GameObject Find(string name)
        {
            // In this stub a name without "/" matches only root objects, whereas Unity searches
            // active objects at any depth.
            string[] path = name.Split('/', 2);
            Transform t = PlayerLoop.roots.FirstOrDefault(r => r.name == path[0] && r.activeSelf)?.transform;
            t = path.Length > 1 ? t?.Find(path[1]) : t;
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        /// <summary>Calls the method of that name on every script of the object.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no script has is skipped silently here, whereas Unity's SendMessage by
            // default reports an error when nothing receives it.
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
                b.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal void CloneTo(GameObject clone)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = clone;
            clone.components.Add(c);
        }
    }

    public class Transform : Component, IEnumerable
    {
        static long moves;
        internal long moved;  // when it was last moved, for Physics.Raycast
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Tree() => children.ToList().SelectMany(c => c.Tree()).Prepend(this);

        public Vector3 localPosition
        {
            get => local;
            set { local = value; moved = ++moves; }
        }

        /// <summary>In the world: the parents' positions added up (no scale or rotation).</summary>
        public Vector3 position
        {
            get => parent == null ? local : parent.position + local;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent == null) PlayerLoop.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = p;
            if (p == null) PlayerLoop.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>A child by a relative path, inactive ones too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string step in n.Split('/', StringSplitOptions.RemoveEmptyEntries))
                if ((t = t.children.FirstOrDefault(c => c.name == step)) == null) return null;
            return t;
        }
    }

    public class Behaviour : Component
    {
        internal bool started;

        /// <summary>Runs the script's method of that name, private ones too, where it has one.</summary>
        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        /// <summary>
        /// The method runs on every script of the object through SendMessage, whereas Unity calls
        /// it only on this script.
        /// </summary>
        public void Invoke(string methodName, float time) => PlayerLoop.At(this, time, () => gameObject.SendMessage(methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.At(this, time, () => { gameObject.SendMessage(methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.timers.RemoveAll(t => t.routine == routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>What an animation clip calls when it ends.</summary>
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class Animator : Behaviour
    {
        /// <summary>The clips by the trigger that plays them ("" for the one it starts with), each ending in its event.</summary>
        public Dictionary<string, AnimationEvent> clips = new Dictionary<string, AnimationEvent>();

        void Start() => SetTrigger("");

        public void SetTrigger(string name)
        {
            if (!clips.TryGetValue(name, out AnimationEvent clip)) return;
            PlayerLoop.timers.RemoveAll(t => t.owner == this);
            PlayerLoop.At(this, clip.time, () => gameObject.SendMessage(clip.functionName));
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { }  // there is no sound here
    }

    /// <summary>A plain camera: a screen point is the world point, and it looks down z.</summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(pos, new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Collider collider; }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest box on the ray; of two that lie level, the one moved last is found last.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // This stub does not use the ray's direction and takes boxes along z from the origin,
            // whereas Unity follows the given direction. The box size here also ignores the
            // transform's scale, which Unity applies.
            hitInfo = new RaycastHit
            {
                collider = Object.FindObjectsOfType<BoxCollider>()
                    .Where(b => Math.Abs(b.transform.position.x - ray.origin.x) <= b.size.x / 2
                        && Math.Abs(b.transform.position.y - ray.origin.y) <= b.size.y / 2
                        && b.transform.position.z + b.size.z / 2 >= ray.origin.z)
                    .OrderBy(b => b.transform.position.z).ThenBy(b => b.transform.moved).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }

    public static class Resources
    {
        public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                if (prefabs.TryGetValue(path, out Func<GameObject> build))
                    PlayerLoop.roots.Remove((GameObject)(asset = build()));
                else if (systemTypeInstance != typeof(GameObject))
                    (asset = (Object)Activator.CreateInstance(systemTypeInstance)).name = path.Split('/').Last();
                loaded[path] = asset;
            }
            return asset;
        }
    }

    /// <summary>The engine's frames, for the host: Start, Update, the invokes, coroutines and clips due, then what was destroyed goes.</summary>
    public static class PlayerLoop
    {
        internal class Timer
        {
            internal Component owner;
            internal float time;
            internal Action act;
            internal IEnumerator routine;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();

        internal static void At(Component owner, float delay, Action act, IEnumerator routine = null) =>
            timers.Add(new Timer { owner = owner, time = Time.time + delay, act = act, routine = routine });

        internal static void Step(Component owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                At(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine), routine);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Behaviour b in Object.FindObjectsOfType<Behaviour>().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (Behaviour b in Object.FindObjectsOfType<Behaviour>())
                if (b) b.Call("Update");
            foreach (Timer t in timers.Where(t => t.time <= Time.time).OrderBy(t => t.time).ToList())
                if (timers.Remove(t) && t.owner) t.act();
            foreach (GameObject g in destroying.OfType<GameObject>())
            {
                if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
                Kill(g);
            }
            destroying.Clear();
            Input.keyDown = KeyCode.None;
        }

        static void Kill(GameObject g)
        {
            foreach (Transform t in g.transform.Tree())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static void Unload()
        {
            roots.ForEach(Kill);
            roots.Clear();
        }

        internal static void Awake(GameObject g)
        {
            // Awake is sent to every object in the tree, inactive ones included, whereas Unity
            // waits until an object is active.
            foreach (Transform t in g.transform.Tree())
                t.gameObject.SendMessage("Awake");
        }

        internal static GameObject Instantiate(GameObject original)
        {
            GameObject clone = Clone(original, null);
            clone.name = original.name + "(Clone)";
            Awake(clone);
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            if (parent != null) clone.transform.SetParent(parent, false);
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Skip(1)) c.CloneTo(clone);
            foreach (Transform child in original.transform) Clone(child.gameObject, clone.transform);
            return clone;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        /// <summary>The scenes that can be loaded, each built by its method; the host hands them in.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>The scene's objects give way to the named scene's, whose scripts then awake (and start with the next frame).</summary>
        public static void LoadScene(string sceneName)
        {
            // Here the old scene goes and the new one is built at once, whereas Unity finishes a
            // LoadScene in the next frame.
            PlayerLoop.Unload();
            active = new Scene { name = sceneName };
            scenes[sceneName]();
            PlayerLoop.roots.ToList().ForEach(PlayerLoop.Awake);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component { public bool interactable = true; }

    public class Slider : Component { public float value; }

    public class CanvasScaler : Component { public float matchWidthOrHeight; }
}

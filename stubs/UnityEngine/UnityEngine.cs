// A stand-in for the Unity engine, not the engine: the members the scripts call, and Engine, the
// frame loop that the console host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum KeyCode { None, Space, Escape, LeftShift, W, A, S, D, T, UpArrow, DownArrow, RightArrow, LeftArrow }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Components are copied member by member, so a clone keeps the original's started flag
            // and its references to the original's objects. Unity instead gives each clone its own
            // Start and points references inside the copy at the copy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                if (k is Transform t) copy.transform = t;
            }
            return copy;
        }

        // Takes effect at the frame's end, as in the engine.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; internal set; }
        public readonly List<Component> components = new();

        // A new object is in the active scene; the host takes a prefab out of Engine.objects.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is ever sent here, whereas Unity calls Awake as a component is
            // added to an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// A tag that is not defined gives null here, whereas Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// An angle keeps its sign when read back here, so facing right reads -90. Unity reports 0
        /// to 360 and would give 270.
        /// </summary>
        public Vector3 eulerAngles;
        public Quaternion rotation { set => eulerAngles = value.eulerAngles; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        // Turns about z so that the object's up points along upwards; forward is taken as Vector3.forward.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) =>
            new Quaternion { eulerAngles = new Vector3(0, 0, MathF.Atan2(-upwards.x, upwards.y) * 180 / MathF.PI) };
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public Vector2 normalized { get { var m = MathF.Sqrt(x * x + y * y); return m > 0 ? new Vector2(x / m, y / m) : this; } }
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        // A negative maxDistanceDelta moves away from target.
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, d = MathF.Sqrt(dx * dx + dy * dy);
            if (d == 0 || d <= maxDistanceDelta) return target;
            return new Vector2(current.x + dx / d * maxDistanceDelta, current.y + dy / d * maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
        /// <summary>
        /// The float range never reaches max here, whereas Unity's range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public static class Input
    {
        public static bool anyKey => Engine.keys.Count > 0;
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Contains(key);

        /// <summary>
        /// The value jumps straight to -1, 0 or 1 with no smoothing. Any name other than Horizontal
        /// reads as the vertical axis, whereas Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider2D : Component
    {
        public float radius;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object { }

    // Stands in for the sound device: what plays is written as a line.
    public class AudioSource : Component
    {
        public float volume = 1f;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(gameObject.name + " plays " + clip.name);
        public void Play() { } // no source here has a clip of its own, so nothing sounds
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new();
        readonly Dictionary<string, bool> bools = new();
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public static class Resources
    {
        // One clip for each file in Resources/<path> beside the program, named after the file.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f)
                .Select(f => (T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // The host's side of the engine: the build list, the active scene's objects and the frame loop.
    public static class Engine
    {
        public static string[] scenes;
        public static Action<string> buildScene;
        public static readonly List<GameObject> objects = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static bool quit;
        internal static HashSet<KeyCode> lastKeys = new();
        internal static readonly List<GameObject> destroyed = new();
        internal static int active, pending = -1;
        static readonly List<(IEnumerator routine, float at)> coroutines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Load(int index)
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            touching.Clear();
            active = index;
            pending = -1;
            buildScene(scenes[index]);
        }

        // One frame: one fixed step of 0.02 s of scaled time.
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().FindAll(b => !b.started)).Count > 0;)
            {
                foreach (var b in fresh)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                foreach (var b in Behaviours()) Call(b, "FixedUpdate");
                Physics();
            }
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (Time.time < c.at) continue;
                coroutines.Remove(c);
                Run(c.routine);
            }
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            lastKeys = new HashSet<KeyCode>(keys);
            if (pending >= 0 && pending < scenes.Length) Load(pending);
            pending = -1;
        }

        internal static void Run(IEnumerator routine)
        {
            // Every yield must be a WaitForSeconds; a yield of null throws here, where Unity waits
            // one frame. Routines also keep running after their object is destroyed or hidden,
            // whereas Unity stops them.
            if (routine.MoveNext()) coroutines.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
        }

        // Inactive objects get no messages, no collisions and no clicks.
        public static IEnumerable<Component> Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components);

        static List<MonoBehaviour> Behaviours() => Active().OfType<MonoBehaviour>().ToList();

        // Messages are found by name, whatever their access.
        static void Call(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        static void Send(GameObject o, string message, object arg)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
        }

        // Circle colliders: solid pairs that start to overlap collide, overlaps with a trigger stay.
        static void Physics()
        {
            var all = Active().OfType<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (a.gameObject == b.gameObject || MathF.Sqrt(d.x * d.x + d.y * d.y) >= a.radius + b.radius) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerStay2D", b);
                        Send(b.gameObject, "OnTriggerStay2D", a);
                    }
                    else if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // LoadScene takes effect at the frame's end; the last call of a frame wins.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = Array.IndexOf(Engine.scenes, sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.active], buildIndex = Engine.active };
    }
}

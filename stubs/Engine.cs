// A plain stand-in of the game engine, not the engine: only the members that src/ calls, and the
// host-side calls (Engine, Input.Hold/Release, PlayerPrefs.DeleteAll, and in the other files the
// Animator's controller, PlayerInput.Bind, AudioMixer.GetFloat) that example/ and tests/ use to build
// scenes and run frames. No drawing, no sound, no editor; positions ignore the parents'
// rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame, or after t seconds.
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));

        // A live copy of a prefab: its tag, scale and its components' field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                copy.Attach((Component)c.MemberwiseClone());
            }
            return copy;
        }
    }
#pragma warning restore CS0660, CS0661

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        // Runs even while the object is inactive, and not once it is destroyed.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        // Runs up to the first yield now; each `yield return null` resumes next frame.
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;

        // Joins the active scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Awake is sent at once even on an inactive object, where Unity waits until the object is
        /// first activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            // Lists and arrays that the engine's serializer fills start empty, not null.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                bool list = t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                if (list && f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
                }
            }
            if (!prefab)
            {
                Engine.Send(c, "Awake");
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        // Active objects only, this one included.
        public T[] GetComponentsInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 keep = position;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = keep;
            }
        }

        public int GetSiblingIndex() => up == null ? 0 : up.children.IndexOf(this);
        /// <summary>
        /// Only direct children match a plain name; unlike Unity, a path with slashes is not
        /// followed.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        // Turns the position about the axis through point by angle degrees (Rodrigues' formula).
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis.normalized, v = position - point;
            float a = angle * Mathf.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
            var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            position = point + v * cos + cross * sin + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
        }
    }

    /// <summary>
    /// Host side: the scenes by name, the active scene's objects, the clock and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static double time;
        internal static string activeScene = "", pendingScene;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        // An object kept out of the scene, for Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { prefab = true };
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// FixedUpdate is never sent, and bodies move once per frame by Time.deltaTime, unlike
        /// Unity's fixed physics step.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (var p in Active<InputSystem.PlayerInput>())
            {
                p.Poll();
            }
            foreach (var c in Active<Component>().Where(c => !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (var body in Active<Rigidbody2D>())
            {
                body.Step();
            }
            Triggers();
            Each("Update");
            foreach (var i in invokes.Where(i => Due(i.due)).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed)
                {
                    Send(i.owner, i.method);
                }
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            foreach (var a in Active<Animator>())
            {
                a.Step();
            }
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        // Destroys the scene's objects and builds the scene registered under that name.
        public static void Load(string scene)
        {
            foreach (var g in objects.ToList())
            {
                Kill(g);
            }
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            touching.Clear();
            activeScene = scene;
            pendingScene = null;
            scenes[scene]();
        }

        static bool Due(double due) => due <= time + 1e-6;

        // The components of the objects that are active when reached.
        static IEnumerable<T> Active<T>() =>
            objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToArray());

        static void Each(string message)
        {
            foreach (var c in Active<MonoBehaviour>().Where(c => c.started))
            {
                Send(c, message);
            }
        }

        // OnTriggerEnter2D to both sides of each pair of boxes that begin to overlap, where one has a body.
        static void Triggers()
        {
            var boxes = Active<BoxCollider2D>().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Only entry is reported: unlike Unity, OnTriggerStay2D and OnTriggerExit2D
                    // are never sent, and every box acts as a trigger.
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    {
                        Trigger(a.gameObject, b);
                        Trigger(b.gameObject, a);
                    }
                }
            }
            touching = now;
        }

        static void Trigger(GameObject g, Collider2D other)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
            {
                Send(m, "OnTriggerEnter2D", other);
            }
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.up?.children.Remove(g.transform);
                foreach (var d in g.Tree().ToList())
                {
                    d.components.ForEach(c => c.destroyed = true);
                    d.destroyed = d.transform.destroyed = true;
                    objects.Remove(d);
                }
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // Messages are found by name, public or private.
        internal static MethodInfo Method(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out var m))
            {
                methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        internal static void Send(Component c, string message, params object[] args) => Method(c.GetType(), message)?.Invoke(c, args);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s, where Unity gives the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // Kept in memory across scene loads.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Only ints, held in memory and gone when the process ends, where Unity saves them between
        /// runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1
    }

    // Keys and mouse buttons are held down by the host; the pointer is in screen pixels.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);

        internal static void EndFrame()
        {
            before.Clear();
            before.UnionWith(held);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

// Stand-in for the Unity engine: only the members that src/ and the host call, under Unity's
// names, with a plain player loop (Engine) in place of the engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        RightArrow,
        LeftArrow
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees about z, then x, then y, as Unity turns.
        public static Quaternion Euler(Vector3 e) => Axis(Vector3.up, e.y) * Axis(Vector3.left, -e.x) * Axis(new Vector3(0, 0, 1), e.z);

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            Vector3 v = axis * (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(degrees * Math.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.Released.Contains(key);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class Object
    {
        public string name { get; set; }

        // Copies a GameObject with its components' field values and its children.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Copies only GameObjects, and the copy's behaviours get Awake at the next Wake (the
            // next frame, or a SetActive while the loop runs), unlike Unity, which calls Awake
            // inside Instantiate.
            GameObject copy = (original as GameObject).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// Acts at once and takes only GameObjects, so a component throws InvalidCastException;
        /// Unity destroys after the current update and also removes single components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            go.transform.SetParent(null, true);
            Engine.Objects.RemoveAll(o => o.transform.IsUnder(go.transform));
        }
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
        /// null here, unlike Unity, which returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();

        // Deactivating calls OnDisable and stops the coroutines below; activating calls OnEnable,
        // and Awake first for behaviours that never ran.
        public void SetActive(bool value)
        {
            List<MonoBehaviour> before = AwokenBelow();
            activeSelf = value;
            List<MonoBehaviour> after = AwokenBelow();
            foreach (MonoBehaviour b in before.Except(after))
            {
                b.StopAllCoroutines();
                b.Send("OnDisable");
            }
            foreach (MonoBehaviour b in after.Except(before))
                b.Send("OnEnable");
            if (Engine.Running)
                Engine.Wake();
        }

        List<MonoBehaviour> AwokenBelow() => Engine.Objects.Where(o => o.activeInHierarchy && o.transform.IsUnder(transform))
            .SelectMany(o => o.Behaviours()).Where(b => b.awoken).ToList();

        /// <summary>
        /// A missing method is skipped silently, unlike Unity's default SendMessage, which logs an
        /// error when no receiver exists.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
                b.Send(methodName, value);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent, true);
            foreach (Component c in components)
                copy.components.Add(c.CopyTo(copy));
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    // Positions are kept as they are set; a parent does not move its children.
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; private set; }
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored, unlike Unity, where false keeps the local position rather
        /// than the world one.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (this.parent != null)
                this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        internal bool IsUnder(Transform root) => this == root || (parent != null && parent.IsUnder(root));
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;

        // A force over this frame, as ForceMode.Force gives.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity = velocity + force * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class MeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal float due;
    }

    public class MonoBehaviour : Behaviour
    {
        List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        // Runs at once up to the first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            Resume(c);
            return c;
        }

        public void StopAllCoroutines() => coroutines.Clear();

        void Resume(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext())
                return;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // null waits for the next frame.
            c.due = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
            coroutines.Add(c);
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && Time.time >= c.due)
                    Resume(c);
        }

        // Message methods are found by name, private ones too.
        internal object Send(string name, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, args);
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.coroutines = new List<Coroutine>();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // The player loop and the host's input: not Unity's, a plain one for running the scripts here.
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Released = new HashSet<KeyCode>();
        internal static bool Running;

        public static void Hold(KeyCode key) => Held.Add(key);

        public static void LetGo(KeyCode key)
        {
            if (Held.Remove(key))
                Released.Add(key);
        }

        // One frame: Awake and OnEnable, Start, Update, then the coroutines.
        public static void Frame(float seconds)
        {
            Running = true;
            Time.deltaTime = seconds * Time.timeScale;
            Wake();
            Each(b =>
            {
                if (!b.started)
                {
                    b.started = true;
                    // The return value is dropped, so an IEnumerator Start never runs its body,
                    // unlike Unity, which runs such a Start as a coroutine.
                    b.Send("Start");
                }
            });
            Each(b => b.Send("Update"));
            Each(b => b.RunCoroutines());
            Released.Clear();
            Time.time += Time.deltaTime;
        }

        internal static void Wake()
        {
            Each(b =>
            {
                // Each skips disabled behaviours, so a behaviour disabled from the start gets no
                // Awake, unlike Unity, which calls Awake for disabled scripts on active objects.
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                    if (b.gameObject.activeInHierarchy)
                        b.Send("OnEnable");
                }
            });
        }

        static void Each(Action<MonoBehaviour> act)
        {
            foreach (GameObject go in Objects.ToList())
                foreach (MonoBehaviour b in go.Behaviours())
                    if (go.activeInHierarchy && b.enabled)
                        act(b);
        }

        // Clears the scene and the clock for a new level; PlayerPrefs stay.
        public static void Clear()
        {
            Objects.Clear();
            Held.Clear();
            Released.Clear();
            Running = false;
            Time.time = 0;
            Time.timeScale = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

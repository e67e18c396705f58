// A stand-in of the Unity engine, not Unity itself: only the members that the game's scripts call, doing their work
// (objects, components, frames, messages, Invoke, scenes, transforms, input), and what a player would see or hear
// change printed as a line. The Engine class holds what only the host calls: scenes, frames and a reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
        /// <summary>
        /// Only this GameObject is marked, so on a scene load its children, each unmarked, are
        /// destroyed. Unity keeps the whole hierarchy of a root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// Takes effect at once: the object reads as null straight away and no OnDestroy is called.
        /// Unity destroys after the current Update loop and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                foreach (var g in gameObject.Tree())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
                gameObject.transform.parent = null;
            }
        }

        /// <summary>
        /// Only a GameObject can be copied, and MemberwiseClone leaves lists and arrays shared with
        /// the original. Unity clones any Object and gives the copy its own serialized lists.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, null, copies);
            var components = copy.Tree().SelectMany(g => g.components).ToList();
            foreach (var c in components)
                foreach (var field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(c) is Object o && copies.TryGetValue(o, out var counterpart))
                        field.SetValue(c, counterpart);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in components)
                Engine.Call(c, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
                copies[c] = k;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Calls Awake even on an inactive object, whereas Unity waits until the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!Engine.building)
                Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only sets the flag, with no OnEnable or OnDisable call as Unity makes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            // Keeps localPosition and localRotation, so the world pose changes, whereas Unity's
            // parent setter keeps the world pose.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Ignores the parents' localScale, which Unity applies to each local offset.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
    }

    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static HashSet<(Rigidbody, SphereCollider)> contacts = new HashSet<(Rigidbody, SphereCollider)>();
        internal static string loading;
        internal static bool building;

        // An asset: out of the scene, called by nothing and found by nothing, but copied by Instantiate.
        public static GameObject Prefab(GameObject gameObject)
        {
            foreach (var g in gameObject.Tree())
                objects.Remove(g);
            return gameObject;
        }

        public static void Reset()
        {
            objects.ForEach(Object.Destroy);
            objects.Clear();
            invokes.Clear();
            contacts.Clear();
            loading = null;
            Time.time = 0;
            Application.hasQuit = false;
            AudioListener.volume = 1;
        }

        // One frame: Start and Update, due Invokes, the physics step, then the scene that LoadScene asked for.
        public static void Frame(float deltaTime, params string[] input)
        {
            Input.Feed(input);
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (int i = 0; i < objects.Count; i++)
                foreach (var b in objects[i].components.OfType<MonoBehaviour>().ToArray())
                {
                    if (Runs(b) && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    if (Runs(b))
                        Call(b, "Update");
                }
            foreach (var call in invokes.Where(c => c.time <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (!call.target.destroyed)
                    Call(call.target, call.method);
            }
            // Steps once per frame with the frame time and gives no collision response, and
            // OnCollisionEnter reaches only the moving body's components. Unity uses a fixed
            // timestep, pushes bodies apart and sends the message to both objects.
            foreach (var body in All<Rigidbody>().ToArray())
            {
                body.velocity += body.force * deltaTime;
                body.force = Vector3.zero;
                body.transform.position += body.velocity * deltaTime;
                var own = body.GetComponent<SphereCollider>();
                if (own == null)
                    continue;
                foreach (var other in All<SphereCollider>().Where(c => c != own).ToArray())
                    if ((other.transform.position - body.transform.position).magnitude >= own.radius + other.radius)
                        contacts.Remove((body, other));
                    else if (!body.destroyed && contacts.Add((body, other)))
                        foreach (var b in body.gameObject.components.ToArray())
                            Call(b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
            }
            if (loading != null)
                foreach (var g in objects.Where(g => !g.kept).ToArray())
                    Object.Destroy(g);
            objects.RemoveAll(g => g.destroyed);
            if (loading == null)
                return;
            int first = objects.Count;
            Print("scene " + loading);
            building = true;
            Scenes[loading]();
            building = false;
            loading = null;
            foreach (var c in objects.Skip(first).SelectMany(g => g.components).ToArray())
                Call(c, "Awake");
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        internal static IEnumerable<T> All<T>() => objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        internal static void Call(Object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        internal static void Print(string line) => Console.WriteLine($"{Time.time,6:0.00}  {line}");

        internal static void Show<T>(ref T field, T value, string line)
        {
            if (!Equals(field, value))
                Print(line);
            field = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    // Each frame holds the axes ("Horizontal=1") and keys ("Escape") that the host names for it.
    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void Feed(string[] input)
        {
            axes.Clear();
            keys.Clear();
            foreach (var word in input)
                if (word.Split('=') is [var axis, var text] && float.TryParse(text, out var value))
                    axes[axis] = value;
                else if (Enum.TryParse(word, out KeyCode key))
                    keys.Add(key);
        }

        /// <summary>
        /// Returns the raw named value, or 0 for an axis that no line names. Unity can smooth axes
        /// and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        /// <summary>
        /// True on every frame whose line names the key, whereas Unity reports it only on the frame
        /// the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        public static void Quit() { hasQuit = true; Engine.Print("Application.Quit"); }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, where Unity logs "Null".
        /// </summary>
        public static void Log(object message) => Engine.Print(message.ToString());
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, whereas Unity's AddComponent also adds the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loading = sceneName;
    }
}

/*
 * Stand-in for the Unity engine's object model (no Unity here): GameObjects with a parent/child
 * hierarchy and components, Find by path or name, Instantiate, Destroy and DontDestroyOnLoad, and
 * the life cycle (Awake, Start, Update, InvokeRepeating, OnDestroy) that Engine runs frame by
 * frame. Nothing is drawn: positions are plain values and no physics runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Copies a GameObject, such as a prefab, with its components and children into the scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)(original as GameObject).Copy(null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            (copy as GameObject).transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null || go.destroyed)
                return;
            go.MarkDestroyed();
            go.transform.SetParent(null);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(t);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                    break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// "/A/B" is a path from a root object, any other name is searched at any depth; only
        /// active objects are found.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.StartsWith("/"))
            {
                string[] parts = name.Substring(1).Split('/');
                GameObject root = Engine.roots.FirstOrDefault(r => r.name == parts[0] && r.activeSelf);
                Transform t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.kept = false;
            copy.name = parent == null ? name + "(Clone)" : name;
            copy.components = new List<Component>();
            foreach (Component c in components)
                copy.Attach(c.Clone());
            copy.transform.parent = null;
            if (parent == null)
                Engine.roots.Add(copy);
            else
                copy.transform.SetParent(parent);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void MarkDestroyed()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
                Engine.Call(b, "OnDestroy", () => { }, b.awoken);
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal override Component Clone()
        {
            Transform t = (Transform)base.Clone();
            t.children = new List<Transform>();
            return t;
        }

        public void SetParent(Transform p)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null)
                p.children.Add(this);
            else if (!gameObject.destroyed)
                Engine.roots.Add(gameObject);
        }

        /// <summary>
        /// Finds a descendant by a path of names such as "A/B"; inactive objects are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/').Where(p => p.Length > 0))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component Clone()
        {
            MonoBehaviour b = (MonoBehaviour)base.Clone();
            b.awoken = b.started = false;
            return b;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { target = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the scene builders, scene loading and the frame loop that
    /// Unity's player would run.
    /// </summary>
    public static class Engine
    {
        internal class Repeat
        {
            public MonoBehaviour target;
            public string method;
            public float next;
            public float rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static AsyncOperation pending;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName;
        public static bool Quit;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        /// <summary>
        /// Takes an object out of the scene, as a prefab that Instantiate copies.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        public static IEnumerable<GameObject> All()
        {
            return Roots.SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>
        /// Forgets every object, kept ones too, and any load, key or quit request.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots)
                Object.Destroy(go);
            repeats.Clear();
            Keys.Clear();
            pending = null;
            Quit = false;
            SceneName = null;
        }

        /// <summary>
        /// Replaces the scene's objects, but the kept ones, by those the named scene's builder
        /// makes, wakes them and runs the load frame, which takes no time.
        /// </summary>
        public static void Load(string scene)
        {
            pending = null;
            foreach (GameObject go in Roots.Where(r => !r.kept))
                Object.Destroy(go);
            repeats.RemoveAll(r => !r.target.gameObject);
            SceneName = scene;
            Scenes[scene]();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                Call(b, "Awake", () => b.awoken = true);
            Frame(0);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                Call(b, "Awake", () => b.awoken = true, !b.awoken);
                Call(b, "Start", () => b.started = true);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                Call(b, "Update", () => { });
            Time.time += deltaTime;
            foreach (Repeat r in repeats.Where(r => r.next <= Time.time).ToList())
                Call(r.target, r.method, () => r.next += r.rate);
            if (pending != null)
                pending.loaded = true;
            Settle();
        }

        /// <summary>
        /// Carries out a scene load that a script asked for, once its activation is allowed.
        /// </summary>
        public static void Settle()
        {
            if (pending != null && pending.allowSceneActivation)
                Load(pending.scene);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Calls the method by name on a live, enabled behaviour of an active object, after
        /// marking the call done; an exception is printed and the frame goes on, as in Unity.
        /// </summary>
        internal static void Call(MonoBehaviour b, string method, Action done, bool wanted = true)
        {
            if (!wanted || !b.gameObject || !b.enabled || !b.gameObject.activeInHierarchy)
                return;
            done();
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                if (m != null)
                    m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine), not the engine itself: game objects, components and
// the script lifecycle the game's scripts rely on (Awake, OnEnable, Start, FixedUpdate, Update,
// coroutines, LateUpdate, OnDisable), with SendMessage for the physics messages the host delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                HierarchyChanged(!was);
        }

        /// <summary>Tells the scripts of this object and its active children that they went active or inactive.</summary>
        internal void HierarchyChanged(bool active)
        {
            foreach (var script in Scripts)
                script.Activated(active);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.HierarchyChanged(active);
        }

        internal MonoBehaviour[] Scripts => components.OfType<MonoBehaviour>().ToArray();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy && component is MonoBehaviour script)
                script.Activated(true);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// Any tag string is accepted and an unmatched tag just gives null in this stub, unlike
        /// Unity, where FindWithTag throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Calls the named method on every script of this active object, with arg when it takes one.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
                foreach (var script in Scripts)
                    script.Call(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag in this stub, unlike Unity, where switching it on
        /// an active object calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
        bool awoken;
        internal bool on, started;

        internal void Activated(bool active)
        {
            if (active)
            {
                if (!awoken) { awoken = true; Call("Awake"); }
                if (enabled && !on) { on = true; Call("OnEnable"); }
            }
            else if (on)
            {
                on = false;
                Coroutine.Stop(c => c.owner == this);
                Call("OnDisable");
            }
        }

        internal void Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var found))
            {
                var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = found = (method, method?.GetParameters().Length == 1);
            }
            var (cached, takesValue) = found;
            cached?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, takesValue ? new[] { value } : null, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);

        /// <summary>Stops only the coroutine running this very enumerator; null throws, as in the engine.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            Coroutine.Stop(c => c.routine == routine);
        }

        public void StopAllCoroutines() => Coroutine.Stop(c => c.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Runs to the first yield at once; WaitForSeconds counts scaled time, any other yield waits a frame.</summary>
    public class Coroutine
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        double due;
        int frame;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        void Step()
        {
            if (!routine.MoveNext())
            {
                running.Remove(this);
                return;
            }
            frame = Time.frameCount;
            // A yielded IEnumerator or Coroutine waits only one frame in this stub, unlike Unity,
            // which runs it as a nested coroutine and waits until it finishes.
            due = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal static void ResumeDue()
        {
            foreach (var coroutine in running.ToArray())
                if (running.Contains(coroutine) && coroutine.frame < Time.frameCount && Time.now >= coroutine.due - 1e-6)
                    coroutine.Step();
        }

        internal static void Stop(Predicate<Coroutine> match) => running.RemoveAll(match);
    }
}

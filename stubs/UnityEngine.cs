// Stand-in for the Unity engine, which can't be had here: the objects, components and behaviours that the game's
// scripts use. Plain code written from the scripts' calls, not Unity's; UnityEngine.Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity objects, components, transforms, behaviours and coroutine handles that
    /// the scripts use, keeping every created object and each object's components in plain lists,
    /// and handing activation, enabling, messages and coroutine running to Engine.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (value) Engine.Activate(this);
            else if (wasActive) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                if (activeInHierarchy) Engine.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default;
        }

        // the first active object of that name
        public static GameObject Find(string name)
        {
            foreach (var go in all)
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        // this object's and its children's, depth first
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (var component in t.gameObject.components)
                if (component is T match) found.Add(match);
            foreach (var child in t.children) Collect(child, includeInactive, found);
        }
    }

    // A child's world position and rotation are its parent's plus its own (no rotation or scale of the offset).
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        // set by the host while it builds: the local values stay and no message is sent
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // a direct child of that name
        public Transform Find(string name) => children.Find(child => child.name == name);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here is a plain field write that sends no OnEnable or OnDisable, unlike
        /// Unity, which sends them when the value changes on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.stopped = true;
        }

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            Engine.Send(instance, "Awake");
            return instance;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal long frame;
        internal double wakeAt;
        internal bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute { }

    public class CreateAssetMenu : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Quit here only raises quitting and ends nothing, unlike a Unity player, which also shuts
        /// down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Clear() => quitting = null;
    }

    // the engine draws no gizmos
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform); the engine itself is not here. Live objects are kept in one
// list, which Find, FindObjectOfType and EngineLoop read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds; a null reference reads as false in a condition.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Every component of the type on the live objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in GameObject.live)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is T item)
                    {
                        found.Add(item);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Removes the object and its children at once: their behaviours get OnDisable and their
        /// coroutines stop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            foreach (GameObject child in GameObject.live.FindAll(o => o.transform.parent == obj.transform))
            {
                Destroy(child);
            }
            foreach (Component component in obj.components)
            {
                component.Message("OnDisable", null);
            }
            GameObject.live.Remove(obj);
            EngineLoop.StopCoroutines(obj);
        }
    }

    /// <summary>
    /// A named object in the scene holding its components; it is created with a Transform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public int layer;
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public static GameObject Find(string name)
        {
            return live.Find(o => o.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Adds a component and runs its OnEnable.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            component.Message("OnEnable", null);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method, private ones too, on every behaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                component.Message(methodName, value);
            }
        }
    }

    /// <summary>
    /// A part of a GameObject; the shortcuts find the object's other components.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Runs an engine message (OnEnable, Start, Update, ...) on a behaviour that declares it.
        /// </summary>
        internal void Message(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (this is MonoBehaviour && method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Base of the game's scripts; EngineLoop sends them Start and Update.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position in the hierarchy; the world position is the parent's plus the local one.
    /// </summary>
    public sealed class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Vector3 position
        {
            get { return parent ? parent.position + localPosition : localPosition; }
            set { localPosition = parent ? value - parent.position : value; }
        }
    }
}

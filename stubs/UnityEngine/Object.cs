// A plain stand-in for the Unity engine's API, not the engine: objects, components and transforms,
// with only the members that the scripts in src/ and the example call.
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, unlike Unity, which delays it until after the
        /// current Update loop. The object also stays in GameObject.all.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components)
                {
                    Destroy(component);
                }
                foreach (Transform child in gameObject.transform.children)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return (aGone && bGone) || (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the loaded scene, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> all = new List<GameObject>();

        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only sets the flag; Unity also calls OnDisable or OnEnable on the object's scripts.
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found && found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>
        /// Calls the method of that name, private or public, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has does nothing here, whereas Unity by default logs an
            // error for a message with no receiver.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (component is MonoBehaviour && component != null && method != null)
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }
    }

    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.identity;
        public readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Offsets by the parent's position only, ignoring its rotation and scale, unlike
            // Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            this.parent = parent;
            parent.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}

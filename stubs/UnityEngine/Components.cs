// A plain stand-in for the Unity engine's API, not the engine: the components, assets and attributes
// that the scripts in src/ and the example use, with only the members they call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public Vector3 angularVelocity;
        public float mass = 1f;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        // Force mode: the velocity changes by force / mass over one fixed step.
        public void AddForce(Vector3 force)
        {
            linearVelocity += force * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Bounds bounds => new Bounds { center = transform.position };
    }

    public class Camera : Component
    {
        // The camera of the first live object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.all)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
    }
}

// Stands in for the Unity engine: objects, components, transforms and the animator's parameters.
// There is no animator state machine (controllers are assets), so a trigger stays set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Destroys at once. Unity waits until the end of the current frame, so there the object
        /// would still be found and would keep working for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public int layer;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        static bool constructing;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// As in the engine, not allowed in a script's constructor or field initializer.
        /// </summary>
        public static GameObject Find(string name) => constructing
            ? throw new System.InvalidOperationException("Find is not allowed in a MonoBehaviour constructor; call it in Awake or Start")
            : PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component;
            try
            {
                constructing = true;
                component = new T { gameObject = this, name = name };
            }
            finally
            {
                constructing = false;
            }
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy)
            {
                PlayerLoop.Wake(script);
            }
            return component;
        }

        /// <summary>
        /// Calls the method by name on every script of this object, as animation events and buttons do.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!PlayerLoop.Message(this, methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    /// <summary>
    /// Setting parent keeps the local values; position is in the world.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                Vector3 p = parent.position, s = Scale(parent.lossyScale, localPosition);
                return new Vector3(p.x + s.x, p.y + s.y, p.z + s.z);
            }
            set
            {
                Vector3 p = parent == null ? new Vector3() : parent.position, s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z - p.z);
            }
        }

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var value) && (bool)value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }
}

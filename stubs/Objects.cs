// Stand-in for the Unity engine, written for this project: scene objects, components and the
// transform hierarchy, only the members that the scripts, the example and the tests call.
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

        // As in the engine, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components. References to parts of the original
        /// point at the matching parts of the copy; Awake is called once all of them are copied.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;

            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Value is Component component && !(component is Transform))
                {
                    for (Type type = component.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                    {
                        // All instance fields are copied, private and unserialized ones too,
                        // whereas Unity's Instantiate copies only serialized fields (public or
                        // marked SerializeField) and leaves the others as a new component has
                        // them.
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = field.GetValue(pair.Key);
                            field.SetValue(component, value is Object part && copies.TryGetValue(part, out Object match) ? match : value);
                        }
                    }
                }
            }

            foreach (Object part in copies.Values)
            {
                if (part is MonoBehaviour behaviour)
                {
                    PlayerLoop.Awaken(behaviour);
                }
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, whereas Unity names the root of an instantiated
            // copy after the original with "(Clone)" appended.
            var copy = new GameObject(original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;

            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach(component.GetType());
            }

            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene; their coroutines stop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Takes effect at once, whereas Unity destroys the object at the end of the current
            // frame; here it compares equal to null straight after this call.
            obj.transform.parent?.children.Remove(obj.transform);
            obj.transform.parent = null;
            MarkDestroyed(obj);
        }

        private static void MarkDestroyed(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in obj.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.Awaken(behaviour);
            }
            return component;
        }

        // Adds a new component without waking it
        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // The object itself first, then its children depth first
        public T GetComponentInChildren<T>()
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
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // Keeps the world position and rotation
        public void SetParent(Transform newParent)
        {
            // Only position and rotation are carried over; Unity's SetParent also changes
            // localScale to keep the world scale, which this stub leaves as it was.
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        // Turns the object in its own space, carrying its children with it
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        private Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine at once up to its first yield
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => new Coroutine(this, routine);
    }

    public class Renderer : Component
    {
        private Material assigned = new Material();

        // Each renderer gets a material of its own on first use, so colouring one colours no other
        public Material material
        {
            get
            {
                if (assigned.owner != this)
                {
                    assigned = new Material { color = assigned.color, owner = this };
                }
                return assigned;
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
        internal Renderer owner;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

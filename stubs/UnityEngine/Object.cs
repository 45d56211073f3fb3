// Stand-in for the Unity engine, written for this project: objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        // Destroyed at the end of this frame; physics and searches pass it over until then.
        internal bool doomed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        /// <summary>
        /// Unlike Unity, where a destroyed object also Equals null, this compares references only,
        /// so only the == and != operators treat a destroyed object as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Host.Instantiate(original);
        }
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Host.SceneComponents<T>();
            return found.Count > 0 ? found[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.SceneComponents<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool inScene
        {
            get { return !destroyed && !doomed && !transform.root.gameObject.prefab; }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.name == name && go.inScene && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            if (component is MonoBehaviour behaviour && inScene && activeInHierarchy)
            {
                Host.Awake(behaviour);
            }
            return component;
        }

        // UI components bring a RectTransform in place of the plain Transform.
        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform next)
            {
                if (transform != null)
                {
                    next.TakeOver(transform);
                    components[0] = next;
                }
                else
                {
                    components.Add(next);
                }
                transform = next;
                return next;
            }
            if ((component is Canvas || component is UI.Graphic || component is UI.Selectable) && !(transform is RectTransform))
            {
                Attach(new RectTransform());
            }
            components.Add(component);
            return component;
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
        /// Unity's GetComponentInParent passes over inactive objects by default, but this stub
        /// searches every object up the parent chain, active or not.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity, enabled is a property whose change calls OnEnable or OnDisable; here it is a
        /// plain field, and setting it calls nothing.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    /// <summary>
    /// Position and scale relative to the parent; rotation is kept but does not turn children.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }
        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }
        public Transform GetChild(int index)
        {
            return children[index];
        }
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parentTransform.lossyScale;
                Vector3 offset = value - parentTransform.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
            }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            eulerAngles = old.eulerAngles;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.parentTransform = this;
            }
        }
    }
}

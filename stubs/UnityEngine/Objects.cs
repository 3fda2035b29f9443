// Stands in for the Unity engine: objects, components and the transform hierarchy, as the game's
// scripts use them. See Engine.cs for the frame loop that calls their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Plain objects, components and transforms, kept in Engine.objects, where Instantiate copies a
    /// hierarchy and wakes it through Engine.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        // The null test: `if (transform.parent)`.
        public static implicit operator bool(Object o)
        {
            // Only a null reference tests false here, while Unity also gives false for a destroyed
            // object.
            return !ReferenceEquals(o, null);
        }

        // Copies the object with its children and components, puts the copy in the scene and wakes it.
        // For a component, the same component of the copy is returned.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // The copy keeps the source's name here, unlike Unity, which adds "(Clone)" to it.
            GameObject copy = source.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            if (original is GameObject)
                return copy;
            return copy.components[source.components.IndexOf((Component)original)];
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        // Like Unity, a new object stands in the scene; Engine.MakePrefab takes a prefab out of it.
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted here, while Unity throws for a tag that is not defined.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Skip(1))
                copy.Attach(component.Clone());
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        // Its own object and every object below it.
        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Field values are copied, as Instantiate does.
        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;

        internal override Component Clone()
        {
            var copy = (Behaviour)base.Clone();
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        // The local position stays as it was.
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position instead.
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, where they turn and scale
            // the child's offset.
            get { return parent ? parent.position + localPosition : localPosition; }
            set { localPosition = parent ? value - parent.position : value; }
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName);
        }

        // Unity 4's two-argument form: the angle is in radians, about the object's own position.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, while Unity adds the required component when this one is
        /// added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

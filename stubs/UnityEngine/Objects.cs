// A plain stand-in for the Unity engine, not the engine: objects, their components and the hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A live, active copy of a GameObject, its components holding copies of the original's field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = (GameObject)original;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            foreach (var component in from.components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static Object Instantiate(Object original) =>
            Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

        /// <summary>The object, with its children, is gone at the end of the frame.</summary>
        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;

        public static T FindObjectOfType<T>() =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Material : Object { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object in the loaded scene, until the host takes it out as a prefab.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>Keeps its place and angle relative to its parent, so a child follows as the parent moves and turns.</summary>
    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        float localAngle;

        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.GetEnumerator();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition.Turned(parent.rotation.z);
            set => localPosition = parent == null ? value : (value - parent.position).Turned(-parent.rotation.z);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, localAngle + (parent == null ? 0 : parent.rotation.z));
            set => localAngle = value.z - (parent == null ? 0 : parent.rotation.z);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += translation.Turned(rotation.z);

        /// <summary>Takes the new parent, keeping the place and angle in the world.</summary>
        public void SetParent(Transform newParent)
        {
            var (p, r) = (position, rotation);
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            return copy;
        }

        /// <summary>Calls the named method after that many seconds, while the object is not destroyed.</summary>
        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);
    }

    /// <summary>A circle whose radius the host sets.</summary>
    public class Collider2D : Component
    {
        public float radius;
    }

    public class SpriteRenderer : Component
    {
        public Material material;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
        public void MovePosition(Vector2 position) => transform.position = position;
    }
}

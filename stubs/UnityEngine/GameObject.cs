// Stand-in for the Unity engine (not Unity): game objects, components and the transform
// hierarchy, holding only what the game's scripts and the start (player/) call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }

        /// <summary>A new object is a root of the loaded scene until it is given a parent.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        /// <summary>A component of type T (or a subclass), also on an inactive object.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Adding a RectTransform replaces the plain Transform, as a UI object has one.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        /// <summary>The first object of that name, active in the hierarchy, in the loaded scene.</summary>
        public static GameObject Find(string name) =>
            SceneManager.Hierarchy().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A script. The frame (Frame.Run) calls its private Start and Update, found by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition;

        /// <summary>The parent's position plus localPosition: no scale or rotation.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this object under parent, last among its children; localPosition is kept.</summary>
        public void SetParent(Transform parent)
        {
            if (this.parent == null)
                SceneManager.roots.Remove(gameObject);
            else
                this.parent.children.Remove(this);
            this.parent = parent;
            parent.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parent == null)
                return;
            parent.children.Remove(this);
            parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect => new Rect { size = sizeDelta };
    }

    public struct Rect
    {
        public Vector2 size;
    }
}

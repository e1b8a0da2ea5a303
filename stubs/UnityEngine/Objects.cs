// Stand-in for the Unity engine: game objects, their components and the scene's hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A copy of the object with copies of its components and their field values, in the scene.</summary>
        public static GameObject Instantiate(GameObject original) => Engine.Copy(original);

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject found in Engine.Objects)
                if (found.activeInHierarchy && found.GetComponent<T>() != null) return found.GetComponent<T>();
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeActive();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default;
        }

        /// <summary>
        /// Unlike Unity, which runs Awake at once for a component added to an active object, this
        /// stub sends no Awake until a later SetActive(true) or Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first active object of that name, else null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject found in Engine.Objects)
                if (found.activeInHierarchy && found.name == name) return found;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject found in Engine.Objects)
                if (found.activeInHierarchy && found.tag == tag) return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject holder)
        {
            // This is a shallow copy: references to the original's components stay as they are,
            // whereas Unity's Instantiate repoints them to the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = holder;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        public Vector3 forward => new Vector3(0, 0, 1);

        public void SetParent(Transform parent) => this.parent = parent;
    }
}

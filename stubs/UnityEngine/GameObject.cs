// Stand-in for Unity's GameObject: components, the active flags and SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects register with the host, which wakes their behaviours once live;
    /// GetComponentInChildren here also searches inactive objects, which Unity skips by default,
    /// and a SendMessage nobody receives passes silently, where Unity logs an error.
    /// </summary>
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        internal bool live;

        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        internal GameObject(string name, bool bare)
        {
            this.name = name;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Host.Refresh(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.behaviours.Add(b);
                if (live)
                {
                    Host.Wake(b);
                }
            }
            return c;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Host.Call(b, methodName);
                }
            }
        }
    }
}

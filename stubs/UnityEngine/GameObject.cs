// Stand-in for Unity's GameObject: components, activation with its lifecycle calls, tags, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;

        /// <summary>
        /// Listing typeof(RectTransform) makes a UI object: its transform is then a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _live.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform._parent is null || transform._parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation runs Awake (once) and OnEnable over the subtree; deactivation runs OnDisable
        /// and stops its coroutines, Invoke calls and clip events.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            _activeSelf = value;
            Sync();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Attach((Component)Activator.CreateInstance(componentType, true));
            c.Sync();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found)
                    return found;
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            foreach (Object o in _live)
            {
                if (o is GameObject go && go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every MonoBehaviour of an active object;
        /// a number or string argument is converted to the parameter's type.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour b && b.Call(methodName, value))
                    received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            _components.Add(c);
            _live.Add(c);
            return c;
        }

        /// <summary>
        /// Brings every behaviour of the subtree in line with activeInHierarchy.
        /// </summary>
        internal void Sync()
        {
            foreach (Component c in _components.ToArray())
                c.Sync();
            foreach (Transform child in transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                    child.gameObject.Sync();
            }
        }

        internal void Kill()
        {
            _activeSelf = false;
            Sync();
            transform._parent?._children.Remove(transform);
            transform._parent = null;
            Bury(this);
        }

        private static void Bury(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour b && b._awoken)
                    b.Call("OnDestroy");
                c._destroyed = true;
            }
            foreach (Transform child in go.transform._children)
                Bury(child.gameObject);
            go._destroyed = true;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}

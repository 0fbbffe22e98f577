// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lifecycle calls by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal virtual void Sync()
        {
        }

        internal void Kill()
        {
            _destroyed = true;
            Sync();
            if (this is Behaviour b && b._awoken)
                b.Call("OnDestroy");
            gameObject._components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        private bool _enabled = true;
        [NonSerialized]
        internal bool _awoken;
        [NonSerialized]
        internal bool _on;
        [NonSerialized]
        internal bool _started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Sync();
            }
        }

        public bool isActiveAndEnabled => _on;

        internal override void Sync()
        {
            if (!_awoken && !_destroyed && gameObject.activeInHierarchy)
            {
                _awoken = true;
                Call("Awake");
            }
            bool live = !_destroyed && gameObject.activeInHierarchy;
            if (!live)
                PlayerLoop.Stop(this);
            if ((live && _enabled) != _on)
            {
                _on = !_on;
                Switch(_on);
            }
        }

        /// <summary>
        /// Called when the behaviour becomes active and enabled, or stops being so.
        /// </summary>
        internal virtual void Switch(bool on)
        {
            Call(on ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Calls a method declared by the game's class (or its bases), public or not, with the value
        /// converted to its parameter; a returned IEnumerator runs as a coroutine. False if none.
        /// </summary>
        internal bool Call(string name, object value = null)
        {
            Type type = GetType();
            if (!_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method == null && m.Name == name && m.GetParameters().Length <= 1)
                            method = m;
                    }
                }
                _methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type p = parameters[0].ParameterType;
                args = new[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture) };
            }
            object result;
            PlayerLoop._depth++;
            try
            {
                // DoNotWrapExceptions lets an exception from Awake or OnEnable reach the caller of
                // AddComponent or SetActive, whereas Unity logs such an exception and carries on.
                result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            finally
            {
                PlayerLoop._depth--;
            }
            if (result is IEnumerator routine)
                PlayerLoop.Start(this, routine);
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.Start(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Start(this, InvokeLater(methodName, time));
        }

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            // A method with one parameter is also found and called here, getting null or its
            // type's default, while Unity's Invoke only calls methods without parameters.
            Call(methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine: its stack of nested routines and what it waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal Behaviour _owner;
        internal Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal double _wake;
        internal int _frame;
        internal bool _done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string _scene;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
